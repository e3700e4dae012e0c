/*
 * Contract for vehicle management: filtered listing with a matching count, adding, updating and
 * removing vehicles, unassigning a vehicle from its franchisee, and the view model mapping
 * inherited from IVehicleMapper.
 */
using Garrivo.Application.BLL.Interfaces.Mappers;
using Garrivo.Application.Common.Filters;
using Garrivo.Application.Common.viewModels;
using System.Collections.Generic;

namespace Garrivo.Application.BLL.Interfaces
{
    public interface IVehicleService : IVehicleMapper
    {
        IEnumerable<VehicleViewModel> GetAllVehicles(VehicleFilter filter);

        int GetVehiclesCount(VehicleFilter filter);
        void AddVehicle(VehicleViewModel vehicle);

        void UpdateVehicle(int id, VehicleViewModel model);

        void UnassignVehicleFromFranchisee(int id);

        void RemoveVehicle(int id);
    }
}
