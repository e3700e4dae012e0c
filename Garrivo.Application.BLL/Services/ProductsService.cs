/*
 * Reads and writes product catalog data (categories, their groups and items) through three
 * repositories, and maps entities to view models and back. Item lists and item counts both go
 * through one EntityQueryFilterHelper built over the items repository, so GetItems and GetCount
 * apply the same ProductsFilter. Category and group reads call ToList before mapping. The mappers
 * therefore run in memory, and the franchisee filter on categories is applied to the mapped view
 * models. The add methods build new entities with fixed defaults and pass them to the repository's
 * Add. The update methods load an entity and overwrite a subset of its fields in place.
 */
using Garrivo.Application.BLL.Helpers;
using Garrivo.Application.BLL.Interfaces;
using Garrivo.Application.BLL.Interfaces.Mappers;
using Garrivo.Application.Common.Filters;
using Garrivo.Application.Common.viewModels;
using Garrivo.Application.DAL.Entities.Entities;
using Garrivo.Application.DAL.Entities.Interfaces;
using Garrivo.Application.DAL.Entities.Interfaces.IRepository;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Garrivo.Application.BLL.Services
{
    /// <summary>
    /// The class has no access modifier, so it is internal. MapCategoryToViewModel is public
    /// because the class also implements ICategoriesMapper.
    /// </summary>
    class ProductsService : IProductsService,ICategoriesMapper
    {
        private readonly ICategoriesRepository _categoriesRepository;
        private readonly IGroupRepository _groupRepository;
        private readonly IItemsRepository _itemsRepository;
        /// <summary>
        /// GetItems and GetCount share this helper, so a list and its count are built from the same
        /// filter criteria.
        /// </summary>
        private readonly EntityQueryFilterHelper<Item,ProductsFilter> _filterHelper;
        public ProductsService(
            ICategoriesRepository categoriesRepository, 
            IGroupRepository groupRepository,
            IItemsRepository itemRepository)
        {
            _groupRepository = groupRepository;
            _categoriesRepository = categoriesRepository;
            _itemsRepository = itemRepository;
            // This line must come after the assignment above it, because it passes the
            // _itemsRepository field; reversing the two lines would hand the helper a null
            // repository.
            _filterHelper = new EntityQueryFilterHelper<Item,ProductsFilter>(_itemsRepository);
        }
        public IEnumerable<CategoryViewModel> GetCategories(bool all, int? franchiseeId)
        {
            // With all set, categories come from GetAllRegardlessVisibility with no Include calls.
            // The mapper reads Franchisee and Groups, so those navigations must be loadable on
            // that path.
            if(all)
            {
                // Every category is loaded and mapped before filtering. For example, with 50
                // categories and franchiseeId 3, all 50 are mapped and then only those whose
                // FranchiseeID is 3 are kept.
                var allCategories = _categoriesRepository.GetAllRegardlessVisibility().ToList().Select(MapCategoryToViewModel).ToList();
                if(franchiseeId.HasValue)
                {
                    allCategories = allCategories.Where(x => x.FranchiseeID == franchiseeId.Value).ToList();
                }
                return allCategories;
            }
            else
            {
                // The two Include calls load Franchisee and Groups in the same query, because
                // MapCategoryToViewModel reads model.Franchisee.LegalName and model.Groups.
                var categories = _categoriesRepository.GetAll().Include(x => x.Franchisee).Include(x => x.Groups).ToList()
                  .Select(MapCategoryToViewModel).ToList();
                if (franchiseeId.HasValue)
                {
                    categories = categories.Where(x => x.FranchiseeID == franchiseeId.Value).ToList();
                }
                return categories;
            }
        }

        /// <summary>
        /// Returns only the groups whose CategoryID equals id; an unknown id gives an empty list.
        /// </summary>
        public IEnumerable<GroupViewModel> GetGroupsByCategory(int id)
        {
            var groups = 
                _groupRepository.GetAll().Where(x=> x.CategoryID == id).ToList().Select(MapGroupToViewModel)
                .ToList();
            return groups;
        }

        public IEnumerable<ItemViewModel> GetItems(ProductsFilter filter)
        {
            // The lambda passes the caller's filter into the mapper for each item. The mapper
            // reads item.Franchisee, but this query has no Include for it.
            var products = _filterHelper.FilterData(filter).ToList().Select((Item item)=> MapToItemViewModel(item,filter))
                .ToList();
            return products;
        }

        private ItemViewModel MapToItemViewModel(Item item, ProductsFilter filter)
        {
            return new ItemViewModel
            {
                Id = item.Id,
                Code = item.Code,
                Name = item.Name,
                CreatedBy = item.Franchisee.LegalName,
                Status = item.Status,
                Price1 = item.Price1,
                Price2 = item.Price2,
                GroupId = item.GroupID
            };
        }

        private GroupViewModel MapGroupToViewModel(Group model)
        {
            return new GroupViewModel
            {
                Id = model.Id,
                CategoryID = model.CategoryID,
                Name = model.Name,
                Position = model.Position
            };
        }

        /// <summary>
        /// Groups is a deferred LINQ Select over model.Groups, so GroupViewModels are created again
        /// each time the property is enumerated, not once here.
        /// </summary>
        public CategoryViewModel MapCategoryToViewModel(Category model)
        {
            return new CategoryViewModel
            {
                Id = model.Id,
                Code = model.Code,
                Deleted = model.Deleted,
                Name = model.Name,
                VisibleToAll = model.VisibleToAll,
                FranchiseeID = model.FranchiseeID,
                FranchiseeName = model.Franchisee.LegalName,
                 Groups = model.Groups.Select(MapGroupToViewModel)
            };
        }
        /// <summary>
        /// Id is left unset. The new item is created not deleted, unlocked, taxable and visible to
        /// all, whatever the view model holds.
        /// </summary>
        private Item MapProductToEntity(ItemViewModel model)
        {
            return new Item
            {
                Code = model.Code,
                Name=model.Name,
                FranchiseeID = model.FranchiseeId,
                Price1 = model.Price1,
                Price2 = model.Price2,
                Deleted = false,
                Locked = false,
                Status = model.Status,
                IsTaxable = true,
                GroupID= model.GroupId,
                VisibleToAll = true,
                Modified = DateTime.Now,
            };
        }
        /// <summary>
        /// Changes only name, code, both prices, status and Modified. Group, franchisee and the
        /// Deleted and Locked flags stay as loaded.
        /// </summary>
        private void UpdateItem(Item item, ItemViewModel itemViewModel)
        {
            item.Name = itemViewModel.Name;
            item.Code = itemViewModel.Code;
            item.Price1 = itemViewModel.Price1;
            item.Price2 = itemViewModel.Price2;
            item.Modified = DateTime.Now;
            item.Status = itemViewModel.Status;
        }
        public int GetCount(ProductsFilter filter)
        {
            return _filterHelper.GetCount(filter);
        }

        public void AddProduct(ItemViewModel model)
        {
            // Rejects null before MapProductToEntity, which would otherwise dereference model.
            if(model == null)
            {
                throw new ArgumentNullException("model is null");
            }
            var item = this.MapProductToEntity(model);
            _itemsRepository.Add(item);
        }

        public void UpdateProduct(ItemViewModel model, long id)
        {
            // An id with no matching item makes the method return without changing anything.
            var item = _itemsRepository.GetById(id);
            if (item == null)
                return;
            UpdateItem(item, model);
        }

        public void Remove(int id)
        {
            var item = _itemsRepository.GetById(id);
            _itemsRepository.Delete(item);
        }
        private Category MapToCategoryEntity(CategoryViewModel viewModel)
        {
            // Like new items, new categories start not deleted and visible to all, and Modified is
            // stamped with local time.
            return new Category
            {
               Code = viewModel.Code,
               Name = viewModel.Name,
               FranchiseeID = viewModel.FranchiseeID,
               Modified = DateTime.Now,
               Deleted = false,
               VisibleToAll = true,
            };
        }

        public void AddCategory(CategoryViewModel model)
        {
            var category = MapToCategoryEntity(model);
            _categoriesRepository.Add(category);
        }

        public void DeleteCategory(int id)
        {
            _categoriesRepository.DeleteBy(x => x.Id == id);
        }

        public void UpdateCategory(CategoryViewModel model)
        {
            // FindBy with FirstOrDefault yields null for an unknown Id, and the update is then
            // skipped.
            var entity = _categoriesRepository.FindBy(x => x.Id == model.Id).FirstOrDefault();
            if(entity != null)
            {
                MapCategoryViewModelToEntity(model, entity);
            }
        }
        /// <summary>
        /// Only Name, Code and Modified change; FranchiseeID, VisibleToAll and Deleted keep their
        /// stored values.
        /// </summary>
        private void MapCategoryViewModelToEntity(CategoryViewModel model, Category entity)
        {
            entity.Name = model.Name;
            entity.Code = model.Code;
            
            entity.Modified = DateTime.Now;
            
        }
        /// <summary>
        /// Position is not copied, so a new group gets the entity's default Position.
        /// </summary>
        private Group MapGroupToEntity(GroupViewModel model)
        {
            return new Group
            {
                CategoryID = model.CategoryID,
                Name = model.Name,
                Modified = DateTime.Now,
            };
        }
        /// <summary>
        /// Only the name is updated, so a group cannot move to another category or change Position
        /// through UpdateGroup.
        /// </summary>
        private void MapGroupViewModelToEntity(GroupViewModel model, Group entity)
        {
            entity.Name = model.Name;
            
            entity.Modified = DateTime.Now;

        }

        public void AddGroup(GroupViewModel model)
        {
            // Rejects null before MapGroupToEntity reads its fields.
            if (model == null)
            {
                throw new ArgumentNullException("model is null");
            }
            var group = MapGroupToEntity(model);
            _groupRepository.Add(group);
        }

        public void DeleteGroup(int id)
        {
            _groupRepository.DeleteBy(x => x.Id == id);
        }

        public void UpdateGroup(GroupViewModel model)
        {
            var entity = _groupRepository.FindBy(x => x.Id == model.Id).FirstOrDefault();
            if (entity != null)
            {
                MapGroupViewModelToEntity(model, entity);
            }
        }
    }
}
