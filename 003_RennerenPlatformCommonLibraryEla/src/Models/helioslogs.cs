/*
 * Log entry document whose ids and numbers use inferred mappings, while status, description and
 * logdata are keywords scored with BM25.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class helioslogs : BaseEntity
    {
        public Guid alertid { get; set; }
        public int logtypeid { get; set; }
        public string logtypename { get; set; }
        public Guid itemid { get; set; }
        public string itemname { get; set; }
        public Guid endpointid { get; set; }
        public string endpointname { get; set; }
        public int severityid { get; set; }
        /// <summary>
        /// NullValue indexes a null string as the literal "null", so missing values can still be
        /// searched for by that term.
        /// </summary>
        [Keyword(NullValue ="null", Similarity = "BM25")]
        public string status { get; set; }
        [Keyword(NullValue = "null", Similarity = "BM25")]
        public string description { get; set; }
        [Keyword(NullValue = "null", Similarity = "BM25")]
        public string logdata { get; set; }
        [Date]
        public DateTime createdate { get; set; }

    }
}
