/*
 * An account document with identity and contact strings as keywords, a numeric accounttype,
 * activation state and per-account limits.
 */
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class users : BaseEntity
    {
        [Nest.Keyword]
        public string name { get; set; }
        [Nest.Keyword]
        public string surname { get; set; }
        [Nest.Keyword]
        public string username { get; set; }
        [Nest.Keyword]
        public string password { get; set; }
        [Nest.Keyword]
        public string email { get; set; }
        [Nest.Keyword]
        public string phone { get; set; }
        [Nest.Number]
        public int accounttype { get; set; }
        public bool isactive { get; set; }
        /// <summary>
        /// Nullable, so it stays null until assigned, whereas the non-nullable createdate defaults
        /// to DateTime.MinValue.
        /// </summary>
        public DateTime? activationdate { get; set; }
        public int licenceday { get; set; }
        public int devicelimitcount { get; set; }
        /// <summary>
        /// The Guid is mapped as a keyword, so a lookup by code is an exact term match.
        /// </summary>
        [Nest.Keyword]
        public Guid activationcode { get; set; }
        [Nest.Date]
        public DateTime createdate { get; set; }
        [Nest.Keyword]
        public string companyname { get; set; }
    }
    
}
