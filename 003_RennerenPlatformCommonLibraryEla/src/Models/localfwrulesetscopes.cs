/*
 * Scope entry linked by parentid, naming an application, an environment and a location by Guid. It
 * holds active and deleted flags and the audit users and dates for creation, last change and
 * deletion.
 */
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class localfwrulesetscopes : BaseEntity
    {
        public Guid parentid { get; set; }
        public Guid application { get; set; }
        public Guid environment { get; set; }
        public Guid location { get; set; }
        public Guid createuser { get; set; }
        public DateTime createdate { get; set; }
        public Guid lastmodifyuser { get; set; }
        public DateTime lastmodifydate { get; set; }
        public bool isactive { get; set; }
        public bool isdelete { get; set; }
        public DateTime deletedate { get; set; }
        public Guid deleteuseruser { get; set; }
    }
}
