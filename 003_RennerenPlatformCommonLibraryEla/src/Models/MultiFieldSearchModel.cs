/*
 * Holds paging, ordering and a FieldModel condition tree, and turns that tree into a NEST query by
 * recursing from the root. GetFields works on each node in turn. A node with two children combines
 * its two translated subtrees with && or ||, and a node with one child passes through to that
 * child. A leaf becomes a match, must-not-match or regexp query on the lowercased field name,
 * while a leaf with no key or an empty value becomes an empty QueryContainer.
 */
using Nest;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class MultiFieldSearchModel
    {
        public int From { get; set; }
        public int Size { get; set; } = 10000;
        public FieldModel Fields { get; set; }
        public FieldOrderBy OrderBy { get; set; }
        public string OrderByField { get; set; }
        /// <summary>
        /// T only types the generated queries. Example: an And node with an EqualTo leaf Name=abc
        /// and a NotEqualTo leaf State=x yields a bool must match on name:abc, combined with a bool
        /// must_not match on state:x.
        /// </summary>
        public QueryContainer GetFields<T>(FieldModel fieldModel) where T : BaseEntity
        {
            if (fieldModel == null)
            { return new QueryContainer(); }

            // When both children are present, this node's own FieldKey, FieldValue and Equal are
            // ignored.
            if (fieldModel.LeftChildField != null && fieldModel.RightChildField != null)
            {
                QueryContainer left = GetFields<T>(fieldModel.LeftChildField);
                QueryContainer right = GetFields<T>(fieldModel.RightChildField);

                // Any AndOr value other than And is treated as Or.
                if (fieldModel.AndOr == FieldAndOr.And)
                {
                    return left && right;
                }
                else
                {
                    return left || right;
                }

            }
            else if (fieldModel.LeftChildField != null && fieldModel.RightChildField == null)
            {
                return GetFields<T>(fieldModel.LeftChildField);
            }
            else if (fieldModel.LeftChildField == null && fieldModel.RightChildField != null)
            {
                return GetFields<T>(fieldModel.RightChildField);
            }
            else if (string.IsNullOrEmpty(fieldModel.FieldKey) || string.IsNullOrEmpty(fieldModel.FieldValue.ToString()))
            {
                // NEST treats this empty container as conditionless, so a parent && or || keeps
                // only its other side.
                return new QueryContainer();
            }
            else if (fieldModel.Equal == FieldIsEqual.EqualTo)
            {
                return Query<T>.Bool(b => b.Must(mu => mu.Match(ma => ma.Field(new Field(fieldModel.FieldKey.ToLower())).Query(fieldModel.FieldValue.ToString()))));
            }
            else if (fieldModel.Equal == FieldIsEqual.NotEqualTo)
            {
                return Query<T>.Bool(b => b.MustNot(mu => mu.Match(ma => ma.Field(new Field(fieldModel.FieldKey.ToLower())).Query(fieldModel.FieldValue.ToString()))));

            }
            else if (fieldModel.Equal == FieldIsEqual.Regexp)
            {
                // The flags turn on the intersection, complement and empty-language regex
                // operators, and the cap limits the states of the compiled automaton.
                return Query<T>.Regexp(re => re
               .Name("named_query")
               .Boost(3.1)
               .Field(new Field(fieldModel.FieldKey.ToLower()))
               .Value(fieldModel.FieldValue.ToString())
               .Flags("INTERSECTION|COMPLEMENT|EMPTY")
               .MaximumDeterminizedStates(20000));
            }
            else
            {
                // Any other Equal value becomes a bare match query, not wrapped in a bool.
                return Query<T>.Match(m => m.Field(new Field(fieldModel.FieldKey.ToLower())).Query(fieldModel.FieldValue.ToString()));
            }
        }
    }

}
