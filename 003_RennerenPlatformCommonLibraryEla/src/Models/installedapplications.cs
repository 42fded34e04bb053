/*
 * Installed application found on a device linked by parentid, with its name, path, publisher,
 * uninstall string and version, a deletion flag and date, and install and create dates.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class installedapplications : BaseEntity
    {
        public Guid parentid { get; set; }
        /// <summary>
        /// Keyword mapping makes these fields match whole values only, so a match query for part of
        /// a name does not hit.
        /// </summary>
        [Keyword]
        public string appname { get; set; }
        [Keyword]
        public string apppath { get; set; }
        [Keyword]
        public string publisher { get; set; }
        [Keyword]
        public string uninstall_string { get; set; }
        [Keyword]
        public string appversion { get; set; }
        public bool isdelete { get; set; }
        [Date]
        public DateTime deletedate { get; set; }
        [Date]
        public DateTime installdate { get; set; }
        [Date]
        public DateTime createdate { get; set; }
    }
}
