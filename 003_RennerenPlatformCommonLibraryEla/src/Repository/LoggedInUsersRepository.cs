/*
 * Exposes one shared LoggedInUsersRepository built on BaseRepository<loggedinusers>, passing the
 * string loggedinusers to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class LoggedInUsersRepository : BaseRepository<loggedinusers>, IBaseRepository<loggedinusers>
    {
        private static LoggedInUsersRepository instance;
        private LoggedInUsersRepository() : base("loggedinusers") { }

        public static LoggedInUsersRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new LoggedInUsersRepository();
                }

                return instance;
            }
        }
    }
}
