/*
 * Contract for user management: filtered listing with a matching count, user types as untyped
 * objects, and adding, updating, removing and unassigning users, plus the entity mapping inherited
 * from IUserMapper.
 */
using Garrivo.Application.BLL.Interfaces.Mappers;
using Garrivo.Application.Common.Filters;
using Garrivo.Application.Common.viewModels;
using System.Collections.Generic;

namespace Garrivo.Application.BLL.Interfaces
{
    public interface IUsersService : IUserMapper
    {
        IEnumerable<UserViewModel> GetAllUsers(UsersFilter filter);

        int GetUsersCount(UsersFilter filter);

        IEnumerable<object> GetUserTypes();

        void UpdateUser(int id, UserViewModel model);

        void AddUser(UserViewModel model);
        void RemoveUser(int userId);
        void UnassignUser(int userId);
    }
}
