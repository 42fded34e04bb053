/*
 * Exposes one shared InterfaceRepository built on BaseRepository<interfaces>, passing the string
 * interfaces to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class InterfaceRepository : BaseRepository<interfaces>, IBaseRepository<interfaces>
    {
        private static InterfaceRepository instance;
        private InterfaceRepository() : base("interfaces") { }

        public static InterfaceRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new InterfaceRepository();
                }

                return instance;
            }
        }
    }
}
