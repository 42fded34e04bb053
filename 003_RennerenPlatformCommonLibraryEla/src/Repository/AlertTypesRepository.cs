/*
 * Exposes one shared AlertTypesRepository built on BaseRepository<alerttypes>, passing the string
 * alerttypes to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class AlertTypesRepository : BaseRepository<alerttypes>, IBaseRepository<alerttypes>
    {
        private static AlertTypesRepository instance;
        private AlertTypesRepository() : base("alerttypes") { }

        public static AlertTypesRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new AlertTypesRepository();
                }

                return instance;
            }
        }
    }
}
