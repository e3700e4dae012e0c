/*
 * Handles vehicles: listing, counting, creating, updating, deleting and detaching a vehicle from
 * its franchisee. Lists and counts share one EntityQueryFilterHelper over the vehicle repository,
 * so both apply the same VehicleFilter. The list includes Franchisee before loading, so each view
 * model can carry the franchisee's legal name. Writes copy view model fields onto entities and
 * stamp Modified with the local time.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Garrivo.Application.BLL.Helpers;
using Garrivo.Application.BLL.Interfaces;
using Garrivo.Application.BLL.Interfaces.Mappers;
using Garrivo.Application.Common.Filters;
using Garrivo.Application.Common.viewModels;
using Garrivo.Application.DAL.Entities.Entities;
using Garrivo.Application.DAL.Entities.Interfaces;
using Garrivo.Application.DAL.Entities.Interfaces.IRepository;

namespace Garrivo.Application.BLL.Services
{
    public class VehicleService : IVehicleService,IVehicleMapper
    {
        private readonly IVehicleRepository _vehicleRepository;
        private readonly EntityQueryFilterHelper<Vehicle,VehicleFilter> _entityQueryFilterHelper;
        public VehicleService(IVehicleRepository vehicleRepository)
        {
            _entityQueryFilterHelper = new EntityQueryFilterHelper<Vehicle,VehicleFilter>(vehicleRepository);
            _vehicleRepository = vehicleRepository;
        }
        public IEnumerable<VehicleViewModel> GetAllVehicles(VehicleFilter filter)
        {
           // Include is added to the filtered query before ToList, and MapToViewModel then runs in
           // memory on the loaded vehicles.
           var vehicles = _entityQueryFilterHelper.FilterData(filter).Include(x => x.Franchisee);
            return vehicles.ToList().Select(MapToViewModel).ToList();
        }

        /// <summary>
        /// Public because the class implements IVehicleMapper. The null-conditional yields a null
        /// FranchiseeName for vehicles without a franchisee.
        /// </summary>
        public VehicleViewModel MapToViewModel(Vehicle vehicle)
        {
            return new VehicleViewModel
            {
                Assigned = vehicle.Assigned,
                Deleted = vehicle.Deleted,
                FranchiseeID = vehicle.FranchiseeID,
                FranchiseeName = vehicle.Franchisee?.LegalName,
                Id = vehicle.Id,
                LicensePlate = vehicle.LicensePlate,
                Modified = vehicle.Modified,
                Status = vehicle.Status,
                VehicleCode = vehicle.VehicleCode,
            };
        }
        /// <summary>
        /// Id is not copied, and Modified is set to now, whatever the view model's Modified holds.
        /// </summary>
        private Vehicle MapToEntity(VehicleViewModel vehicle)
        {
            return new Vehicle
            {
                Assigned = vehicle.Assigned,
                Deleted = vehicle.Deleted,
                FranchiseeID = vehicle.FranchiseeID,
                LicensePlate = vehicle.LicensePlate,
                Modified = DateTime.Now,
                Status = vehicle.Status,
                VehicleCode = vehicle.VehicleCode,
            };
        }

        public int GetVehiclesCount(VehicleFilter filter)
        {
            return _entityQueryFilterHelper.GetCount(filter);
        }

        public void AddVehicle(VehicleViewModel vehicle)
        {
            var entity = MapToEntity(vehicle);
            _vehicleRepository.Add(entity);
        }

        public void RemoveVehicle(int id)
        {
            _vehicleRepository.DeleteBy(x=> x.Id == id);
        }

        /// <summary>
        /// Loads the vehicle, overwrites its fields through the private overload, then passes it to
        /// the repository's Update.
        /// </summary>
        public void UpdateVehicle(int id ,VehicleViewModel model)
        {
            var entity = _vehicleRepository.GetById(id);
            UpdateVehicle(entity, model);
            _vehicleRepository.Update(entity);
        }
        /// <summary>
        /// Every editable field is overwritten, including Deleted and FranchiseeID. A model sent
        /// with FranchiseeID null therefore clears the assignment, just as
        /// UnassignVehicleFromFranchisee does.
        /// </summary>
        private void UpdateVehicle(Vehicle entity, VehicleViewModel model)
        {
            entity.VehicleCode = model.VehicleCode;
            entity.Assigned = model.Assigned;
            entity.Deleted = model.Deleted;
            entity.LicensePlate = model.LicensePlate;
            entity.Status = model.Status;
            entity.FranchiseeID = model.FranchiseeID;
            entity.Modified = DateTime.Now;
        }
        /// <summary>
        /// Clears only FranchiseeID on the vehicle loaded by id; Assigned and Status keep their
        /// values.
        /// </summary>
        public void UnassignVehicleFromFranchisee(int id)
        {
            var entity = _vehicleRepository.GetById(id);
            entity.FranchiseeID = null;
        }
    }
}
