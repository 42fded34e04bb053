/*
 * Exposes one shared AgentSchedulingRepository built on BaseRepository<agentscheduling>, passing
 * the string agentscheduling to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class AgentSchedulingRepository : BaseRepository<agentscheduling>, IBaseRepository<agentscheduling>
    {
        private static AgentSchedulingRepository instance;
        private AgentSchedulingRepository() : base("agentscheduling") { }

        public static AgentSchedulingRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and then reused; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new AgentSchedulingRepository();
                }

                return instance;
            }
        }
    }
}
