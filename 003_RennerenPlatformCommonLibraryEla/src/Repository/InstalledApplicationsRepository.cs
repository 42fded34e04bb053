/*
 * Exposes one shared InstalledApplicationsRepository built on
 * BaseRepository<installedapplications>, passing the string installedapplications to the base
 * constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class InstalledApplicationsRepository : BaseRepository<installedapplications>, IBaseRepository<installedapplications>
    {
        private static InstalledApplicationsRepository instance;
        private InstalledApplicationsRepository() : base("installedapplications") { }

        public static InstalledApplicationsRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new InstalledApplicationsRepository();
                }

                return instance;
            }
        }
    }
}
