/*
 * Exposes one shared DeviceTagRepository built on BaseRepository<devicetag>, passing the string
 * devicetag to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class DeviceTagRepository : BaseRepository<devicetag>, IBaseRepository<devicetag>
    {
        private static DeviceTagRepository instance;
        private DeviceTagRepository() : base("devicetag") { }

        public static DeviceTagRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new DeviceTagRepository();
                }

                return instance;
            }
        }
    }
}
