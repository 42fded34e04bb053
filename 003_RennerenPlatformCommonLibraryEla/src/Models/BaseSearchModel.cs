/*
 * Holds a simple search request: a paging window starting at From, a Size that defaults to 10000
 * hits, and a map from field names to values.
 */
using System.Collections.Generic;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class BaseSearchModel
    {
        public int From { get; set; }
        public int Size { get; set; } = 10000;
        public Dictionary<string, object> Fields { get; set; }
    }
}
