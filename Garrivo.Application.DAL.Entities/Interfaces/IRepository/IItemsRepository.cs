/*
 * Repository contract for Item entities: generic data access plus filtering through a
 * ProductsFilter.
 */
using Garrivo.Application.Common.Filters;
using Garrivo.Application.DAL.Entities.Entities;

namespace Garrivo.Application.DAL.Entities.Interfaces.IRepository {
    public interface IItemsRepository : IGenericRepository<Item>, IFilterable<Item, ProductsFilter> {
    }
}
