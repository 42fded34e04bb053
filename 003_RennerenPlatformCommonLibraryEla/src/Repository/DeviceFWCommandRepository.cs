/*
 * Exposes one shared DeviceFWCommandRepository built on BaseRepository<devicefwcommand>, passing
 * the string devicefwcommand to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class DeviceFWCommandRepository : BaseRepository<devicefwcommand>, IBaseRepository<devicefwcommand>
    {
        private static DeviceFWCommandRepository instance;
        private DeviceFWCommandRepository() : base("devicefwcommand") { }

        public static DeviceFWCommandRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new DeviceFWCommandRepository();
                }

                return instance;
            }
        }
    }
}
