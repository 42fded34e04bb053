/*
 * Exposes one shared SystemLogsRepository built on BaseRepository<systemlogs>, passing the string
 * systemlogs to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class SystemLogsRepository : BaseRepository<systemlogs>, IBaseRepository<systemlogs>
    {
        private static SystemLogsRepository instance;
        private SystemLogsRepository() : base("systemlogs") { }

        public static SystemLogsRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new SystemLogsRepository();
                }

                return instance;
            }
        }
    }
}
