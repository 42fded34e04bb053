/*
 * Shares one repository for subnets records across callers; its only own code names it "subnets"
 * for the base class and hands out the object.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class SubnetsRepository : BaseRepository<subnets>, IBaseRepository<subnets>
    {
        private static SubnetsRepository instance;

        private SubnetsRepository() : base("subnets")
        {
        }

        public static SubnetsRepository Instance
        {
            get
            {
                // Created on the first read of Instance.
                if (instance == null) { instance = new SubnetsRepository(); }
                return instance;
            }
        }
    }
}
