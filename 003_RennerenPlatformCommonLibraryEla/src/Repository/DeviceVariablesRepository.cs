/*
 * Exposes one shared DeviceVariablesRepository built on BaseRepository<devicevariables>, passing
 * the string devicevariables to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class DeviceVariablesRepository : BaseRepository<devicevariables>, IBaseRepository<devicevariables>
    {
        private static DeviceVariablesRepository instance;
        private DeviceVariablesRepository() : base("devicevariables") { }

        public static DeviceVariablesRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new DeviceVariablesRepository();
                }

                return instance;
            }
        }
    }
}
