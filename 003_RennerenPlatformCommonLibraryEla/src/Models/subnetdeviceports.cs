/*
 * Open port found on a device within a subnet, holding the port number, protocol, service,
 * product, version, a filtered flag, extra information and a creation date.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class subnetdeviceports : BaseEntity
    {
        public Guid subnetid { get; set; }
        /// <summary>
        /// Keyword on a Guid indexes its string form, so a query must supply the full Guid text.
        /// </summary>
        [Keyword]
        public Guid subnetdeviceid { get; set; }
        /// <summary>
        /// A numeric mapping lets port ranges and sorting compare values as numbers.
        /// </summary>
        [Number]
        public int portnumber { get; set; }
        [Keyword]
        public string protocol { get; set; }
        [Keyword]
        public string servicename { get; set; }
        public string product { get; set; }
        public string version { get; set; }
        public bool isfiltered { get; set; }
        [Keyword]
        public string extrainfo { get; set; }
        [Date]
        public DateTime createdate { get; set; }
    }
}
