/*
 * Subnet document holding the entered address and CIDR, the network, first host, last host, mask
 * and broadcast addresses, a state, the owning user and a repeat flag, with create and update
 * dates.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class subnets : BaseEntity
    {
        [Keyword]
        public string ipaddress { get; set; }
        /// <summary>
        /// All address fields are keywords, so they match whole strings and sort as text, not by
        /// numeric address order.
        /// </summary>
        [Keyword]
        public string cidr { get; set; }
        public bool isrepeat { get; set; }
        [Keyword]
        public string networkaddress { get; set; }
        [Keyword]
        public string firsthost { get; set; }
        [Keyword]
        public string lastthost { get; set; }
        [Keyword]
        public string mask { get; set; }
        [Keyword]
        public string broadcast { get; set; }
        [Keyword]
        public string state { get; set; }
        [Keyword]
        public string userid { get; set; }
        [Date]
        public DateTime updatedate { get; set; }
        [Date]
        public DateTime createdate { get; set; }
    }
}
