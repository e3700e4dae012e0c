/*
 * Serves admin messages through one GET endpoint. It returns a wrapper holding the messages the
 * service finds for the filter, plus a count from a separate service call. BaseController's
 * Initialize runs before the action.
 */
using System.Web.Http;
using Garrivo.Application.BLL.Interfaces;
using Garrivo.Application.Common.Filters;
using Garrivo.Application.Common.viewModels;

namespace Garrivo.Application.WebApi.Contollers
{
	public class AdminMessageController : BaseController
	{
		private readonly IAdminMessageService _adminMessageService;

		public AdminMessageController(IAdminMessageService adminMessageService)
		{
			this._adminMessageService = adminMessageService;
		}

		[HttpGet]
		[Route("api/messages/get")]
		public object GetAll([FromUri] SearchFilter filter)
		{
			return new FilterViewModel<AdminMessageViewModel>
			{
				Items = _adminMessageService.GetAllMessage(filter),
				Count = _adminMessageService.GetMessagesCount(filter)
			};
		}
	}
}
