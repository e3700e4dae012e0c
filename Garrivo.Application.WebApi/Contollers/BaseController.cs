/*
 * Gives every controller derived from it a cookie check at initialization: the name and password
 * cookies must match a stored user's email address and hashed password, or the request ends with
 * 401 before any action runs. It also wraps cookie reads and writes through the OWIN context.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Garrivo.Application.Common.Extensions;
using Garrivo.Application.DAL.Entities.Interfaces.IRepository;
using Microsoft.Owin;
using Owin;

namespace Garrivo.Application.WebApi.Contollers
{
	public class BaseController : ApiController
	{
		public IUsersRepository _usersRepository { get; set; }

		/// <summary>
		/// Throwing HttpResponseException here turns into a 401 response. _usersRepository must
		/// already be set, which the PropertiesAutowired registration in Startup provides.
		/// </summary>
		protected override void Initialize(System.Web.Http.Controllers.HttpControllerContext controllerContext)
		{
			base.Initialize(controllerContext);

			var cookies = GetCookie();

			if (cookies == null)
			{
				throw new HttpResponseException(HttpStatusCode.Unauthorized);
			}

			var username = cookies["name"];
			var password = cookies["password"];
			
			var data = _usersRepository.GetAll().ToList();

			// The password cookie is hashed with ToHash before the comparison, and all users are
			// loaded and matched in memory.
			var userExists = data.Any(x => x.EmailAddress == username && x.Password == password.ToHash());

			if (!userExists)
			{
				throw new HttpResponseException(HttpStatusCode.Unauthorized);
			}
		}

		protected void SetCookie(string name, string value, CookieOptions options = null)
		{
			var response = Request.GetOwinContext().Response;

			if (string.IsNullOrEmpty(value))
			{
				// A null or empty value re-sends the cookie empty with an expiry of
				// default(DateTime), which lies in the past.
				response.Cookies.Append(name, string.Empty, new CookieOptions { Expires = default(System.DateTime) });
				return;
			}

			if (options != null)
			{
				response.Cookies.Append(name, value, options);
			} else
			{
				response.Cookies.Append(name, value);
			}
		}

		protected RequestCookieCollection GetCookie()
		{
			var request = Request.GetOwinContext().Request;

			return request.Cookies;
		}
	}
}
