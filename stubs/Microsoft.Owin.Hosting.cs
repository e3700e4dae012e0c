// Stand-in for the Microsoft.Owin.Hosting and Microsoft.Owin.Host.HttpListener packages, which are
// not served here: runs the loaded Startup class and serves the pipeline it builds with
// System.Net.HttpListener until it is disposed.
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using Owin;

namespace Microsoft.Owin.Hosting
{
    public static class WebApp
    {
        public static IDisposable Start(string url)
        {
            // Takes the one loaded type named Startup that has Configuration(IAppBuilder), and
            // Single throws when there is none or more than one; unlike Microsoft.Owin.Hosting, no
            // OwinStartup attribute or app setting is read.
            var startupMethod = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(LoadableTypes)
                .Where(type => type.Name == "Startup")
                .Select(type => type.GetMethod("Configuration", new[] { typeof(IAppBuilder) }))
                .Single(method => method != null);

            var builder = new AppBuilder();
            startupMethod.Invoke(Activator.CreateInstance(startupMethod.DeclaringType), new object[] { builder });

            var listener = new HttpListener();
            listener.Prefixes.Add(url.EndsWith("/") ? url : url + "/");
            listener.Start();
            Listen(listener, builder.Build());
            return listener;
        }

        private static Type[] LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(type => type != null).ToArray();
            }
        }

        private static async void Listen(HttpListener listener, Func<IOwinContext, Task> app)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                _ = Task.Run(() => Serve(context, app));
            }
        }

        private static async Task Serve(HttpListenerContext context, Func<IOwinContext, Task> app)
        {
            try
            {
                await app(new OwinContext(context));
            }
            catch (Exception)
            {
                context.Response.StatusCode = 500;
            }
            finally
            {
                context.Response.Close();
            }
        }
    }
}
