/*
 * Exposes one shared LocalFwRulesetRulesRepository built on BaseRepository<localfwrulesetrules>,
 * passing the string localfwrulesetrules to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class LocalFwRulesetRulesRepository : BaseRepository<localfwrulesetrules>, IBaseRepository<localfwrulesetrules>
    {
        private static LocalFwRulesetRulesRepository instance;
        private LocalFwRulesetRulesRepository() : base("localfwrulesetrules") { }

        public static LocalFwRulesetRulesRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new LocalFwRulesetRulesRepository();
                }

                return instance;
            }
        }
    }
}
