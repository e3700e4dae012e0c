// Stand-in for the Microsoft.Owin package, which does not restore here (it needs Owin): the
// request's context over System.Net.HttpListener, its cookies and PathString.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;

namespace Microsoft.Owin
{
    public interface IOwinContext
    {
        OwinRequest Request { get; }
        OwinResponse Response { get; }
        IDictionary<string, object> Environment { get; }
    }

    public class OwinContext : IOwinContext
    {
        public OwinContext(HttpListenerContext context)
        {
            Request = new OwinRequest(context.Request);
            Response = new OwinResponse(context.Response);
        }

        public OwinRequest Request { get; private set; }
        public OwinResponse Response { get; private set; }
        /// <summary>
        /// Starts empty and holds nothing but what middleware puts in it; the library's context
        /// instead reads the request and response out of this OWIN environment, which carries keys
        /// such as the request method.
        /// </summary>
        public IDictionary<string, object> Environment { get; } = new Dictionary<string, object>();
    }

    public class OwinRequest
    {
        private readonly HttpListenerRequest _request;

        public OwinRequest(HttpListenerRequest request)
        {
            _request = request;
            var cookies = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (var pair in (request.Headers["Cookie"] ?? string.Empty).Split(';'))
            {
                var separator = pair.IndexOf('=');
                var name = separator < 0 ? string.Empty : pair.Substring(0, separator).Trim();
                if (name.Length > 0 && !cookies.ContainsKey(name))
                {
                    cookies[name] = Uri.UnescapeDataString(pair.Substring(separator + 1).Trim());
                }
            }
            Cookies = new RequestCookieCollection(cookies);
        }

        public string Method { get { return _request.HttpMethod; } }
        public Uri Uri { get { return _request.Url; } }
        public string Path { get { return Uri.UnescapeDataString(_request.Url.AbsolutePath); } }
        public System.Collections.Specialized.NameValueCollection Headers { get { return _request.Headers; } }
        public Stream Body { get { return _request.InputStream; } }
        public RequestCookieCollection Cookies { get; private set; }
    }

    public class OwinResponse
    {
        private readonly HttpListenerResponse _response;

        public OwinResponse(HttpListenerResponse response)
        {
            _response = response;
            Cookies = new ResponseCookieCollection(this);
        }

        public int StatusCode { get { return _response.StatusCode; } set { _response.StatusCode = value; } }
        public string ReasonPhrase { set { _response.StatusDescription = value; } }
        public string ContentType { set { _response.ContentType = value; } }
        public long ContentLength { set { _response.ContentLength64 = value; } }
        public Stream Body { get { return _response.OutputStream; } }
        public ResponseCookieCollection Cookies { get; private set; }

        public void AppendHeader(string name, string value)
        {
            _response.AppendHeader(name, value);
        }
    }

    /// <summary>
    /// The cookies a request sent; a cookie it did not send reads as null.
    /// </summary>
    public class RequestCookieCollection
    {
        private readonly IDictionary<string, string> _store;

        public RequestCookieCollection(IDictionary<string, string> store)
        {
            _store = store;
        }

        public string this[string key]
        {
            get
            {
                string value;
                return _store.TryGetValue(key, out value) ? value : null;
            }
        }
    }

    public class ResponseCookieCollection
    {
        private readonly OwinResponse _response;

        public ResponseCookieCollection(OwinResponse response)
        {
            _response = response;
        }

        public void Append(string key, string value)
        {
            Append(key, value, new CookieOptions());
        }

        /// <summary>
        /// Only the path and expires attributes are written; the library's CookieOptions also
        /// carries domain, secure and httpOnly and writes them into the cookie.
        /// </summary>
        public void Append(string key, string value, CookieOptions options)
        {
            var cookie = Uri.EscapeDataString(key) + "=" + Uri.EscapeDataString(value ?? string.Empty) + "; path=" + options.Path;
            if (options.Expires.HasValue)
            {
                cookie += "; expires=" + options.Expires.Value.ToUniversalTime().ToString("R", CultureInfo.InvariantCulture);
            }
            _response.AppendHeader("Set-Cookie", cookie);
        }
    }

    public class CookieOptions
    {
        public string Path { get; set; } = "/";
        public DateTime? Expires { get; set; }
    }

    public struct PathString
    {
        public static readonly PathString Empty = new PathString(string.Empty);

        public PathString(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }
    }
}
