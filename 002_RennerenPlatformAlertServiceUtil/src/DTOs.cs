using System.Collections.Generic;
using System.Linq;
using Renneren.Platform.Common.Library.Elastic.Utility;

namespace Renneren.Platform.AlertService.Utils
{
    public sealed class DTOs
    {
        public static List<T> GetGenericTypeRepository<T>(string query, int fetch_size) where T : class, new()
        {
            var response = ElasticSearchClientHelper.CreateElasticClient().Sql.Query(q => q.Query(query).FetchSize(fetch_size));
            List<T> list = new List<T>();
            if (response.ApiCall.Success)
            {
                foreach (var row in response.Rows)
                {
                    T model = new T();
                    for (int j = 0; j < response.Columns.Count; j++)
                    {
                        for (int k = 0; k < row.Count; k++)
                        {
                            var columnname = response.Columns.ToList()[j].Name;
                            var prop = typeof(T).GetProperty(columnname);

                            if (prop != null)
                            {
                                var sqlValue = row[k];
                                var convertedValue = sqlValue?.As(prop.PropertyType);
                                prop.SetValue(model, convertedValue);
                            }
                            j++;
                        }
                    }
                    list.Add(model);
                }
                return list;
            }
            return null;
        }
    }
}
