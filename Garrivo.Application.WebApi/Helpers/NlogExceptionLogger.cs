/*
 * Logs each unhandled Web API exception to NLog at error level, prefixed by the request URI;
 * Startup registers it.
 */
using System.Web.Http.ExceptionHandling;
using NLog;

namespace Garrivo.Application.WebApi.Helpers
{
	public class NlogExceptionLogger : ExceptionLogger
	{
		public override void Log(ExceptionLoggerContext context)
		{
			var logger = LogManager.GetCurrentClassLogger();

			logger.Error($"Request: {context.Request.RequestUri}\r\nUnhandled exception: {context.Exception}");
		}
	}
}
