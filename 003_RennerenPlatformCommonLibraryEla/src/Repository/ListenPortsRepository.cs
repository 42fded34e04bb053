/*
 * Exposes one shared ListenPortsRepository built on BaseRepository<listenports>, passing the
 * string listenports to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class ListenPortsRepository : BaseRepository<listenports>, IBaseRepository<listenports>
    {
        private static ListenPortsRepository instance;
        private ListenPortsRepository() : base("listenports") { }

        public static ListenPortsRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new ListenPortsRepository();
                }

                return instance;
            }
        }
    }
}
