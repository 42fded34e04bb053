/*
 * Lookup document for alert types, with integer ids, an active flag and a trigger name.
 */
using Nest;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class alerttypes : BaseEntity
    {
        public int sid { get; set; }
        public int typeid { get; set; }
        public bool isactive { get; set; }
        /// <summary>
        /// A missing name is indexed as the string "null".
        /// </summary>
        [Keyword(NullValue = "null", Similarity = "BM25")]
        public string triggertypename { get; set; }
    }
}
