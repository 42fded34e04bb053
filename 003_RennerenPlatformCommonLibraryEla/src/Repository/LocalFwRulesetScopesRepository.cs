/*
 * Exposes one shared LocalFwRulesetScopesRepository built on BaseRepository<localfwrulesetscopes>,
 * passing the string localfwrulesetscopes to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class LocalFwRulesetScopesRepository : BaseRepository<localfwrulesetscopes>, IBaseRepository<localfwrulesetscopes>
    {
        private static LocalFwRulesetScopesRepository instance;
        private LocalFwRulesetScopesRepository() : base("localfwrulesetscopes") { }

        public static LocalFwRulesetScopesRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new LocalFwRulesetScopesRepository();
                }

                return instance;
            }
        }
    }
}
