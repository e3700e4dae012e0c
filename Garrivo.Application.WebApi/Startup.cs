/*
 * Builds the OWIN pipeline at host start. It creates an Autofac container from WebApiModule plus
 * every API controller, then adds middleware for static client files, NLog, per-request dependency
 * scopes and Web API. Finally it sets a process-wide en-US culture with a month-first short date.
 * The Web API configuration uses attribute and conventional routes, JSON with camel-cased names, a
 * CSV formatter and the NLog exception logger.
 */
using System.Globalization;
using System.Reflection;
using System.Web.Http;
using Autofac;
using Autofac.Integration.WebApi;
using Garrivo.Application.Common;
using Garrivo.Application.WebApi.Helpers;
using Garrivo.Application.WebApi.Infrastructure;
using Garrivo.Application.WebApi.Infrastructure.Formatters;
using Microsoft.Owin.FileSystems;
using Microsoft.Owin.StaticFiles;
using Newtonsoft.Json.Serialization;
using Owin;
using NLog.Owin.Logging;

namespace Garrivo.Application.WebApi
{
	public class Startup
	{
		public void Configuration(IAppBuilder app)
		{
			var containerBuilder = new ContainerBuilder();
			containerBuilder.RegisterModule<WebApiModule>();
			// PropertiesAutowired fills public settable properties on controllers, which is how
			// BaseController._usersRepository gets its value.
			containerBuilder.RegisterApiControllers(Assembly.GetExecutingAssembly()).PropertiesAutowired();
			var container = containerBuilder.Build();

			this.SetupMiddlewares(app, container);

			// Default thread cultures apply to threads without an explicitly set culture, so short
			// dates print as two-digit month, two-digit day and four-digit year, and the long time
			// pattern is empty.
			var culture = new CultureInfo("en-US");
			culture.DateTimeFormat.ShortDatePattern = "MM/dd/yyyy";
			culture.DateTimeFormat.LongTimePattern = "";

			CultureInfo.DefaultThreadCurrentCulture = culture;
			CultureInfo.DefaultThreadCurrentUICulture = culture;
		}

		/// <summary>
		/// ONLY MIDDLWARE REGISTRATIONS SHOULD BE HERE
		/// </summary>
		/// <param name="app"></param>
		/// <param name="autofacContainer"></param>
		private void SetupMiddlewares(IAppBuilder app, IContainer autofacContainer)
		{
			//projects static files(all html, js and css)
			var fileServerOptions = new FileServerOptions
			{
				RequestPath = Microsoft.Owin.PathString.Empty,
				FileSystem = new PhysicalFileSystem(Constants.ClientFolder)
			};

			// Registered first, so requests for files in the client folder are answered here
			// before NLog or Web API; the empty RequestPath maps that folder to the site root.
			app.UseFileServer(fileServerOptions);

			app.UseNLog();

			//setup dependency injection
			app.UseAutofacMiddleware(autofacContainer);
			//setup serving static files(so that css and js from different folders are successfully loaded)
			app.UseStaticFiles(new StaticFileOptions
			{
				FileSystem = new PhysicalFileSystem(Constants.ClientFolder),
				ContentTypeProvider = new JsonContentTypeProvider()
			});

			//setup web api
			var webApiConfiguration = GetWebApiConfiguration(autofacContainer);
			// Lets Web API share the request scope created by UseAutofacMiddleware, and has to
			// come before UseWebApi with the same configuration.
			app.UseAutofacWebApi(webApiConfiguration);
			app.UseWebApi(webApiConfiguration);
		}

		/// <summary>
		/// GLOBAL WEB API CONFIGURATION
		/// </summary>
		/// <param name="autofacContainer"></param>
		/// <returns></returns>
		private HttpConfiguration GetWebApiConfiguration(IContainer autofacContainer)
		{
			var configuration = new HttpConfiguration();

			var dependencyResolver = new AutofacWebApiDependencyResolver(autofacContainer);

			configuration.DependencyResolver = dependencyResolver;
			// Attribute routes are mapped before the conventional templates, so the Route
			// attributes on controllers take precedence.
			configuration.MapHttpAttributeRoutes();


			// DefaultApi is tried before NamedApi, so api/Users/5 resolves to controller Users
			// with id 5.
			configuration.Routes.MapHttpRoute("DefaultApi", @"api/{controller}/{id}",
				new {id = RouteParameter.Optional});
			configuration.Routes.MapHttpRoute("NamedApi", "api/{controller}/{action}/{id}",
				new {id = RouteParameter.Optional});

			// Clearing leaves only the formatters added below, JSON then CSV. With JSON first, it
			// is chosen when a request names no supported media type.
			configuration.Formatters.Clear();

			configuration.Services.Add(typeof(System.Web.Http.ExceptionHandling.IExceptionLogger), new NlogExceptionLogger());
			

			configuration.Formatters.Remove(configuration.Formatters.XmlFormatter);
			var jsonFormatter = new System.Net.Http.Formatting.JsonMediaTypeFormatter();
			configuration.Formatters.Add(jsonFormatter);
			configuration.Formatters.Add(new CsvFormatter());

			//so that properties on client side start from lowercase char
			configuration.Formatters.JsonFormatter.SerializerSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();

			return configuration;
		}
	}
}
