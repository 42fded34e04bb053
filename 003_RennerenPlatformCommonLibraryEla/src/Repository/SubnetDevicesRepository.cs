/*
 * Gives callers a single subnetdevices repository, built by passing "subnetdevices" to the generic
 * base, from which it inherits all its behaviour.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class SubnetDevicesRepository : BaseRepository<subnetdevices>, IBaseRepository<subnetdevices>
    {
        private static SubnetDevicesRepository instance;

        /// <summary>
        /// Private so that no other class can create a second copy; use Instance.
        /// </summary>
        private SubnetDevicesRepository() : base("subnetdevices")
        {
        }

        public static SubnetDevicesRepository Instance
        {
            get
            {
                if (instance == null) { instance = new SubnetDevicesRepository(); }
                return instance;
            }
        }
    }
}
