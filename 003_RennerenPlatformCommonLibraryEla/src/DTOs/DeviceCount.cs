/*
 * Carries a single device total as an int alongside BaseEntity's members.
 */
using Renneren.Platform.Common.Library.Elastic.Models;

namespace Renneren.Platform.Common.Library.Elastic.DTOs
{
    public class DeviceCount : BaseEntity
    {
        public int DevicesCount { get; set; }

    }
}
