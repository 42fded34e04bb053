/*
 * Version record linked by parentid, holding current and new version strings, a publish flag, and
 * create and update timestamps.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class agentversion:BaseEntity
    {
        [Keyword]
        public string parentid { get; set; }
        /// <summary>
        /// Keyword mapping compares versions as exact text, so sorting puts "10.0" before "9.0".
        /// </summary>
        [Keyword]
        public string currentversion { get; set; }
        [Keyword]
        public string newversion { get; set; }
        public bool ispublish { get; set; }
        [Date]
        public DateTime createdate { get; set; }
        [Date]
        public DateTime updatedate { get; set; }
    }
}
