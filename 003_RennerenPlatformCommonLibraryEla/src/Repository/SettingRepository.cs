/*
 * Holds a single repository for setting records that all callers share, with "setting" passed to
 * the base class as its name.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class SettingRepository : BaseRepository<setting>, IBaseRepository<setting>
    {
        private static SettingRepository instance;

        private SettingRepository() : base("setting")
        {
        }

        public static SettingRepository Instance
        {
            get
            {
                // Lazily created on first access; later reads return that object.
                if (instance == null) { instance = new SettingRepository(); }
                return instance;
            }
        }
    }
}
