/*
 * Provides one shared repository for webservers records, with "webservers" given to the generic
 * base, which holds all of its behaviour.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class WebServersRepository : BaseRepository<webservers>, IBaseRepository<webservers>
    {
        private static WebServersRepository instance;

        private WebServersRepository() : base("webservers")
        {
        }

        public static WebServersRepository Instance
        {
            get
            {
                // Constructed on first access and stored, so later reads get the same object.
                if (instance == null) { instance = new WebServersRepository(); }
                return instance;
            }
        }
    }
}
