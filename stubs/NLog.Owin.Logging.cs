// Stand-in for the NLog.Owin.Logging package, which is not served here: what fails in the OWIN
// pipeline after it is logged through NLog.
using System;
using Owin;

namespace NLog.Owin.Logging
{
    public static class AppBuilderExtensions
    {
        public static IAppBuilder UseNLog(this IAppBuilder app)
        {
            var logger = LogManager.GetLogger("Owin");
            return app.Use(async (context, next) =>
            {
                try
                {
                    await next();
                }
                catch (Exception e)
                {
                    logger.Error(e, "Request {0} {1} failed", context.Request.Method, context.Request.Uri);
                    throw;
                }
            });
        }
    }
}
