// Stand-in for the Microsoft.AspNet.WebApi.Owin package, which does not restore here (it needs
// Owin): runs each request through one System.Web.Http.HttpServer and writes its answer back.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using Microsoft.Owin;

namespace System.Net.Http
{
    public static class OwinHttpRequestMessageExtensions
    {
        internal const string OwinContextKey = "MS_OwinContext";

        public static IOwinContext GetOwinContext(this HttpRequestMessage request)
        {
            object context;
            return request.Properties.TryGetValue(OwinContextKey, out context) ? (IOwinContext)context : null;
        }
    }
}

namespace Owin
{
    public static class WebApiAppBuilderExtensions
    {
        public static IAppBuilder UseWebApi(this IAppBuilder app, HttpConfiguration configuration)
        {
            var invoker = new HttpMessageInvoker(new HttpServer(configuration));
            // The next middleware is never called here, so every request that reaches this point
            // ends with Web API's answer; the library's adapter instead passes a request that
            // matches no route on down the pipeline.
            return app.Use((context, next) => Invoke(invoker, context));
        }

        private static async Task Invoke(HttpMessageInvoker invoker, IOwinContext context)
        {
            using (var request = new HttpRequestMessage(new HttpMethod(context.Request.Method), context.Request.Uri))
            {
                request.Content = new StreamContent(context.Request.Body);
                foreach (var name in context.Request.Headers.AllKeys)
                {
                    var values = context.Request.Headers.GetValues(name);
                    if (!request.Headers.TryAddWithoutValidation(name, values))
                    {
                        request.Content.Headers.TryAddWithoutValidation(name, values);
                    }
                }
                request.Properties[OwinHttpRequestMessageExtensions.OwinContextKey] = context;

                using (var response = await invoker.SendAsync(request, CancellationToken.None))
                {
                    var body = new MemoryStream();
                    if (response.Content != null)
                    {
                        await response.Content.CopyToAsync(body);
                    }

                    context.Response.StatusCode = (int)response.StatusCode;
                    context.Response.ReasonPhrase = response.ReasonPhrase;
                    var headers = response.Content == null ? response.Headers : response.Headers.Concat(response.Content.Headers);
                    foreach (var header in headers)
                    {
                        if (header.Key == "Content-Type")
                        {
                            context.Response.ContentType = header.Value.First();
                        }
                        else if (header.Key != "Content-Length")
                        {
                            context.Response.AppendHeader(header.Key, string.Join(", ", header.Value));
                        }
                    }
                    context.Response.ContentLength = body.Length;
                    body.Position = 0;
                    await body.CopyToAsync(context.Response.Body);
                }
                request.DisposeRequestResources();
            }
        }
    }
}
