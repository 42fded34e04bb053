/*
 * Device found in a subnet linked by parentid, holding its IP address, MAC address, host name and
 * operating system name, with a creation date.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class subnetdevices : BaseEntity
    {
        public Guid parentid { get; set; }
        [Keyword]
        public string ipaddress { get; set; }
        [Keyword]
        public string macaddress { get; set; }
        [Keyword]
        public string hostname { get; set; }
        [Keyword]
        public string osname { get; set; }
        [Date]
        public DateTime createdate { get; set; }
    }
}
