/*
 * Exposes one shared ConnectionDetailsRepository built on BaseRepository<connectiondetails>,
 * passing the string connectiondetails to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class ConnectionDetailsRepository : BaseRepository<connectiondetails>, IBaseRepository<connectiondetails>
    {
        private static ConnectionDetailsRepository instance;
        private ConnectionDetailsRepository() : base("connectiondetails") { }

        public static ConnectionDetailsRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new ConnectionDetailsRepository();
                }

                return instance;
            }
        }
    }
}
