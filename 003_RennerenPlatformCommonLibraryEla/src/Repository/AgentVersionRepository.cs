/*
 * Exposes one shared AgentVersionRepository built on BaseRepository<agentversion>, passing the
 * string agentversion to the base constructor.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class AgentVersionRepository : BaseRepository<agentversion>, IBaseRepository<agentversion>
    {
        private static AgentVersionRepository instance;
        private AgentVersionRepository() : base("agentversion") { }

        public static AgentVersionRepository Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards; the
                // private constructor leaves Instance as the only way to get one.
                if (instance == null)
                {
                    instance = new AgentVersionRepository();
                }

                return instance;
            }
        }
    }
}
