// Stand-in for the Microsoft.Owin.StaticFiles and Microsoft.Owin.FileSystems packages, which are
// not served here: serve the files of a folder, and index.html for the folder itself; a request
// they cannot answer goes on down the pipeline.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Owin;
using Microsoft.Owin.FileSystems;
using Microsoft.Owin.StaticFiles.ContentTypes;

namespace Microsoft.Owin.FileSystems
{
    public class PhysicalFileSystem
    {
        /// <summary>
        /// A relative root is taken from the program's own folder.
        /// </summary>
        public PhysicalFileSystem(string root)
        {
            Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, root));
        }

        public string Root { get; private set; }
    }
}

namespace Microsoft.Owin.StaticFiles.ContentTypes
{
    public class FileExtensionContentTypeProvider
    {
        /// <summary>
        /// Holds only these seventeen extensions, far fewer than the library's table, so a file
        /// with any other extension is not served here and goes on down the pipeline.
        /// </summary>
        public IDictionary<string, string> Mappings { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".html", "text/html" }, { ".htm", "text/html" }, { ".css", "text/css" },
            { ".js", "application/javascript" }, { ".map", "application/json" }, { ".txt", "text/plain" },
            { ".xml", "text/xml" }, { ".png", "image/png" }, { ".jpg", "image/jpeg" }, { ".jpeg", "image/jpeg" },
            { ".gif", "image/gif" }, { ".svg", "image/svg+xml" }, { ".ico", "image/x-icon" },
            { ".woff", "font/woff" }, { ".woff2", "font/woff2" }, { ".ttf", "font/ttf" }, { ".eot", "application/vnd.ms-fontobject" }
        };

        public bool TryGetContentType(string subpath, out string contentType)
        {
            return Mappings.TryGetValue(Path.GetExtension(subpath), out contentType);
        }
    }
}

namespace Microsoft.Owin.StaticFiles
{
    public class StaticFileOptions
    {
        public PathString RequestPath { get; set; } = PathString.Empty;
        public PhysicalFileSystem FileSystem { get; set; }
        public FileExtensionContentTypeProvider ContentTypeProvider { get; set; } = new FileExtensionContentTypeProvider();
    }

    public class FileServerOptions : StaticFileOptions
    {
    }
}

namespace Owin
{
    using Microsoft.Owin.StaticFiles;

    public static class StaticFilesExtensions
    {
        public static IAppBuilder UseFileServer(this IAppBuilder app, FileServerOptions options)
        {
            return app.Use((context, next) => ServeFile(context, next, options, "index.html"));
        }

        /// <summary>
        /// With no file system given, files are served from the current folder.
        /// </summary>
        public static IAppBuilder UseStaticFiles(this IAppBuilder app, StaticFileOptions options)
        {
            return app.Use((context, next) => ServeFile(context, next, options, null));
        }

        private static async Task ServeFile(IOwinContext context, Func<Task> next, StaticFileOptions options, string defaultFile)
        {
            var root = options.FileSystem != null ? options.FileSystem.Root : Path.GetFullPath(".");
            var requestPath = options.RequestPath.Value ?? string.Empty;
            var path = context.Request.Path;
            string contentType = null;
            string fullPath = null;

            if ((context.Request.Method == "GET" || context.Request.Method == "HEAD")
                && path.StartsWith(requestPath, StringComparison.OrdinalIgnoreCase))
            {
                fullPath = Path.GetFullPath(Path.Combine(root, path.Substring(requestPath.Length).TrimStart('/')));
                // A folder path without a trailing slash gets its index.html at once, where the
                // library's file server first redirects to the same path with a slash added.
                if (defaultFile != null && Directory.Exists(fullPath))
                {
                    fullPath = Path.Combine(fullPath, defaultFile);
                }
            }

            if (fullPath == null || !fullPath.StartsWith(root, StringComparison.Ordinal) || !File.Exists(fullPath)
                || !options.ContentTypeProvider.TryGetContentType(fullPath, out contentType))
            {
                await next();
                return;
            }

            // The whole file is read and always answered with 200; the library also handles ETag
            // and Last-Modified checks, conditional requests and byte ranges, which this stub does
            // not.
            var bytes = File.ReadAllBytes(fullPath);
            context.Response.StatusCode = 200;
            context.Response.ContentType = contentType;
            context.Response.ContentLength = bytes.Length;
            if (context.Request.Method == "GET")
            {
                await context.Response.Body.WriteAsync(bytes, 0, bytes.Length);
            }
        }
    }
}
