/*
 * Exposes one shared DeviceCpuRepository built on BaseRepository<devicecpu>, passing the string
 * devicecpu to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class DeviceCpuRepository : BaseRepository<devicecpu>, IBaseRepository<devicecpu>
    {
        private static DeviceCpuRepository instance;
        private DeviceCpuRepository() : base("devicecpu") { }

        public static DeviceCpuRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new DeviceCpuRepository();
                }

                return instance;
            }
        }
    }
}
