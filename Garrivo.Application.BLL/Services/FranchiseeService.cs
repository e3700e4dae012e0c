/*
 * Reads and writes franchisees through the franchisee repository and turns them into view models.
 * Listing goes through a filter helper over the repository and eagerly loads users, vehicles and
 * price categories. It then maps each entity in memory, delegating nested items to the injected
 * user, vehicle and category mappers. Updates and inserts share MapToEntity, which copies the
 * scalar fields from a view model onto an entity. Deletion is by id through the repository.
 */
using Garrivo.Application.BLL.Helpers;
using Garrivo.Application.BLL.Interfaces;
using Garrivo.Application.BLL.Interfaces.Mappers;
using Garrivo.Application.Common.Enums;
using Garrivo.Application.Common.Extensions;
using Garrivo.Application.Common.Filters;
using Garrivo.Application.Common.viewModels;
using Garrivo.Application.DAL.Entities.Entities;
using Garrivo.Application.DAL.Entities.Interfaces.IRepository;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Garrivo.Application.BLL.Services
{
    public class FranchiseeService : IFranchiseeService
    {
        private readonly IFranchiseeRepository _franchiseeRepository;
        private readonly IUserMapper _userMapper;
        private readonly IVehicleMapper _vehicleMapper;
        private readonly ICategoriesMapper _categoriesMapper;
        private readonly EntityQueryFilterHelper<Franchisee, SearchFilter> _entityQueryFilterHelper;

        public FranchiseeService(IFranchiseeRepository franchiseeRepository, IUserMapper userMapper,
            IVehicleMapper vehicleMapper,ICategoriesMapper categoriesMapper)
        {
            _franchiseeRepository = franchiseeRepository;
            _userMapper = userMapper;
            _vehicleMapper = vehicleMapper;
            _categoriesMapper = categoriesMapper;
            // Filtering and counting both go through this helper, so GetAllFranchises and
            // GetFranchiseesCount apply the search filter the same way.
            _entityQueryFilterHelper = new EntityQueryFilterHelper<Franchisee, SearchFilter>(_franchiseeRepository);

        }
        public IEnumerable<FranchiseViewModel> GetAllFranchises(SearchFilter filter)
        {
            // The string path loads each franchisee's Categories and, within them, their Groups.
            // ToList runs the query so that the mapping below happens in memory over collections
            // that are already loaded.
            var franchises = _entityQueryFilterHelper.FilterData(filter)
                .Include(x=>x.Users)
                .Include(x=>x.Vehicles)
                .Include("Categories.Groups")
                .ToList().Select(MapFranchiseeToViewModel).ToList();

            return franchises;
        }

        /// <summary>
        /// Users and Vehicles are left as deferred sequences over the loaded collections, so they
        /// run each time the view model's properties are enumerated. Categories, by contrast, are
        /// materialized once here. Users flagged Hidden are left out.
        /// </summary>
        private FranchiseViewModel MapFranchiseeToViewModel(Franchisee franchisee)
        {

            var franchiseeUsers = franchisee.Users
                .Where(x => !x.Hidden)
                .Select(_userMapper.MapToViewModel);

            var franchiseVehicles = franchisee.Vehicles
                .Select(_vehicleMapper.MapToViewModel);

            var franchisePriceCategories = franchisee.Categories
                .Select(_categoriesMapper.MapCategoryToViewModel)
                .ToList();

            var franchise = new FranchiseViewModel
            {
                ABN = franchisee.ABN,
                Address = franchisee.Address,
                CodeNumber = franchisee.CodeNumber,
                Country = franchisee.Country,
                CurrencyType = franchisee.CurrencyType,
                Deleted = franchisee.Deleted,
                Id = franchisee.Id,
                IsUsePriceCategory1 = franchisee.IsUsePriceCategory1,
                IsUseTaxation1 = franchisee.IsUseTaxation1,
                IsUseTaxation2 = franchisee.IsUseTaxation2,
                OwnerEmailAddress = franchisee.OwnerEmailAddress,
                OwnerFirstName = franchisee.OwnerFirstName,
                OwnerSurname = franchisee.OwnerSurname,
                PostCode = franchisee.PostCode,
                TFN = franchisee.TFN,
                Taxation1 = franchisee.Taxation1,
                Taxation2 = franchisee.Taxation2,
                TaxationName1 = franchisee.TaxationName1,
                TaxationName2 = franchisee.TaxationName2,
                PhoneNumber = franchisee.PhoneNumber,
                Modified = franchisee.Modified,
                LegalName = franchisee.LegalName,
                Status = franchisee.Status,
                State = franchisee.State,
                Suburb = franchisee.Suburb,
                Users = franchiseeUsers,
                Vehicles = franchiseVehicles,
                Categories = franchisePriceCategories
            };
            return franchise;
        }

        public IEnumerable<object> GetFranchiseeStatuses()
        {
            // Delegates to a shared extension that lists the values of the FranchiseeStatus enum;
            // the shape of each item comes from that extension.
            return CommonExtensions.GetEnumStates(typeof(FranchiseeStatus));
        }

        public IEnumerable<object> GetBaseFranchiseesInfo()
        {
            // The projection to anonymous objects with lowercase title and id happens inside the
            // query, so only those two columns are read. ToList runs the query before returning.
            return _franchiseeRepository.GetAll()
              .Select(x => new
              {
                  title = x.LegalName,
                  id = x.Id,
              })
              .ToList();
        }

        public FranchiseViewModel GetFranchise(int id)
        {
            // FindBy yields a query, so the Includes below still add to it before FirstOrDefault
            // runs it. Unlike GetAllFranchises, Categories is loaded here without the Groups path.
            var franchiseeQuery = _franchiseeRepository.FindBy(x => x.Id == id);
            var franchisee = franchiseeQuery.Include(x => x.Users).Include(x=>x.Vehicles)
                .Include(x=>x.Categories).FirstOrDefault();

            return MapFranchiseeToViewModel(franchisee);
        }


        /// <summary>
        /// Counts with the same filter as GetAllFranchises, so a caller can pair the count with a
        /// page of listed results.
        /// </summary>
        public int GetFranchiseesCount(SearchFilter filter)
        {
            return _entityQueryFilterHelper.GetCount(filter);
        }

        public void UpdateFranchisee(int id, FranchiseViewModel model)
        {
            // The entity is loaded first and changed in place, so fields MapToEntity does not
            // touch, such as Id and the related collections, keep their stored values.
            var franchise = _franchiseeRepository.GetById(id);

            MapToEntity(franchise, model);
            _franchiseeRepository.Update(franchise);
        }

        /// <summary>
        /// Copies the scalar fields from model onto franchisee and returns the same instance. Id,
        /// Users, Vehicles and Categories are not copied, and Modified is set from the local clock
        /// (DateTime.Now) rather than from model.Modified.
        /// </summary>
        private Franchisee MapToEntity(Franchisee franchisee, FranchiseViewModel model)
        {
            franchisee.ABN = model.ABN;
            franchisee.Address = model.Address;
            franchisee.CodeNumber = model.CodeNumber;
            franchisee.Country = model.Country;
            franchisee.CurrencyType = model.CurrencyType;
            franchisee.Deleted = model.Deleted;
            franchisee.IsUsePriceCategory1 = model.IsUsePriceCategory1;
            franchisee.IsUseTaxation1 = model.IsUseTaxation1;
            franchisee.IsUseTaxation2 = model.IsUseTaxation2;
            franchisee.OwnerEmailAddress = model.OwnerEmailAddress;
            franchisee.OwnerFirstName = model.OwnerFirstName;
            franchisee.OwnerSurname = model.OwnerSurname;
            franchisee.PostCode = model.PostCode;
            franchisee.TFN = model.TFN;
            franchisee.Taxation1 = model.Taxation1;
            franchisee.Taxation2 = model.Taxation2;
            franchisee.TaxationName1 = model.TaxationName1;
            franchisee.TaxationName2 = model.TaxationName2;
            franchisee.PhoneNumber = model.PhoneNumber;
            franchisee.Modified = DateTime.Now;
            franchisee.LegalName = model.LegalName;
            franchisee.Status = model.Status;
            franchisee.State = model.State;
            franchisee.Suburb = model.Suburb;



            return franchisee;
        }

        public void AddFranchisee(FranchiseViewModel model)
        {
            // Fields that MapToEntity skips, such as Id, stay as the new Franchisee object sets
            // them.
            var franchise = new Franchisee();
            // MapToEntity returns the same instance it was given, so newFranchisee is the new franchise.
            var newFranchisee = MapToEntity(franchise, model);
            _franchiseeRepository.Add(newFranchisee);
        }

        public void DeleteFranchisee(int id)
        {
            // Removal uses a predicate on Id rather than loading the entity first, as
            // UpdateFranchisee does.
            _franchiseeRepository.DeleteBy(x => x.Id == id);
        }
    }
}
