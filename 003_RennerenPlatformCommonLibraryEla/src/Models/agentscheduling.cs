/*
 * Document type with three integer settings, each mapped as a numeric field so that range queries
 * and sorting compare numbers.
 */
using Nest;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class agentscheduling : BaseEntity
    {
        [Number]
        public int typeid { get; set; }
        [Number]
        public int writearule { get; set; }
        [Number]
        public int changestatus { get; set; }
    }
}
