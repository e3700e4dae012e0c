/*
 * Repository contract for Vehicle entities: generic data access plus filtering through a
 * VehicleFilter.
 */
using Garrivo.Application.Common.Filters;
using Garrivo.Application.DAL.Entities.Entities;

namespace Garrivo.Application.DAL.Entities.Interfaces.IRepository {
    public interface IVehicleRepository : IGenericRepository<Vehicle>, IFilterable<Vehicle, VehicleFilter> {
    }
}
