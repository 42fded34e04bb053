/*
 * Exposes one shared LocalFwRulesetsRepository built on BaseRepository<localfwrulesets>, passing
 * the string localfwrulesets to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class LocalFwRulesetsRepository : BaseRepository<localfwrulesets>, IBaseRepository<localfwrulesets>
    {
        private static LocalFwRulesetsRepository instance;
        private LocalFwRulesetsRepository() : base("localfwrulesets") { }

        public static LocalFwRulesetsRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new LocalFwRulesetsRepository();
                }

                return instance;
            }
        }
    }
}
