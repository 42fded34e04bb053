/*
 * Exposes one shared ServicePortRepository built on BaseRepository<serviceports>, passing the
 * string serviceports to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class ServicePortRepository : BaseRepository<serviceports>, IBaseRepository<serviceports>
    {
        private static ServicePortRepository instance;
        private ServicePortRepository() : base("serviceports") { }

        public static ServicePortRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new ServicePortRepository();
                }

                return instance;
            }
        }
    }
}
