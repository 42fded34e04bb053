/*
 * Three enums for a field comparison, an and/or join and a sort direction, each numbered from zero
 * in order.
 */
namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public enum FieldIsEqual
    {
        EqualTo,
        NotEqualTo,
        Regexp
    }

    public enum FieldAndOr
    {
        And,
        Or
    }

    public enum FieldOrderBy
    {
        ASC,
        DESC
    }
}
