/*
 * Exposes one shared ConnectionRepository built on BaseRepository<connections>, passing the string
 * connections to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class ConnectionRepository : BaseRepository<connections>, IBaseRepository<connections>
    {
        private static ConnectionRepository instance;
        private ConnectionRepository() : base("connections") { }

        public static ConnectionRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new ConnectionRepository();
                }

                return instance;
            }
        }
    }
}
