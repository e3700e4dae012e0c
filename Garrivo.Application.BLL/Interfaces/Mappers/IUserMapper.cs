/*
 * Converts users between the entity and the view model in both directions.
 */
using Garrivo.Application.Common.viewModels;
using Garrivo.Application.DAL.Entities.Entities;

namespace Garrivo.Application.BLL.Interfaces.Mappers
{
    public interface IUserMapper
    {
        UserViewModel MapToViewModel(User user);

        User MapToEntity(UserViewModel user);
    }
}
