/*
 * Hosts the OWIN web app at the given URL: Start launches it, and Dispose stops it, doing nothing
 * if Start was never called.
 */
using System;
using Microsoft.Owin.Hosting;

namespace Garrivo.Application.WebApi
{
	public class Server: IServer, IDisposable
	{
		private IDisposable _server;

		private readonly string _url;

		public Server(string url)
		{
			_url = url;
		}

		public void Start()
		{
			_server = WebApp.Start(_url);
		}

		public void Dispose()
		{
			_server?.Dispose();
		}
	}
}
