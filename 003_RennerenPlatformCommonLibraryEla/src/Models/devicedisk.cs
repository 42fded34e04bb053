/*
 * Disk reading for one mounted device on a parent linked by parentid, holding its name, mount
 * point, file system type, sizes and usage percentage, with create and update dates.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class devicedisk : BaseEntity
    {
        public Guid parentid { get; set; }
        [Keyword]
        public string devicename { get; set; }
        [Keyword]
        public string mountpoint { get; set; }
        [Keyword]
        public string fstype { get; set; }
        /// <summary>
        /// Sizes are keyword strings, so sorting and ranges on them compare text, not numbers.
        /// </summary>
        [Keyword]
        public string totalsize { get; set; }
        [Keyword]
        public string usedsize { get; set; }
        [Keyword]
        public string freesize { get; set; }
        [Keyword]
        public string percentage { get; set; }
        [Date]
        public DateTime updatedate { get; set; }
        [Date]
        public DateTime createdate { get; set; }
    }
}
