/*
 * Contract for the product catalogue: categories, their groups and items. It covers adding,
 * updating and removing each kind, filtered item listing with a matching count, and the category
 * mapping inherited from ICategoriesMapper.
 */
using Garrivo.Application.BLL.Interfaces.Mappers;
using Garrivo.Application.Common.Filters;
using Garrivo.Application.Common.viewModels;
using System.Collections.Generic;

namespace Garrivo.Application.BLL.Interfaces
{
    public interface IProductsService : ICategoriesMapper
    {
        IEnumerable<CategoryViewModel> GetCategories(bool all, int? franchiseeId);

        IEnumerable<GroupViewModel> GetGroupsByCategory(int id);

        void AddProduct(ItemViewModel model);

        /// <summary>
        /// Unlike the category and group updates, the product update takes its id separately from
        /// the model, typed as long.
        /// </summary>
        void UpdateProduct(ItemViewModel model, long id);

        IEnumerable<ItemViewModel> GetItems(ProductsFilter filter);

        int GetCount(ProductsFilter filter);

        void Remove(int id);

        void AddCategory(CategoryViewModel model);

        void DeleteCategory(int id);

        void UpdateCategory(CategoryViewModel model);
        void AddGroup(GroupViewModel model);
        void DeleteGroup(int id);
        void UpdateGroup(GroupViewModel model);
    }
}
