/*
 * Repository contract for User entities: generic data access plus filtering through a UsersFilter.
 */
using Garrivo.Application.Common.Filters;
using Garrivo.Application.DAL.Entities.Entities;

namespace Garrivo.Application.DAL.Entities.Interfaces.IRepository {
    public interface IUsersRepository : IGenericRepository<User>, IFilterable<User, UsersFilter> {
    }
}
