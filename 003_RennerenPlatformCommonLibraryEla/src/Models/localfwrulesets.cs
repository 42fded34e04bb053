/*
 * Named rule set with a description and an integer provision status. It also holds active and
 * deleted flags and the users and dates of creation, last change and deletion.
 */
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class localfwrulesets : BaseEntity
    {
        public string name { get; set; }
        public string description { get; set; }
        public Guid createuser { get; set; }
        public DateTime createdate { get; set; }
        public Guid lastmodifyuser { get; set; }
        public DateTime lastmodifydate { get; set; }
        /// <summary>
        /// The status is an int here, while the rule types store provisionstatus as a string.
        /// </summary>
        public int provisionstatus { get; set; }
        public bool isactive { get; set; }
        public bool isdelete { get; set; }
        public DateTime deletedate { get; set; }
        public Guid deleteuseruser { get; set; }
    }
}
