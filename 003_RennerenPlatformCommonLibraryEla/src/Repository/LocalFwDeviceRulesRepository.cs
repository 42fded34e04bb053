/*
 * Exposes one shared LocalFwDeviceRulesRepository built on BaseRepository<localfwdevicerules>,
 * passing the string localfwdevicerules to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class LocalFwDeviceRulesRepository : BaseRepository<localfwdevicerules>, IBaseRepository<localfwdevicerules>
    {
        private static LocalFwDeviceRulesRepository instance;
        private LocalFwDeviceRulesRepository() : base("localfwdevicerules") { }

        public static LocalFwDeviceRulesRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new LocalFwDeviceRulesRepository();
                }

                return instance;
            }
        }
    }
}
