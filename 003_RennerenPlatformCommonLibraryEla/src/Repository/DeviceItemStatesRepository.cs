/*
 * Exposes one shared DeviceItemStatesRepository built on BaseRepository<deviceitemstates>, passing
 * the string deviceitemstates to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class DeviceItemStatesRepository : BaseRepository<deviceitemstates>, IBaseRepository<deviceitemstates>
    {
        private static DeviceItemStatesRepository instance;
        private DeviceItemStatesRepository() : base("deviceitemstates") { }

        public static DeviceItemStatesRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new DeviceItemStatesRepository();
                }

                return instance;
            }
        }
    }
}
