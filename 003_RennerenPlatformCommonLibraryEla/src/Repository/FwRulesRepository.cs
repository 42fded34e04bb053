/*
 * Exposes one shared FwRulesRepository built on BaseRepository<fwrules>, passing the string
 * fwrules to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class FwRulesRepository : BaseRepository<fwrules>, IBaseRepository<fwrules>
    {
        private static FwRulesRepository instance;
        private FwRulesRepository() : base("fwrules") { }

        public static FwRulesRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new FwRulesRepository();
                }

                return instance;
            }
        }
    }
}
