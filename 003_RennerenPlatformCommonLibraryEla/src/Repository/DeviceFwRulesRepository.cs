/*
 * Exposes one shared DeviceFwRulesRepository built on BaseRepository<devicefwrules>, passing the
 * string devicefwrules to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class DeviceFwRulesRepository : BaseRepository<devicefwrules>, IBaseRepository<devicefwrules>
    {
        private static DeviceFwRulesRepository instance;
        private DeviceFwRulesRepository() : base("devicefwrules") { }

        public static DeviceFwRulesRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new DeviceFwRulesRepository();
                }

                return instance;
            }
        }
    }
}
