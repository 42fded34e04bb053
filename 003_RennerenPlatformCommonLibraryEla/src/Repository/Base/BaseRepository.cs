/*
 * Gives derived repositories create, read, update, delete, count and query operations over one
 * Elasticsearch index through a NEST ElasticClient. The client and the index name are fixed in the
 * constructor and shared by every instance method. Each instance method first passes them to
 * ElasticSearchClientHelper.CheckIndex<T> and then sends its requests scoped to that index. The
 * search methods turn the request model's Fields dictionary into NEST query clauses, lowercasing
 * each key to form the field name, and combine them in a bool query as must, should or must_not
 * clauses, paged with From and Size. Delete, Get and the search methods turn an invalid 404
 * response into false, null or an empty sequence.
 */
using Elasticsearch.Net;
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Utility;
using Nest;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Renneren.Platform.Common.Library.Elastic.Repository.Base
{
    /// <summary>
    /// Abstract base for per-entity repositories; a subclass supplies only the index name, and T
    /// must derive from BaseEntity.
    /// </summary>
    public abstract class BaseRepository<T> : IBaseRepository<T> where T : BaseEntity
    {
        /// <summary>
        /// Built once per repository instance by the helper and used by every request this instance
        /// sends; it is never replaced after construction.
        /// </summary>
        private readonly ElasticClient _elasticClient;
        /// <summary>
        /// Every request targets this index explicitly, so documents of T are read and written only
        /// here regardless of any default index configured on the client.
        /// </summary>
        private readonly string _indexName;

        /// <summary>
        /// BaseRepository constructor
        /// </summary>
        /// <param name="indexName">Elastic Search Index Name</param>
        protected BaseRepository(string indexName)
        {
            // Each repository instance gets its own client from the helper rather than receiving
            // one from the caller.
            _elasticClient = ElasticSearchClientHelper.CreateElasticClient();
            _indexName = indexName;
        }

        /// <summary>
        /// Returns every document in the index up to a size cap, with no query and no paging.
        /// </summary>
        public IEnumerable<T> All()
        {
            ElasticSearchClientHelper.CheckIndex<T>(_elasticClient, _indexName);

            //Maximum search result that this method able to show 
            const int result = 1000000;

            // The settings read serves only as a probe: if it throws, the catch falls back to a
            // 10000 result size, the default window Elasticsearch enforces on From plus Size. Any
            // exception thrown inside this block, including one from the first search, also leads
            // to the fallback search.
            try
            {
                //Fails when the index has no max_result_window setting, then the default of 10000 is used
                _ = _elasticClient.Indices.GetSettings(_indexName).Indices.Values.FirstOrDefault().Settings["index.max_result_window"];

                // Asks for up to 1,000,000 hits in one page, which succeeds only if the index
                // allows a result window that large.
                var response = _elasticClient.Search<T>(search =>
                                                        search
                                                        .MatchAll()
                                                        .Size(result)
                                                        .Index(_indexName));

                return response.Documents;

            }
            catch
            {
                // Same match-all search capped at 10000 hits, so an index without a raised window
                // still returns its first 10000 documents.
                var response = _elasticClient.Search<T>(search =>
                                                        search
                                                        .MatchAll()
                                                        .Size(10000)
                                                        .Index(_indexName));

                return response.Documents;
            }
        }

        #region Get Documents All - Desc /// See https://www.elastic.co/guide/en/elasticsearch/perl/current/_search_operations.html change setting of index.max_result_window in the same cluster in all nodes.

        /// <summary>
        /// Like All, but sorts descending on request.SortField; the request's Fields, From and Size
        /// are not used here.
        /// </summary>
        public IEnumerable<T> AllDesc(SortSearchModel request)
        {
            ElasticSearchClientHelper.CheckIndex<T>(_elasticClient, _indexName);

            //Maximum search result that this method able to show 
            const int result = 1000000;

            try
            {
                //Fails when the index has no max_result_window setting, then the default of 10000 is used
                _ = _elasticClient.Indices.GetSettings(_indexName).Indices.Values.FirstOrDefault().Settings["index.max_result_window"];

                // The sort field name is passed as given, without the lowercasing the search
                // methods apply to Fields keys.
                var response = _elasticClient.Search<T>(search =>
                                                         search.Sort(q => q.Field(f => f.Field(request.SortField).Order(SortOrder.Descending)))
                                                         .MatchAll()
                                                         .Size(result)
                                                         .Index(_indexName));

                return response.Documents;
            }
            catch
            {
                var response = _elasticClient.Search<T>(search =>
                                                    search.Sort(q => q.Field(f => f.Field(request.SortField).Order(SortOrder.Descending)))
                                                        .MatchAll()
                                                        .Size(10000)
                                                        .Index(_indexName));
                return response.Documents;
            }
        }

        #endregion

        #region Deleting Data

        /// <summary>
        /// Deletes the document whose id is the Guid's default string form (lowercase, hyphenated,
        /// 36 characters).
        /// </summary>
        public bool Delete(Guid id)
        {
            ElasticSearchClientHelper.CheckIndex<T>(_elasticClient, _indexName);

            // WaitFor makes the call return only after a refresh, so a search issued right
            // afterwards no longer sees the deleted document.
            var response = _elasticClient.Delete<T>(id.ToString(), idx => idx.Index(_indexName).Refresh(Refresh.WaitFor));

            // A missing document gives a 404, reported as false like any other failure; true means
            // the delete succeeded.
            if (!response.IsValid && response.ApiCall.HttpStatusCode == 404)
            {
                return false;
            }

            return response.IsValid;
        }

        /// <summary>
        /// Deletes each listed document by the id NEST infers from it, in one bulk request.
        /// </summary>
        public bool BulkDelete(IEnumerable<T> list)
        {
            ElasticSearchClientHelper.CheckIndex<T>(_elasticClient, _indexName);
            // An empty list short-circuits to false without sending a request, and no refresh is
            // requested, so deleted documents may remain visible to searches until the next index
            // refresh.
            return list.Count() > 0 && _elasticClient.DeleteMany(list, _indexName).IsValid;
        }

        #endregion Deleting Data

        #region Getting Data

        /// <summary>
        /// Fetches one document by id, returning its source or null when it does not exist.
        /// </summary>
        public T Get(Guid id)
        {
            ElasticSearchClientHelper.CheckIndex<T>(_elasticClient, _indexName);

            // The id must match the stored document id in Guid string form, so documents stored
            // under any other id format are not found here.
            var response = _elasticClient.Get<T>(id.ToString(), idx => idx.Index(_indexName));

            // A 404 means no document with that id, reported as null rather than an error.
            if (!response.IsValid && response.ApiCall.HttpStatusCode == 404)
            {
                return null;
            }

            return response.Source;
        }

        /// <summary>
        /// Counts all documents in the index, with no query applied.
        /// </summary>
        public long CountDoc()
        {
            ElasticSearchClientHelper.CheckIndex<T>(_elasticClient, _indexName);

            var response = _elasticClient.Count<T>(q => q.Index(_indexName));

            return response.Count;
        }

        #endregion Getting Data

        #region Inserting Data

        /// <summary>
        /// Creates or fully replaces a document; the raw IndexResponse is returned so callers can
        /// inspect IsValid or the result themselves.
        /// </summary>
        public IndexResponse Save(T entity)
        {
            ElasticSearchClientHelper.CheckIndex<T>(_elasticClient, _indexName);
            // WaitFor blocks until the new document is searchable, so a following search or count
            // includes it.
            return _elasticClient.Index(entity, idx => idx.Index(_indexName).Refresh(Refresh.WaitFor));
        }

        /// <summary>
        /// Indexes the whole list in one bulk request; nothing about the outcome is returned to the
        /// caller.
        /// </summary>
        public void BulkInsert(List<T> list)
        {
            ElasticSearchClientHelper.CheckIndex<T>(_elasticClient, _indexName);

            // An empty list sends no request at all.
            if (list.Count() > 0)
            {
                // Each entity becomes an index operation, creating or replacing by its inferred
                // id, and WaitFor delays the return until the documents are searchable.
                _elasticClient.Bulk(b => b
                                            .Index(_indexName)
                                            .IndexMany(list)
                                            .Refresh(Refresh.WaitFor)
                                        );
            }
        }

        /// <summary>
        /// Reports whether the index exists, asked only after CheckIndex has run for it.
        /// </summary>
        public bool IndexExist()
        {
            ElasticSearchClientHelper.CheckIndex<T>(_elasticClient, _indexName);

            var index = _elasticClient.Indices.Exists(_indexName);

            if (index.Exists)
            {
                return true;
            }

            return false;
        }

        #endregion Inserting Data

        #region Updating Data

        /// <summary>
        /// Partially updates the stored document whose id NEST infers from the entity, merging the
        /// entity's fields into it.
        /// </summary>
        public UpdateResponse<T> Update(T entity)
        {
            ElasticSearchClientHelper.CheckIndex<T>(_elasticClient, _indexName);

            // Refresh.True forces an immediate refresh after the update, so the change is
            // searchable as soon as this returns.
            return _elasticClient.Update<T>(new DocumentPath<T>(entity), u => u
                                                            .Doc(entity)
                                                            .Index(_indexName)
                                                            .Refresh(Refresh.True)
                                                            );
        }

        /// <summary>
        /// Sends one bulk request that holds, for each entity, an index operation and then an
        /// update operation with the same entity as the partial document.
        /// </summary>
        public BulkResponse BulkUpdate(List<T> entity)
        {
            ElasticSearchClientHelper.CheckIndex<T>(_elasticClient, _indexName);

            // No refresh is requested here, so the changes become searchable only after the
            // index's next refresh.
            return _elasticClient.Bulk(b => b
                                            .Index(_indexName)
                                            .IndexMany(entity)
                                            .UpdateMany(entity, (bu, d) => bu.Doc(d))
                                            );
        }

        #endregion Updating Data

        #region Search Data Exactly Match /// This not like Contains simmilar with Like at SQL.

        /// <summary>
        /// Exact phrase search: a document is returned only if every field in request.Fields
        /// matches its value as a phrase.
        /// </summary>
        public IEnumerable<T> Search(BaseSearchModel request)
        {
            ElasticSearchClientHelper.CheckIndex<T>(_elasticClient, _indexName);

            var dynamicQuery = new List<QueryContainer>();

            foreach (var item in request.Fields)
            {
                // Keys are lowercased before use, so a key of "UserName" queries the field
                // "username"; values are sent via ToString.
                dynamicQuery.Add(Query<T>.MatchPhrase(m => m
                                                        .Field(new Field(item.Key.ToLower()))
                                                        .Query(item.Value.ToString())
                            ));
            }

            // From and Size page the results: From 20 with Size 10 returns hits 21 to 30 of the
            // matching set.
            var response = _elasticClient.Search<T>(s => s
                                                            .From(request.From)
                                                            .Size(request.Size)
                                                            .Index(_indexName)
                                                            .Query(q => q
                                                                .Bool(b => b
                                                                    .Must(dynamicQuery.ToArray())
                                                                )
                                                            )
                                                   );

            // A 404 from the search comes back as an empty sequence rather than an error.
            if (!response.IsValid && response.ApiCall.HttpStatusCode == 404)
            {
                return Enumerable.Empty<T>();
            }

            return response.Documents;
        }
        #endregion

        #region SearchDateRange Data DateTime format in m-dd-yyyyThh:mm:ss.ff+0000 /// The date must be in the same format.
        /// <summary>
        /// Like Search, but fields whose value is a List&lt;DateTime&gt; become date range clauses
        /// and all other fields become full-text match clauses; every clause must match.
        /// </summary>
        public IEnumerable<T> SearchDateRange(BaseSearchModel request)
        {
            ElasticSearchClientHelper.CheckIndex<T>(_elasticClient, _indexName);

            var dynamicQuery = new List<QueryContainer>();

            foreach (var item in request.Fields)
            {
                //Validate is DateTime or not by item.Value if the filled model param is DateTime
                if (item.Value is List<DateTime>)
                {
                    // The list is read by position: index 0 is the lower bound and index 1 the
                    // upper bound, and any further entries are ignored. A list with fewer than two
                    // entries throws when the upper bound is read.
                    var dateTimes = (List<DateTime>)item.Value;

                    // Both bounds are exclusive: for the list [a, b], only documents whose date is
                    // strictly after a and strictly before b match.
                    dynamicQuery.Add(Query<T>.DateRange(r => r
                                                            .Field(new Field(item.Key.ToLower()))
                                                            .LessThan(dateTimes[1])
                                                            .GreaterThan(dateTimes[0])
                            ));
                }
                else
                {
                    // A match query analyzes the value, so unlike Search's phrase clauses a
                    // multi-word value can match documents containing only some of its words.
                    dynamicQuery.Add(Query<T>.Match(m => m
                                                        .Field(new Field(item.Key.ToLower()))
                                                        .Query(item.Value.ToString())
                                                    ));
                }
            }

            var response = _elasticClient.Search<T>(s => s
                                                            .From(request.From)
                                                            .Size(request.Size)
                                                            .Index(_indexName)
                                                            .Query(q => q
                                                                .Bool(b => b
                                                                    .Must(dynamicQuery.ToArray())
                                                                )
                                                            )
                                                   );

            if (!response.IsValid && response.ApiCall.HttpStatusCode == 404)
            {
                return Enumerable.Empty<T>();
            }

            return response.Documents;
        }
        #endregion

        #region Searching Data (Contains) /// This like List actually have problem to search with value of variable property type string: field.Default /// This method just will find data if uppercase and lowercase same or exact match like above.
        /// <summary>
        /// Any-field search: each Fields entry becomes a full-text match clause, and a document
        /// matching at least one of them is returned.
        /// </summary>
        public IEnumerable<T> SearchContains(BaseSearchModel request)
        {
            ElasticSearchClientHelper.CheckIndex<T>(_elasticClient, _indexName);

            var dynamicQuery = new List<QueryContainer>();

            foreach (var item in request.Fields)
            {
                // With the default match operator, a value such as "red car" matches documents
                // whose field contains "red" or "car".
                dynamicQuery.Add(Query<T>.Match(m => m
                                            .Field(new Field(item.Key.ToLower()))
                                            .Query(item.Value.ToString())
                    ));
            }

            // With only should clauses in the bool query, at least one must match; documents
            // matching more clauses score higher.
            var response = _elasticClient.Search<T>(s => s
                                                             .From(request.From)
                                                             .Size(request.Size)
                                                             .Index(_indexName)
                                                             .Query(q => q
                                                                 .Bool(b => b
                                                                     .Should(dynamicQuery.ToArray())
                                                                 )
                                                             )
                                                    );

            if (!response.IsValid && response.ApiCall.HttpStatusCode == 404)
            {
                return Enumerable.Empty<T>();
            }

            return response.Documents;
        }
        #endregion

        #region Sorting Data by returning model BaseMultiFieldModel

        /// <summary>
        /// Searches on clauses built by the request model, returning documents that match at least
        /// one of them, sorted on OrderByField.
        /// </summary>
        public IEnumerable<T> SearchMultipleFields(MultiFieldSearchModel request)
        {
            ElasticSearchClientHelper.CheckIndex<T>(_elasticClient, _indexName);

            // The clauses come from the model's own GetFields<T> method, so how Fields values are
            // turned into queries is decided there.
            var queries = request.GetFields<T>(request.Fields);

            var sortDescriptor = new SortDescriptor<T>();

            // FieldOrderBy.ASC sorts ascending; any other value sorts descending.
            sortDescriptor
                .Field(f => f.Field(request.OrderByField).Order(request.OrderBy == FieldOrderBy.ASC ? SortOrder.Ascending : SortOrder.Descending));

            // The sort lambda ignores its parameter and returns the descriptor built above.
            var response = _elasticClient.Search<T>(search => search
                                                              .From(request.From)
                                                              .Size(request.Size)
                                                              .Index(_indexName)
                                                              .Query(q => q
                                                                .Bool(b => b
                                                                    .Should(queries)
                                                                )
                                                              ).Sort(so => sortDescriptor));

            if (!response.IsValid && response.ApiCall.HttpStatusCode == 404)
            {
                return Enumerable.Empty<T>();
            }

            return response.Documents;
        }

        #endregion

        #region Searching Multiple Must /// This function demand you to put model that inherit BaseSearchModel and value of Fields value is List<int>

        /// <summary>
        /// Mixed search: a Fields value that is a List&lt;int&gt; adds one match clause per integer
        /// to a pool where any one must match. Every other value adds one clause that must match.
        /// </summary>
        public IEnumerable<T> SearchMultipleMust(BaseSearchModel request)
        {
            ElasticSearchClientHelper.CheckIndex<T>(_elasticClient, _indexName);

            var andQuery = new List<QueryContainer>();
            var orQuery = new List<QueryContainer>();

            foreach (var item in request.Fields)
            {
                try
                {
                    // The cast throws for a value that is not a List<int>, and the catch then
                    // treats that field as a single required value; no clause has been added
                    // before the cast fails.
                    foreach (var itemvalue in (List<int>)(item.Value))
                    {
                        orQuery.Add(Query<T>.Match(m => m
                                                           .Field(new Field(item.Key.ToLower()))
                                                           .Query(Convert.ToString(itemvalue))
                                       )
                                   );
                    }
                }
                catch
                {
                    // Non-list values are required: with Fields {Type: "x", Status: [1, 2]}, a
                    // document must match Type "x" and Status 1 or 2.
                    andQuery.Add(Query<T>.Match(m => m
                                                        .Field(new Field(item.Key.ToLower()))
                                                        .Query(item.Value.ToString())
                                     )
                                 );
                }
            }

            // Both bool queries must hold, but all integers share one pool: with {Status: [1, 2],
            // Level: [5]}, matching any one of Status 1, Status 2 or Level 5 satisfies the list
            // part.
            var response = _elasticClient.Search<T>(s => s
                                                             .From(request.From)
                                                             .Size(request.Size)
                                                             .Index(_indexName)
                                                             .Query(q => q.Bool(b => b.Must(andQuery.ToArray()))
                                                                            && q.Bool(b => b.Should(orQuery.ToArray()))
                                                             )
                                    );

            if (!response.IsValid && response.ApiCall.HttpStatusCode == 404)
            {
                return Enumerable.Empty<T>();
            }

            return response.Documents;
        }
        #endregion

        #region Searching Multiple MustNot

        /// <summary>
        /// Exclusion search: returns documents that match none of the clauses built from Fields.
        /// </summary>
        public IEnumerable<T> SearchMultipleMustNot(BaseSearchModel request)
        {
            ElasticSearchClientHelper.CheckIndex<T>(_elasticClient, _indexName);

            var dynamicQuery = new List<QueryContainer>();

            foreach (var item in request.Fields)
            {
                try
                {
                    // Each integer in a List<int> value becomes its own excluded value, so
                    // {Status: [1, 2]} drops documents with Status 1 and those with Status 2.
                    foreach (var itemvalue in (List<int>)(item.Value))
                    {
                        dynamicQuery.Add(Query<T>.Match(m => m
                                                           .Field(new Field(item.Key.ToLower()))
                                                           .Query(Convert.ToString(itemvalue))
                                       )
                                   );
                    }
                }
                catch
                {
                    // Any other value type becomes a single excluded match clause for that field.
                    dynamicQuery.Add(Query<T>.Match(m => m
                                                     .Field(new Field(item.Key.ToLower()))
                                                     .Query(item.Value.ToString())
                                    ));
                }
            }

            // must_not alone excludes documents matching any listed clause; all remaining
            // documents are candidates, paged by From and Size.
            var response = _elasticClient.Search<T>(s => s
                                                             .From(request.From)
                                                             .Size(request.Size)
                                                             .Index(_indexName)
                                                             .Query(q => q
                                                                 .Bool(b => b
                                                                     .MustNot(dynamicQuery.ToArray())
                                                                 )
                                                             )
                                                    );

            if (!response.IsValid && response.ApiCall.HttpStatusCode == 404)
            {
                return Enumerable.Empty<T>();
            }

            return response.Documents;
        }
        #endregion

        /// <summary>
        /// Returns a new array holding the elements from startIndex through endIndex inclusive:
        /// startIndex 1 and endIndex 3 yield three elements. It declares its own type parameter,
        /// separate from the repository's T.
        /// </summary>
        public static T[] CopyTo<T>(T[] original, int startIndex, int endIndex)
        {
            var arr = new List<T>();

            // An endIndex below startIndex yields an empty array; an index outside the source
            // array throws.
            for (int i = startIndex; i <= endIndex; i++)
            {
                arr.Add(original[i]);
            }

            return arr.ToArray();
        }

        #region SearchExactMatch Match with sorting by value boolean

        /// <summary>
        /// Returns documents that match none of the given field values, using the same must_not
        /// pattern as SearchMultipleMustNot but without list handling.
        /// </summary>
        public IEnumerable<T> SearchNotEquals(BaseSearchModel request)
        {
            ElasticSearchClientHelper.CheckIndex<T>(_elasticClient, _indexName);

            var dynamicQuery = new List<QueryContainer>();

            foreach (var item in request.Fields)
            {
                // Because the value goes through an analyzed match query, excluding "red car" also
                // excludes documents whose field contains only "red" or only "car".
                dynamicQuery.Add(Query<T>.Match(q => q.Field(new Field(item.Key.ToLower())).Query(item.Value.ToString())));
            }

            var response = _elasticClient.Search<T>(s => s
                                                            .From(request.From)
                                                            .Size(request.Size)
                                                            .Index(_indexName)
                                                            .Query(q => q
                                                                .Bool(b => b
                                                                    .MustNot(dynamicQuery.ToArray())
                                                                )
                                                            )
                                                   );

            if (!response.IsValid && response.ApiCall.HttpStatusCode == 404)
            {
                return Enumerable.Empty<T>();
            }

            return response.Documents;
        }
        #endregion SearchExactMatch Match with sorting by value boolean

        #region Sorting Data | Sort by DESC and ASC

        /// <summary>
        /// Search where every field must match, sorted on SortField in the direction given by
        /// SortKey.
        /// </summary>
        public IEnumerable<T> SortSearch(SortSearchModel request)
        {
            ElasticSearchClientHelper.CheckIndex<T>(_elasticClient, _indexName);

            var dynamicQuery = new List<QueryContainer>();

            foreach (var item in request.Fields)
            {
                dynamicQuery.Add(Query<T>.Match(m => m
                                            .Field(new Field(item.Key.ToLower()))
                                            .Query(item.Value.ToString())
                                ));
            }

            // Only the exact lowercase string "desc" sorts descending; any other value, including
            // "DESC" or null, falls through to ascending.
            if (request.SortKey == "desc")
            {
                var response = _elasticClient.Search<T>(s => s
                                                                .From(request.From)
                                                                .Size(request.Size)
                                                                .Index(_indexName)
                                                                .Query(q => q
                                                                    .Bool(b => b
                                                                        .Must(dynamicQuery.ToArray())
                                                                    )
                                                                )
                                                                .Sort(q => q.Field(f => f.Field(request.SortField).Order(SortOrder.Descending)))
                                                       );

                if (!response.IsValid && response.ApiCall.HttpStatusCode == 404)
                {
                    return Enumerable.Empty<T>();
                }

                return response.Documents;
            }
            else
            {
                var response = _elasticClient.Search<T>(s => s
                                                                .From(request.From)
                                                                .Size(request.Size)
                                                                .Index(_indexName)
                                                                .Query(q => q
                                                                    .Bool(b => b
                                                                        .Must(dynamicQuery.ToArray())
                                                                    )
                                                                )
                                                                .Sort(q => q.Field(f => f.Field(request.SortField).Order(SortOrder.Ascending)))
                                                       );

                if (!response.IsValid && response.ApiCall.HttpStatusCode == 404)
                {
                    return Enumerable.Empty<T>();
                }

                return response.Documents;
            }
        }
        #endregion
    }
}
