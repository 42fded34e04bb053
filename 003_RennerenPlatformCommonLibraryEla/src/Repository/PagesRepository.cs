/*
 * Exposes one shared repository for pages records, configured by handing the string "pages" to the
 * base repository constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class PagesRepository : BaseRepository<pages>, IBaseRepository<pages>
    {
        private static PagesRepository instance;

        /// <summary>
        /// Private, so Instance is the only way to obtain one.
        /// </summary>
        private PagesRepository() : base("pages")
        {
        }

        public static PagesRepository Instance
        {
            get
            {
                if (instance == null) { instance = new PagesRepository(); }
                return instance;
            }
        }
    }
}
