/*
 * Time-stamped traffic sample for one connection, linked by parentid and connectionid, holding
 * byte counters, duration, latency and the last state seen.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class connectiondetails : BaseEntity
    {
        public Guid parentid { get; set; }
        public Guid connectionid { get; set; }
        [Keyword]
        public string skaddr { get; set; }
        /// <summary>
        /// long allows byte counts above 2,147,483,647, the int maximum.
        /// </summary>
        [Number]
        public long rxbytes { get; set; }
        [Number]
        public long txbytes { get; set; }
        [Number]
        public float duration { get; set; }
        [Number]
        public float latency { get; set; }
        [Keyword]
        public string laststate { get; set; }
        [Date]
        public DateTime createdate { get; set; }
    }
}
