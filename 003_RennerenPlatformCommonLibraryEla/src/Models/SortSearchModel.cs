/*
 * Extends the base search model with a sort key and a sort field name.
 */
namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class SortSearchModel : BaseSearchModel
    {
        public string SortKey { get; set; }
        public string SortField { get; set; }
    }
}
