/*
 * Exposes one shared repository for users records, passing "users" to the base repository
 * constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class UserRepository : BaseRepository<users>, IBaseRepository<users>
    {
        private static UserRepository instance;

        /// <summary>
        /// Private; obtain the object through Instance.
        /// </summary>
        private UserRepository() : base("users")
        {
        }

        public static UserRepository Instance
        {
            get
            {
                // The field stays null until this first read.
                if (instance == null) { instance = new UserRepository(); }
                return instance;
            }
        }
    }
}
