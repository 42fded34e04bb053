/*
 * Memory and swap reading for a device linked by parentid, holding totals, available and used
 * amounts, and percentages, with create and update dates.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class devicememory : BaseEntity
    {
        public Guid parentid { get; set; }
        /// <summary>
        /// Amounts are keyword strings, so they match exactly but sort and range as text; "8" sorts
        /// after "16".
        /// </summary>
        [Keyword]
        public string memorytotal { get; set; }
        [Keyword]
        public string memoryavailable { get; set; }
        [Keyword]
        public string memoryused { get; set; }
        [Keyword]
        public string memorypercentage { get; set; }
        [Keyword]
        public string swaptotal { get; set; }
        [Keyword]
        public string swapavailable { get; set; }
        [Keyword]
        public string swapused { get; set; }
        [Keyword]
        public string swappercentage { get; set; }
        [Date]
        public DateTime updatedate { get; set; }
        [Date]
        public DateTime createdate { get; set; }
    }
}
