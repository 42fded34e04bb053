/*
 * Service entry for a device linked by parentid, holding the service name, load, state, status and
 * description, with create and update dates.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class deviceservices : BaseEntity
    {
        public Guid parentid { get; set; }
        [Keyword]
        public string servicename { get; set; }
        /// <summary>
        /// Keyword mapping means a match query must give the whole stored value; part of a word
        /// does not hit.
        /// </summary>
        [Keyword]
        public string load { get; set; }
        [Keyword]
        public string state { get; set; }
        [Keyword]
        public string status { get; set; }
        [Keyword]
        public string description { get; set; }
        [Date]
        public DateTime updatedate { get; set; }
        [Date]
        public DateTime createdate { get; set; }
    }
}
