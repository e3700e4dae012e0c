// Stand-in for the Owin package, which is not served here: the application builder that
// Startup.Configuration fills. Each middleware gets the request's context and the rest of the
// pipeline.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Owin;

namespace Owin
{
    public interface IAppBuilder
    {
        IAppBuilder Use(Func<IOwinContext, Func<Task>, Task> middleware);
    }

    public class AppBuilder : IAppBuilder
    {
        private readonly List<Func<IOwinContext, Func<Task>, Task>> _middlewares = new List<Func<IOwinContext, Func<Task>, Task>>();

        public IAppBuilder Use(Func<IOwinContext, Func<Task>, Task> middleware)
        {
            _middlewares.Add(middleware);
            return this;
        }

        /// <summary>
        /// Chains the middlewares in the order they were added; what none of them answers is a 404.
        /// </summary>
        public Func<IOwinContext, Task> Build()
        {
            Func<IOwinContext, Task> app = context =>
            {
                context.Response.StatusCode = 404;
                return Task.FromResult(0);
            };
            for (var i = _middlewares.Count - 1; i >= 0; i--)
            {
                var middleware = _middlewares[i];
                var next = app;
                app = context => middleware(context, () => next(context));
            }
            return app;
        }
    }
}
