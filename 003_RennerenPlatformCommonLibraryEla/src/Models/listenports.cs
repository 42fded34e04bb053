/*
 * Holds one listening socket found on a machine, tied to another record through parentid, with
 * every text field stored as an exact-match keyword.
 */
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class listenports : BaseEntity
    {
        public Guid parentid { get; set; }
        [Nest.Keyword]
        public string processname { get; set; }
        [Nest.Keyword]
        public string user { get; set; }
        [Nest.Keyword]
        public string localaddress { get; set; }
        /// <summary>
        /// Ports are keyword strings, so sorting compares characters: "8080" orders before "9".
        /// </summary>
        [Nest.Keyword]
        public string localport { get; set; }
        [Nest.Keyword]
        public string proto { get; set; }
        [Nest.Keyword]
        public string state { get; set; }
        [Nest.Keyword]
        public string path { get; set; }
        [Nest.Date]
        public DateTime createdate { get; set; }
    }
}
