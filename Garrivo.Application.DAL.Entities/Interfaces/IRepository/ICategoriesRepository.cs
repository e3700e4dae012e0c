/*
 * The generic Category repository plus GetAllRegardlessVisibility; the implementation decides how
 * that method differs from GetAll.
 */
using Garrivo.Application.DAL.Entities.Entities;
using System.Linq;

namespace Garrivo.Application.DAL.Entities.Interfaces.IRepository {
    public interface ICategoriesRepository : IGenericRepository<Category> {

        IQueryable<Category> GetAllRegardlessVisibility();

    }
}
