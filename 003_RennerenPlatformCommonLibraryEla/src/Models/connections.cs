/*
 * Snapshot of one network connection on a device linked by parentid. It holds the protocol, the
 * owning process, the local and remote endpoints, a count, byte totals and a direction, plus a
 * creation date.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class connections : BaseEntity
    {
        public Guid parentid { get; set; }
        [Keyword]
        public string proto { get; set; }
        [Keyword]
        public string processname { get; set; }
        [Keyword]
        public string localaddress { get; set; }
        /// <summary>
        /// Ports are keywords, so they match as exact text and sort lexically; "443" sorts before
        /// "80".
        /// </summary>
        [Keyword]
        public string localport { get; set; }
        [Keyword]
        public string remoteaddress { get; set; }
        [Keyword]
        public string remoteport { get; set; }
        [Number]
        public int ccount { get; set; }
        [Number]
        public long rxbytes { get; set; }
        [Number]
        public long txbytes { get; set; }
        [Keyword]
        public string direction { get; set; }
        [Date]
        public DateTime createdate { get; set; }
    }
}
