/*
 * Repository contract for Group entities, offering only the generic data access.
 */
using Garrivo.Application.DAL.Entities.Entities;

namespace Garrivo.Application.DAL.Entities.Interfaces.IRepository {
    public interface IGroupRepository : IGenericRepository<Group> {
    }
}
