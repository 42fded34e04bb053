/*
 * Builds single-node NEST Elasticsearch clients with basic authentication, and makes sure an index
 * exists by creating it with a mapping inferred from a model type. The two index checks differ
 * only in whether they report that the index was already present.
 */
using System;
using Elasticsearch.Net;
using Nest;

namespace Renneren.Platform.Common.Library.Elastic.Utility
{
    public static class ElasticSearchClientHelper
    {
        public static string elasticip = "10.0.2.99";
        public static ElasticClient CreateElasticClient2()
        {
            var node = new Uri("https://localhost:9738"); 



            
           var setting = new ConnectionSettings(new SingleNodeConnectionPool(node));
            // Buffering the request and response bytes lets their bodies be read from the call
            // details after each request, at some memory cost.
            setting.DisableDirectStreaming(true);
            setting.BasicAuthentication("svc-elastic", "<elastic-password>");

          return new ElasticClient(setting);
        }
        public static ElasticClient CreateElasticClient()
        {
            var node = new Uri("https://localhost:9738");




            var setting = new ConnectionSettings(new SingleNodeConnectionPool(node));
            setting.DisableDirectStreaming(true);
            setting.BasicAuthentication("svc-elastic", "<elastic-password>");

            return new ElasticClient(setting);
        }
        public static void CheckIndex<T>(ElasticClient client, string indexName) where T : class
        {
            if (!client.Indices.Exists(indexName).Exists)
            {
                // AutoMap derives the field mappings from the properties of T, max_result_window
                // raises the from-plus-size paging limit to 1000000 hits, and the shard count of 5
                // stays fixed once the index exists.
                client.Indices.Create(indexName, index => index
                 .Mappings(ms => ms
                 .Map<T>(x => x.AutoMap())
                 )
                    .Settings(se => se
                    .Setting("index.max_result_window", "1000000")
                    .Setting("index.number_of_shards", "5")
                    )
                    );
            }
        }
        public static bool CheckIndexCreate<T>(ElasticClient client, string indexName) where T : class
        {
            if (!client.Indices.Exists(indexName).Exists)
            {
                client.Indices.Create(indexName, index => index
                 .Mappings(ms => ms
                 .Map<T>(x => x.AutoMap())
                 )
                    .Settings(se => se
                    .Setting("index.max_result_window", "1000000")
                    .Setting("index.number_of_shards", "5")
                    )
                    );
                // False means the index was absent and a create request was sent; true means it
                // already existed and nothing was changed.
                return false;
            }
            else
                return true;
        }
    }
}
