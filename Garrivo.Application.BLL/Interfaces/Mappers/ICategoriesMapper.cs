/*
 * Maps a category entity to its view model, with no mapping back to the entity.
 */
using Garrivo.Application.Common.viewModels;
using Garrivo.Application.DAL.Entities.Entities;

namespace Garrivo.Application.BLL.Interfaces.Mappers
{
    public interface ICategoriesMapper
    {
        CategoryViewModel MapCategoryToViewModel(Category model);
    }
}
