/*
 * Variable definition with an integer type, an icon, a name and a description, an active flag, the
 * owning user and a creation date.
 */
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class devicevariables : BaseEntity
    {
        public int type { get; set; }
        public string icon { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public bool isactive { get; set; }
        public Guid userid { get; set; }
        public DateTime createdate { get; set; }
    }
}
