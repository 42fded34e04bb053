/*
 * Exposes one shared AdDomainRepository built on BaseRepository<addomain>, passing the string
 * addomain to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class AdDomainRepository : BaseRepository<addomain>, IBaseRepository<addomain>
    {
        private static AdDomainRepository instance;
        private AdDomainRepository() : base("addomain") { }

        public static AdDomainRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new AdDomainRepository();
                }

                return instance;
            }
        }
    }
}
