/*
 * Exposes one shared InterfaceDetailsRepository built on BaseRepository<interfacedetails>, passing
 * the string interfacedetails to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class InterfaceDetailsRepository : BaseRepository<interfacedetails>, IBaseRepository<interfacedetails>
    {
        private static InterfaceDetailsRepository instance;
        private InterfaceDetailsRepository() : base("interfacedetails") { }

        public static InterfaceDetailsRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new InterfaceDetailsRepository();
                }

                return instance;
            }
        }
    }
}
