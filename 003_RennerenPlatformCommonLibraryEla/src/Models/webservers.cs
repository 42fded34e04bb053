/*
 * One web site found on a machine, tied through parentid, with name, path, state and bindings as
 * keywords.
 */
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class webservers : BaseEntity
    {
        public Guid parentid { get; set; }
        [Nest.Keyword]
        public string sitename { get; set; }
        [Nest.Keyword]
        public string sitepath { get; set; }
        /// <summary>
        /// All bindings sit in one keyword string, which matches only as a whole.
        /// </summary>
        [Nest.Keyword]
        public string sitebindings { get; set; }
        [Nest.Keyword]
        public string sitestate { get; set; }
        [Nest.Date]
        public DateTime createdate { get; set; }
    }
}
