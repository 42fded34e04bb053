/*
 * CPU reading for a device linked by parentid, holding core counts, frequencies, usage percentages
 * and temperature, with create and update dates.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class devicecpu : BaseEntity
    {
        public Guid parentid { get; set; }
        /// <summary>
        /// These readings are keyword strings, so they match exactly but compare as text: "100"
        /// sorts before "20", and range queries on them are not numeric.
        /// </summary>
        [Keyword]
        public string physicalcore { get; set; }
        [Keyword]
        public string totalcore { get; set; }
        [Keyword]
        public string maxfreq { get; set; }
        [Keyword]
        public string minfreq { get; set; }
        [Keyword]
        public string currentfreq { get; set; }
        [Keyword]
        public string corepercentage { get; set; }
        [Keyword]
        public string totalpercentage { get; set; }
        [Keyword]
        public string temperature { get; set; }
        [Date]
        public DateTime updatedate { get; set; }
        [Date]
        public DateTime createdate { get; set; }
    }
}
