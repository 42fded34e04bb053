/*
 * Firewall rule definition that links a source to a destination and gives the rule an action. Each
 * side is named by a type, a target and a service Guid. The rule also holds a description, a
 * provision status, an enabled flag and timestamps.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class fwrules : BaseEntity
    {
        public string rulename { get; set; }
        public Guid sourcetype { get; set; }
        /// <summary>
        /// Each side is a single Guid, so one rule refers to exactly one source and one
        /// destination.
        /// </summary>
        public Guid sources { get; set; }
        public Guid sourceservice { get; set; }
        public Guid destinationtype { get; set; }
        public Guid destitantions { get; set; }
        public Guid destinationservice { get; set; }
        public string action { get; set; }
        public string description { get; set; }
        public string provisionstatus { get; set; }
        public bool status { get; set; }
        [Date]
        public DateTime updatedate { get; set; }
        [Date]
        public DateTime createdate { get; set; }
    }
}
