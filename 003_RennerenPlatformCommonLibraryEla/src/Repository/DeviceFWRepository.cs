/*
 * Exposes one shared DeviceFWRepository built on BaseRepository<devicefw>, passing the string
 * devicefw to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class DeviceFWRepository : BaseRepository<devicefw>, IBaseRepository<devicefw>
    {
        private static DeviceFWRepository instance;
        private DeviceFWRepository() : base("devicefw") { }

        public static DeviceFWRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new DeviceFWRepository();
                }

                return instance;
            }
        }
    }
}
