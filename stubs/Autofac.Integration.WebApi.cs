// Stand-in for the Autofac.WebApi2, Autofac.Owin and Autofac.WebApi2.Owin packages, which are not
// served or do not restore here: controllers registered per request, one request lifetime scope
// per OWIN request, and Web API resolving through that scope.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Dependencies;
using System.Web.Http.Hosting;
using Autofac;
using Autofac.Builder;
using Autofac.Core.Lifetime;
using Autofac.Features.Scanning;
using Autofac.Integration.WebApi;

namespace Autofac.Integration.WebApi
{
    public static class RegistrationExtensions
    {
        public static IRegistrationBuilder<object, ScanningActivatorData, DynamicRegistrationStyle> RegisterApiControllers(
            this ContainerBuilder builder, params Assembly[] controllerAssemblies)
        {
            return builder.RegisterAssemblyTypes(controllerAssemblies)
                .Where(type => typeof(IHttpController).IsAssignableFrom(type) && type.Name.EndsWith("Controller", StringComparison.Ordinal))
                .InstancePerRequest();
        }
    }

    public class AutofacWebApiDependencyScope : IDependencyScope
    {
        public AutofacWebApiDependencyScope(ILifetimeScope lifetimeScope)
        {
            LifetimeScope = lifetimeScope;
        }

        public ILifetimeScope LifetimeScope { get; private set; }

        public object GetService(Type serviceType)
        {
            return LifetimeScope.ResolveOptional(serviceType);
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            var enumerableType = typeof(IEnumerable<>).MakeGenericType(serviceType);
            return ((IEnumerable<object>)LifetimeScope.Resolve(enumerableType)).ToList();
        }

        public void Dispose()
        {
            LifetimeScope.Dispose();
        }
    }

    /// <summary>
    /// Services come from the container; each scope it begins is a request lifetime scope.
    /// </summary>
    public class AutofacWebApiDependencyResolver : AutofacWebApiDependencyScope, IDependencyResolver
    {
        public AutofacWebApiDependencyResolver(ILifetimeScope container)
            : base(container)
        {
        }

        public IDependencyScope BeginScope()
        {
            return new AutofacWebApiDependencyScope(LifetimeScope.BeginLifetimeScope(MatchingScopeLifetimeTags.RequestLifetimeScopeTag));
        }
    }

    /// <summary>
    /// Hands the OWIN request's lifetime scope to Web API as the request's dependency scope.
    /// </summary>
    internal class OwinDependencyScopeHandler : DelegatingHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var context = request.GetOwinContext();
            object scope;
            if (context != null && context.Environment.TryGetValue(Owin.AutofacAppBuilderExtensions.LifetimeScopeKey, out scope))
            {
                request.Properties[HttpPropertyKeys.DependencyScope] = new AutofacWebApiDependencyScope((ILifetimeScope)scope);
            }
            return base.SendAsync(request, cancellationToken);
        }
    }
}

namespace Owin
{
    public static class AutofacAppBuilderExtensions
    {
        internal const string LifetimeScopeKey = "autofac:OwinLifetimeScope";

        /// <summary>
        /// Opens a request lifetime scope for each request and disposes it after the response.
        /// </summary>
        public static IAppBuilder UseAutofacMiddleware(this IAppBuilder app, ILifetimeScope container)
        {
            return app.Use(async (context, next) =>
            {
                using (var scope = container.BeginLifetimeScope(MatchingScopeLifetimeTags.RequestLifetimeScopeTag))
                {
                    context.Environment[LifetimeScopeKey] = scope;
                    await next();
                }
            });
        }

        public static IAppBuilder UseAutofacWebApi(this IAppBuilder app, HttpConfiguration configuration)
        {
            configuration.MessageHandlers.Insert(0, new OwinDependencyScopeHandler());
            return app;
        }
    }
}
