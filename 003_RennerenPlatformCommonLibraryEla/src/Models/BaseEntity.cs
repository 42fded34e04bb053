/*
 * Abstract base for the stored document types; each instance gets a fresh Guid id by default.
 */
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public abstract class BaseEntity
    {
        public Guid id { get; set; } = Guid.NewGuid();
    }
}
