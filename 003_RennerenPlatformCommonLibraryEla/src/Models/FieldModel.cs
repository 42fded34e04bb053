/*
 * Describes one node of a binary search-condition tree. Inner nodes join their two children with
 * AndOr, and leaf nodes compare FieldKey with FieldValue using Equal.
 */
namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class FieldModel
    {
        public FieldModel LeftChildField { get; set; }
        public FieldModel RightChildField { get; set; }
        public string FieldKey { get; set; }
        public object FieldValue { get; set; } = "";
        public FieldIsEqual Equal { get; set; }
        public FieldAndOr AndOr { get; set; }
    }
}
