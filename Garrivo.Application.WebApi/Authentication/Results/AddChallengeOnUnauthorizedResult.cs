using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;

namespace Garrivo.Application.WebApi.Authentication.Results
{
	/// <summary>
	/// Action result that adds authentication challenges to an inner result's HTTP response if it has an HTTP 401 response
	/// status code.
	/// </summary>
	public class AddChallengeOnUnauthorizedResult : IHttpActionResult
	{
		public AddChallengeOnUnauthorizedResult(AuthenticationHeaderValue challenge, IHttpActionResult innerResult)
		{
			Challenge = challenge;
			InnerResult = innerResult;
		}

		/// <summary>
		/// An authentication challenge to add to the the unauthorized response.
		/// </summary>
		public AuthenticationHeaderValue Challenge { get; private set; }

		/// <summary>
		/// Gets the wrapped action result.
		/// </summary>
		public IHttpActionResult InnerResult { get; private set; }

		/// <inheritdoc />
		public async Task<HttpResponseMessage> ExecuteAsync(CancellationToken cancellationToken)
		{
			HttpResponseMessage response = await InnerResult.ExecuteAsync(cancellationToken);

			// Any other status, including success, passes through unchanged, because a challenge
			// only applies to a 401 response.
			if (response.StatusCode == HttpStatusCode.Unauthorized)
			{
				// Only add one challenge per authentication scheme.
				if (!response.Headers.WwwAuthenticate.Any((h) => h.Scheme == Challenge.Scheme))
				{
					// Scheme names are compared with ordinal, case-sensitive string equality, so
					// "basic" and "Basic" count as different schemes here.
					response.Headers.WwwAuthenticate.Add(Challenge);
				}
			}

			return response;
		}
	}
}
