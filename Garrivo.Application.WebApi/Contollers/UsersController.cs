/*
 * Manages users under api/Users. It offers a filtered listing with count, the user types, add,
 * update, delete, removal of a user's franchisee assignment, and a CSV download of the filtered
 * list. Writes call the users service and then SaveChanges on the injected context, and every
 * action first passes BaseController's cookie check.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using Garrivo.Application.BLL.Helpers.Export;
using Garrivo.Application.BLL.Interfaces;
using Garrivo.Application.Common.Extensions;
using Garrivo.Application.Common.Filters;
using Garrivo.Application.Common.viewModels;
using Garrivo.Application.DAL.Entities.Interfaces.IContext;
using Garrivo.Application.WebApi.Helpers.ResponseMessageBuilder;
using Microsoft.Owin;
using Newtonsoft.Json;


namespace Garrivo.Application.WebApi.Contollers
{
	public class UsersController : BaseController
	{
		private readonly IUsersService _usersService;

		private readonly IGarrivoContext _garriVoContext;

		public UsersController(IUsersService usersService, IGarrivoContext garriVoContext)
		{
			this._usersService = usersService;
			_garriVoContext = garriVoContext;
		}

		[HttpGet]
		[Route("api/Users/GetUsers")]
		public FilterViewModel<UserViewModel> GetUsers([FromUri] UsersFilter filter)
		{
			// Count comes from its own service call with the same filter, not from the number of
			// Items.
			return new FilterViewModel<UserViewModel>
			{
				Items = this._usersService.GetAllUsers(filter),
				Count = this._usersService.GetUsersCount(filter)
			};
		}

		[HttpGet]
		[Route("api/Users/GetUserTypes")]
		public IEnumerable<object> GetUserTypes()
		{
			return this._usersService.GetUserTypes();
		}

		[HttpPut]
		[Route("api/Users/UpdateUser/{id}")]
		public void UpdateUser([FromUri] int id, [FromBody] UserViewModel model)
		{
			// The id comes from the route and the changes from the body, e.g. PUT
			// api/Users/UpdateUser/4.
			this._usersService.UpdateUser(id, model);
			_garriVoContext.SaveChanges();
		}

		[HttpPost]
		[Route("api/Users/AddUser")]
		public void AddUser([FromBody] UserViewModel model)
		{
			this._usersService.AddUser(model);
			_garriVoContext.SaveChanges();
		}
		
		[HttpDelete]
		[Route("api/Users/DeleteUser")]
		public void DeleteUser([FromBody] int id)
		{
			this._usersService.RemoveUser(id);
			_garriVoContext.SaveChanges();
		}

		[HttpDelete]
		[Route("api/Users/UnassignUser")]
		public void UnassignUserFromFranchisee([FromBody] int id)
		{
			// Unassigning is a separate service operation from RemoveUser, though both take the id
			// from the request body.
			this._usersService.UnassignUser(id);
			_garriVoContext.SaveChanges();
		}

		[HttpGet]
		[Route("api/Users/GetCsv")]
		public HttpResponseMessage GetCsv([FromUri] UsersFilter filter)
		{
			// The export reuses GetAllUsers with the same UsersFilter, so the file holds the users
			// the listing would return for that filter.
			var result = this._usersService.GetAllUsers(filter);
			var csvData = CsvExportHelper.GetCsvBytes(result);

			// CsvExportHelper's stream is wrapped as a downloadable attachment here, so this route
			// does not go through CsvFormatter's content negotiation.
			return new HttpResponseMessage().AddCsvAttachment(csvData);
		}
	}
}
