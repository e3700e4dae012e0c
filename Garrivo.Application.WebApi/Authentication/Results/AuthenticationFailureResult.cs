using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;

namespace Garrivo.Application.WebApi.Authentication.Results
{
	/// <summary>
	/// Action result that returns an HTTP 401 response with a <see cref="HttpRequestMessage"/>
	/// and a reason phrase.
	/// </summary>
	public class AuthenticationFailureResult : IHttpActionResult
	{
		public AuthenticationFailureResult(string reasonPhrase, HttpRequestMessage request)
		{
			ReasonPhrase = reasonPhrase;
			Request = request;
		}

		/// <summary>
		/// The reason phrase to include in the result's response.
		/// </summary>
		public string ReasonPhrase { get; private set; }

		/// <summary>
		/// The request message to include in the result's response.
		/// </summary>
		public HttpRequestMessage Request { get; private set; }

		/// <inheritdoc />
		public Task<HttpResponseMessage> ExecuteAsync(CancellationToken cancellationToken)
		{
			// The response is built synchronously and wrapped in a completed task, so the
			// cancellation token is never observed.
			return Task.FromResult(Execute());
		}

		private HttpResponseMessage Execute()
		{
			var response = new HttpResponseMessage(HttpStatusCode.Unauthorized);
			// Setting RequestMessage ties the response to the request that failed authentication.
			response.RequestMessage = Request;
			response.ReasonPhrase = ReasonPhrase;
			return response;
		}
	}
}
