/*
 * Provides one shared repository for subnetdeviceports records; the base repository is constructed
 * with "subnetdeviceports", and the private constructor leaves Instance as the only access path.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;

namespace Renneren.Platform.Common.Library.Elastic.Repository
{
    public class SubnetDevicePortsRepository : BaseRepository<subnetdeviceports>, IBaseRepository<subnetdeviceports>
    {
        private static SubnetDevicePortsRepository instance;

        private SubnetDevicePortsRepository() : base("subnetdeviceports")
        {
        }

        public static SubnetDevicePortsRepository Instance
        {
            get
            {
                // The first read creates it; later reads reuse the stored object.
                if (instance == null) { instance = new SubnetDevicePortsRepository(); }
                return instance;
            }
        }
    }
}
