/*
 * Describes one inventoried machine as an index document. Almost every string is mapped as a
 * keyword, so searches and aggregations match whole values rather than analysed words, and the two
 * timestamps are mapped as dates.
 */
using Nest;
using System;
using System.ComponentModel.DataAnnotations;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class devices : BaseEntity
    {
        [Keyword]
        [Display(Name = "Name")]
        public string devicename { get; set; }
        [Keyword]
        public string hostname { get; set; }
        [Keyword]
        public string osname { get; set; }
        [Keyword]
        public string iconpath { get; set; }
        [Keyword]
        public string osedition { get; set; }
        [Keyword]
        public string osversion { get; set; }
        [Keyword]
        public string osbits { get; set; }
        [Keyword]
        public string systemdirectory { get; set; }
        [Keyword]
        public string description { get; set; }
        /// <summary>
        /// boottime has no mapping attribute, so its field type is left to NEST's inference.
        /// </summary>
        public DateTime boottime { get; set; }
        [Keyword]
        public string databases { get; set; }
        [Keyword]
        public string webserver { get; set; }
        [Date]
        public DateTime updatedate { get; set; }
        [Date]
        public DateTime createdate { get; set; }

    }
}
