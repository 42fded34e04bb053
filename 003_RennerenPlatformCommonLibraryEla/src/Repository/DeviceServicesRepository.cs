/*
 * Exposes one shared DeviceServicesRepository built on BaseRepository<deviceservices>, passing the
 * string deviceservices to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class DeviceServicesRepository : BaseRepository<deviceservices>, IBaseRepository<deviceservices>
    {
        private static DeviceServicesRepository instance;
        private DeviceServicesRepository() : base("deviceservices") { }

        public static DeviceServicesRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new DeviceServicesRepository();
                }

                return instance;
            }
        }
    }
}
