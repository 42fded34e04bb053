/*
 * A log entry carrying module, user, device, endpoint and alert references along with type and
 * severity numbers.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class systemlogs : BaseEntity
    {
        public int moduleid { get; set; }
        public Guid userid { get; set; }
        public Guid deviceid { get; set; }
        public Guid endpointid { get; set; }
        public int logtypeid { get; set; }
        public int severityid { get; set; }
        /// <summary>
        /// As in helioslogs, null strings are indexed as "null" and these keywords score with BM25.
        /// </summary>
        [Keyword(NullValue = "null", Similarity = "BM25")]
        public string description { get; set; }
        [Keyword(NullValue = "null", Similarity = "BM25")]
        public string logdata { get; set; }
        [Keyword(NullValue = "null", Similarity = "BM25")]
        public string status { get; set; }
        /// <summary>
        /// It has no Date attribute, so its mapping is inferred.
        /// </summary>
        public DateTime createdate { get; set; }
        public Guid alertid { get; set; }
    }
}
