/*
 * One firewall rule as reported by a device linked by parentid, with a create and an update date.
 * Every rule setting is held as a string, including on/off values such as enabled and
 * edgetraversal.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class devicefwrules : BaseEntity
    {
        public Guid parentid { get; set; }
        public string rulename { get; set; }
        /// <summary>
        /// enabled is a string rather than a bool, so callers compare it as text instead of true or
        /// false.
        /// </summary>
        public string enabled { get; set; }
        public string direction { get; set; }
        public string profiles { get; set; }
        public string grouping { get; set; }
        public string localip { get; set; }
        public string remoteip { get; set; }
        public string protocol { get; set; }
        public string localport { get; set; }
        public string remoteport { get; set; }
        public string edgetraversal { get; set; }
        public string action { get; set; }
        public string program { get; set; }
        public string description { get; set; }
        public string service { get; set; }
        public string security { get; set; }
        public string interfacetypes { get; set; }
        public string rulesource { get; set; }
        /// <summary>
        /// These are the only properties in this type with an explicit mapping attribute.
        /// </summary>
        [Date]
        public DateTime updatedate { get; set; }
        [Date]
        public DateTime createdate { get; set; }
    }
}
