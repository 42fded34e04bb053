/*
 * Exposes one shared DeviceRdpUserRepository built on BaseRepository<devicerdpusers>, passing the
 * string devicerdpusers to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class DeviceRdpUserRepository : BaseRepository<devicerdpusers>, IBaseRepository<devicerdpusers>
    {
        private static DeviceRdpUserRepository instance;
        private DeviceRdpUserRepository() : base("devicerdpusers") { }

        public static DeviceRdpUserRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new DeviceRdpUserRepository();
                }

                return instance;
            }
        }
    }
}
