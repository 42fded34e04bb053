/*
 * Ownership and classification labels for a record, all stored as exact-match keywords.
 */
using System;
namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class ownerinfo : BaseEntity
    {
        /// <summary>
        /// Unlike the other models, parentid starts as a fresh random Guid, so it must be
        /// overwritten to point at a real record.
        /// </summary>
        public Guid parentid { get; set; } = Guid.NewGuid();
        [Nest.Keyword]
        public string criticality { get; set; }
        [Nest.Keyword]
        public string environment { get; set; }
        [Nest.Keyword]
        public string owner { get; set; }
        [Nest.Keyword]
        public string role { get; set; }
        [Nest.Keyword]
        public string application { get; set; }
        [Nest.Keyword]
        public string location { get; set; }
    }
}
