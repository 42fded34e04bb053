/*
 * State record for one item on a device linked by parentid, holding an item type, a data string,
 * an integer state, the user involved, an active flag and timestamps.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class deviceitemstates : BaseEntity
    {
        public Guid parentid { get; set; }
        public string itemtype { get; set; }
        public string itemdata { get; set; }
        public int itemstate { get; set; }
        public Guid userid { get; set; }
        public bool isactive { get; set; }
        [Date]
        public DateTime updatedate { get; set; }
        [Date]
        public DateTime createdate { get; set; }
    }
}
