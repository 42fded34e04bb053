/*
 * A per-user setting whose whole config string is indexed as one keyword, so it matches only in
 * full.
 */
using System;
namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class setting : BaseEntity
    {
        [Nest.Number]
        public int typeid { get; set; }
        [Nest.Keyword]
        public string config { get; set; }
        public Guid userid { get; set; }
    }
}
