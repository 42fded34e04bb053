/*
 * Offers one shared repository for widgetspage records, initialising the generic base with
 * "widgetspage"; nothing beyond the singleton accessor is added.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class WidgetsPageRepository : BaseRepository<widgetspage>, IBaseRepository<widgetspage>
    {
        private static WidgetsPageRepository instance;

        private WidgetsPageRepository() : base("widgetspage")
        {
        }

        public static WidgetsPageRepository Instance
        {
            get
            {
                // Creates the object on the first read and reuses it afterward.
                if (instance == null) { instance = new WidgetsPageRepository(); }
                return instance;
            }
        }
    }
}
