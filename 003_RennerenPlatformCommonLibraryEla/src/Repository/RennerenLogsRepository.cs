/*
 * Exposes one shared RennerenLogsRepository built on BaseRepository<helioslogs>, passing the
 * string helioslogs to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class RennerenLogsRepository : BaseRepository<helioslogs>, IBaseRepository<helioslogs>
    {
        private static RennerenLogsRepository instance;
        private RennerenLogsRepository() : base("helioslogs") { }

        public static RennerenLogsRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new RennerenLogsRepository();
                }

                return instance;
            }
        }
    }
}
