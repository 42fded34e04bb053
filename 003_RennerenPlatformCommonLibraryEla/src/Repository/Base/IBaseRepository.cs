/*
 * Declares an empty generic interface limited to BaseEntity types.
 */
using Renneren.Platform.Common.Library.Elastic.Models;

namespace Renneren.Platform.Common.Library.Elastic.Repository.Base
{
    public interface IBaseRepository<T> where T : BaseEntity
    {
    }
}
