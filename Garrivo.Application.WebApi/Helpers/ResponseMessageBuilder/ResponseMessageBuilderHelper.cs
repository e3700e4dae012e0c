/*
 * Extension method that turns a response into a file download. It sets the given stream as the
 * content, with an attachment disposition and a generic binary media type; UsersController uses it
 * for the CSV export.
 */
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;

namespace Garrivo.Application.WebApi.Helpers.ResponseMessageBuilder
{
	public static class ResponseMessageBuilderHelper
	{
		public static HttpResponseMessage AddCsvAttachment(this HttpResponseMessage httpResponseMessage, System.IO.Stream streamedData)
		{
			// The stream is not read here; StreamContent reads it when the response is sent, so it
			// must stay open until then.
			var content = new StreamContent(streamedData);
			httpResponseMessage.Content = content;
			httpResponseMessage.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
			httpResponseMessage.Content.Headers.ContentDisposition.FileName = "test";
			httpResponseMessage.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");

			return httpResponseMessage;
		}
	}
}
