/*
 * Exposes one shared DeviceMemoryRepository built on BaseRepository<devicememory>, passing the
 * string devicememory to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class DeviceMemoryRepository : BaseRepository<devicememory>, IBaseRepository<devicememory>
    {
        private static DeviceMemoryRepository instance;
        private DeviceMemoryRepository() : base("devicememory") { }

        public static DeviceMemoryRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new DeviceMemoryRepository();
                }

                return instance;
            }
        }
    }
}
