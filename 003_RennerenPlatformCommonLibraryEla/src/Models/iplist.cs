/*
 * Named address list with an address type, an addresses string and a description, plus create and
 * update dates.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class iplist : BaseEntity
    {
        [Keyword]
        public string name { get; set; }
        [Keyword]
        public string addresstype { get; set; }
        /// <summary>
        /// addresses is one keyword, so a query must match the whole stored string, not a single
        /// address within it.
        /// </summary>
        [Keyword]
        public string addresses { get; set; }
        public string description { get; set; }
        [Date]
        public DateTime createdate { get; set; }
        [Date]
        public DateTime updatedate { get; set; }
    }
}
