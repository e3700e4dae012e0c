/*
 * Extends the default extension-to-content-type table so that .json static files are served as
 * application/json.
 */
using Microsoft.Owin.StaticFiles.ContentTypes;

namespace Garrivo.Application.WebApi.Infrastructure
{
	public class JsonContentTypeProvider : FileExtensionContentTypeProvider
	{
		public JsonContentTypeProvider()
		{
			this.Mappings.Add(".json", "application/json");
		}
	}
}
