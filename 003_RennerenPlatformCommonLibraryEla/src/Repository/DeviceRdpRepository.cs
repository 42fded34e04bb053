/*
 * Exposes one shared DeviceRdpRepository built on BaseRepository<devicerdp>, passing the string
 * devicerdp to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class DeviceRdpRepository : BaseRepository<devicerdp>, IBaseRepository<devicerdp>
    {
        private static DeviceRdpRepository instance;
        private DeviceRdpRepository() : base("devicerdp") { }

        public static DeviceRdpRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new DeviceRdpRepository();
                }

                return instance;
            }
        }
    }
}
