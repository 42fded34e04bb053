/*
 * Exposes one shared StaticItemsRepository built on BaseRepository<staticitems>, passing the
 * string staticitems to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class StaticItemsRepository : BaseRepository<staticitems>, IBaseRepository<staticitems>
    {
        private static StaticItemsRepository instance;
        private StaticItemsRepository() : base("staticitems") { }

        public static StaticItemsRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new StaticItemsRepository();
                }

                return instance;
            }
        }
    }
}
