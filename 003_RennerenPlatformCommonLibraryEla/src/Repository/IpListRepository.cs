/*
 * Exposes one shared IpListRepository built on BaseRepository<iplist>, passing the string iplist
 * to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class IpListRepository : BaseRepository<iplist>, IBaseRepository<iplist>
    {
        private static IpListRepository instance;
        private IpListRepository() : base("iplist") { }

        public static IpListRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new IpListRepository();
                }

                return instance;
            }
        }
    }
}
