/*
 * Manages vehicles. It offers a filtered listing with a separately computed count, plus add,
 * update, delete and unassignment from a franchisee. Each write is followed by SaveChanges on the
 * injected context, and requests pass BaseController's cookie check first.
 */
using System.Web.Http;
using Garrivo.Application.BLL.Interfaces;
using Garrivo.Application.Common.Filters;
using Garrivo.Application.Common.viewModels;
using Garrivo.Application.DAL.Entities.Interfaces.IContext;

namespace Garrivo.Application.WebApi.Contollers
{
	public class VehiclesController : BaseController
	{
		private readonly IVehicleService _vehicleService;
		private readonly IGarrivoContext _garriVoContext;

		public VehiclesController(IVehicleService vehicleService, IGarrivoContext garriVoContext)
		{
			_garriVoContext = garriVoContext;
			_vehicleService = vehicleService;
		}

		[HttpGet]
		[Route("api/Vehicles/GetVehicles")]
		public FilterViewModel<VehicleViewModel> GetVehicles([FromUri] VehicleFilter filter)
		{
			return new FilterViewModel<VehicleViewModel>
			{
				Items = this._vehicleService.GetAllVehicles(filter),
				Count = this._vehicleService.GetVehiclesCount(filter)
			};
		}

		[HttpPut]
		[Route("api/Vehicles/UpdateVehicle/{id}")]
		public void UpdateVehicle([FromUri] int id, [FromBody] VehicleViewModel model)
		{
			// The id comes from the route and the changes from the body, e.g. PUT
			// api/Vehicles/UpdateVehicle/3.
			this._vehicleService.UpdateVehicle(id, model);
			_garriVoContext.SaveChanges();
		}

		[HttpPost]
		[Route("api/Vehicles/AddVehicle")]
		public void AddVehicle([FromBody] VehicleViewModel model)
		{
			this._vehicleService.AddVehicle(model);
			_garriVoContext.SaveChanges();
		}

		[HttpDelete]
		[Route("api/Vehicles/DeleteVehicle")]
		public void DeleteVehicle([FromBody] int id)
		{
			this._vehicleService.RemoveVehicle(id);
			_garriVoContext.SaveChanges();
		}

		[HttpDelete]
		[Route("api/Users/UnassignVehicle")]
		public void UnassignVehicleFromFranchisee([FromBody] int id)
		{
			this._vehicleService.UnassignVehicleFromFranchisee(id);
			_garriVoContext.SaveChanges();
		}
	}
}
