/*
 * Firewall snapshot for a device linked by parentid. It holds a version string and, for each of
 * the domain, public and private profiles, a setting string and a status string.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class devicefw : BaseEntity
    {
        public Guid parentid { get; set; }
        public string fwversion { get; set; }
        public string domainprofile { get; set; }
        public string publicprofile { get; set; }
        public string privateprofile { get; set; }
        /// <summary>
        /// Date attributes map these properties as date fields, which support range filters and
        /// chronological sorting.
        /// </summary>
        [Date]
        public DateTime updatedate { get; set; }
        [Date]
        public DateTime createdate { get; set; }
        public string domainprofilestatus { get; set; }
        public string publicprofilestatus { get; set; }
        public string privateprofilestatus { get; set; }

    }
}
