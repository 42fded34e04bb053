/*
 * Exposes one shared AlertRepository built on BaseRepository<alerts>, passing the string alerts to
 * the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class AlertRepository : BaseRepository<alerts>, IBaseRepository<alerts>
    {
        private static AlertRepository instance;
        private AlertRepository() : base("alerts") { }

        public static AlertRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new AlertRepository();
                }

                return instance;
            }
        }
    }
}
