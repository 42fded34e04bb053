/*
 * Network interface on a device linked by parentid, holding its name, IP address and MAC address,
 * with create and update dates.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class interfaces : BaseEntity
    {
        public Guid parentid { get; set; }
        [Keyword]
        public string name { get; set; }
        [Keyword]
        public string ipaddress { get; set; }
        [Keyword]
        public string macaddress { get; set; }
        [Date]
        public DateTime updatedate { get; set; }
        [Date]
        public DateTime createdate { get; set; }
    }
}
