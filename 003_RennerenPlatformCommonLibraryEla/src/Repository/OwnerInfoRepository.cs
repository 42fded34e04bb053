/*
 * Supplies one shared ownerinfo repository by passing "ownerinfo" to the generic base; callers
 * reach it through Instance.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class OwnerInfoRepository : BaseRepository<ownerinfo>, IBaseRepository<ownerinfo>
    {
        private static OwnerInfoRepository instance;

        private OwnerInfoRepository() : base("ownerinfo")
        {
        }

        public static OwnerInfoRepository Instance
        {
            get
            {
                // Built on the first read, then the same object is returned on later reads.
                if (instance == null) { instance = new OwnerInfoRepository(); }
                return instance;
            }
        }
    }
}
