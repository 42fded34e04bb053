/*
 * Exposes one shared DevicesRepository built on BaseRepository<devices>, passing the string
 * devices to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class DevicesRepository : BaseRepository<devices>, IBaseRepository<devices>
    {
        private static DevicesRepository instance;
        private DevicesRepository() : base("devices") { }

        public static DevicesRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new DevicesRepository();
                }

                return instance;
            }
        }
    }
}
