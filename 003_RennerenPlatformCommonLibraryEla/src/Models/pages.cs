/*
 * One dashboard page belonging to a user, with a keyword name and icon and a numeric pagetype that
 * supports range queries.
 */
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class pages : BaseEntity
    {
        public Guid userid { get; set; }
        [Nest.Keyword]
        public string pagename { get; set; }
        [Nest.Keyword]
        public string icon { get; set; }
        [Nest.Number]
        public int pagetype { get; set; }
    }
}
