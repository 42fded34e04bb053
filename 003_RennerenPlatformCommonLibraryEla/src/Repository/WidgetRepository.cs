/*
 * Keeps a single widget repository for the whole program, naming it "widget" for the base class
 * and returning it through Instance.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class WidgetRepository : BaseRepository<widget>, IBaseRepository<widget>
    {
        private static WidgetRepository instance;

        /// <summary>
        /// Private, so no caller outside the class can build another.
        /// </summary>
        private WidgetRepository() : base("widget")
        {
        }

        public static WidgetRepository Instance
        {
            get
            {
                if (instance == null) { instance = new WidgetRepository(); }
                return instance;
            }
        }
    }
}
