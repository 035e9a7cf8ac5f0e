/*
 * Runs one EcoDmsStubServer per test class on a loopback port from FreierPort, hands out
 * controllers logged in with the fixed user, and disposes the server with the fixture.
 */
using System.Net;
using System.Net.Sockets;
using ecoDMS.Library;
using EcoDmsServer;
using Serilog;

namespace RechnungsChecker.Tests
{
	/// <summary>
	/// Starts the ecoDMS stand-in on a free port of 127.0.0.1 for one test class.
	/// </summary>
	public sealed class EcoDmsStandIn : IDisposable
	{
		public const string Benutzer = "ecodms";
		public const string Passwort = "geheim";

		public EcoDmsStubServer Server { get; }
		public Uri Url => new Uri($"http://127.0.0.1:{Server.Port}/api/");
		public static ILogger Logger { get; } = new LoggerConfiguration().CreateLogger();

		public EcoDmsStandIn()
		{
			Server = new EcoDmsStubServer(FreierPort(), Benutzer, Passwort);
			Server.Start();
		}

		public static int FreierPort()
		{
			// Port 0 makes the OS choose a free port, which is read back and released so another
			// server can bind it.
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			var port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		/// <summary>
		/// Credentials go as "user:password"; another passwort yields a controller with a failing
		/// login.
		/// </summary>
		public Task<EcoDmsController> Controller(string passwort = Passwort) => EcoDmsController.CreateAsync(Url, Benutzer + ":" + passwort, Logger, 10);

		public void Dispose() => Server.Dispose();
	}
}
