/*
 * Exposes franchisee reads and writes under api/Franchisees. Read actions return service results
 * directly, while each write action calls the service and then SaveChanges on the injected
 * context. All actions inherit the cookie check from BaseController.
 */
using System.Collections.Generic;
using System.Web.Http;
using Garrivo.Application.BLL.Interfaces;
using Garrivo.Application.Common.Filters;
using Garrivo.Application.Common.viewModels;
using Garrivo.Application.DAL.Entities.Interfaces.IContext;

namespace Garrivo.Application.WebApi.Contollers
{
	public class FranchiseeController : BaseController
	{
		private readonly IFranchiseeService _franchiseeService;
		private readonly IGarrivoContext _garriVoContext;

		public FranchiseeController(IFranchiseeService franchiseeService, IGarrivoContext garriVoContext)
		{
			_garriVoContext = garriVoContext;
			_franchiseeService = franchiseeService;
		}

		[HttpGet]
		[Route("api/Franchisees/GetBaseInfo")]
		public IEnumerable<object> GetBaseFranchiseesInfo()
		{
			return this._franchiseeService.GetBaseFranchiseesInfo();
		}

		[HttpGet]
		[Route("api/Franchisees/GetAllFranchisees")]
		public FilterViewModel<FranchiseViewModel> GetAllFranchisees([FromUri] SearchFilter filter)
		{
			// Items and Count come from two separate service calls with the same filter, so Count
			// is computed on its own rather than taken from Items.
			return new FilterViewModel<FranchiseViewModel>
			{
				Items = this._franchiseeService.GetAllFranchises(filter),
				Count = this._franchiseeService.GetFranchiseesCount(filter)
			};
		}

		[HttpGet]
		[Route("api/Franchisees/GetFranchisee")]
		public FranchiseViewModel GetFranchisee([FromUri] int id)
		{
			return this._franchiseeService.GetFranchise(id);
		}

		[HttpGet]
		[Route("api/Franchisees/GetFranchiseeStatuses")]
		public IEnumerable<object> GetFranchiseeStatuses()
		{
			return _franchiseeService.GetFranchiseeStatuses();
		}

		[HttpPut]
		[Route("api/Franchisees/UpdateFranchisee/{id}")]
		public void UpdateFranchisee([FromUri] int id, [FromBody] FranchiseViewModel model)
		{
			// The id comes from the route segment and the new values from the JSON body, e.g. PUT
			// api/Franchisees/UpdateFranchisee/12 updates franchisee 12 with the body's fields.
			this._franchiseeService.UpdateFranchisee(id, model);

			_garriVoContext.SaveChanges();
		}

		[HttpPost]
		[Route("api/Franchisees/AddFranchisee")]
		public void AddFranchisee([FromBody] FranchiseViewModel model)
		{
			this._franchiseeService.AddFranchisee(model);

			_garriVoContext.SaveChanges();
		}

		[HttpDelete]
		[Route("api/Franchisees/DeleteFranchisee")]
		public void DeleteFranchisee([FromBody] int id)
		{
			// The id is read from the request body, not the URL: a DELETE to
			// api/Franchisees/DeleteFranchisee whose body is 7 removes franchisee 7.
			this._franchiseeService.DeleteFranchisee(id);

			_garriVoContext.SaveChanges();
		}
	}
}
