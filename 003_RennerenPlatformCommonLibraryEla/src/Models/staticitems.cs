/*
 * Typed name-and-value item tied to a parent record by parentid, with a creation date.
 */
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{

    public class staticitems : BaseEntity
    {
        public Guid parentid { get; set; }
        public int typeid { get; set; }
        public string itemname { get; set; }
        public string itemvalue { get; set; }
        public DateTime createdate { get; set; }
    }
}
