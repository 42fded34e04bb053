/*
 * Named tag tied to a parent record through parentid.
 */
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class devicetag : BaseEntity
    {
        public string name { get; set; }
        public Guid parentid { get; set; }
    }
}
