/*
 * Traffic counter sample for one network interface, linked by parentid and interfaceid. It holds
 * sent and received bytes and packets, errors and drops in each direction, and send and receive
 * rates.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class interfacedetails : BaseEntity
    {
        public Guid parentid { get; set; }
        public Guid interfaceid { get; set; }
        /// <summary>
        /// Counters are keyword strings, so aggregations and ranges cannot treat them as numbers
        /// without conversion, and sorting is lexical.
        /// </summary>
        [Keyword]
        public string bytes_send { get; set; }
        [Keyword]
        public string bytes_recv { get; set; }
        [Keyword]
        public string packets_sent { get; set; }
        [Keyword]
        public string packets_recv { get; set; }
        [Keyword]
        public string errors_in { get; set; }
        [Keyword]
        public string errors_out { get; set; }
        [Keyword]
        public string dropped_in { get; set; }
        [Keyword]
        public string dropped_out { get; set; }
        [Keyword]
        public string send_rate { get; set; }
        [Keyword]
        public string recv_rate { get; set; }
        [Date]
        public DateTime createdate { get; set; }
    }
}
