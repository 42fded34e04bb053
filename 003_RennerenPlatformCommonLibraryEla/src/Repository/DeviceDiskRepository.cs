/*
 * Exposes one shared DeviceDiskRepository built on BaseRepository<devicedisk>, passing the string
 * devicedisk to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class DeviceDiskRepository : BaseRepository<devicedisk>, IBaseRepository<devicedisk>
    {
        private static DeviceDiskRepository instance;
        private DeviceDiskRepository() : base("devicedisk") { }

        public static DeviceDiskRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new DeviceDiskRepository();
                }

                return instance;
            }
        }
    }
}
