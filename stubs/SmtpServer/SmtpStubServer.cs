// Stand-in for an SMTP server (a host these machines lack): listens on 127.0.0.1, accepts any sign-in
// (AUTH PLAIN or LOGIN) and stores every mail it receives as an .eml file in a folder.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SmtpServer
{
	public class SmtpStubServer : IDisposable
	{
		private readonly TcpListener _listener;
		private int _nummer;

		public string Ordner { get; }
		public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

		public SmtpStubServer(int port, string ordner)
		{
			Ordner = Directory.CreateDirectory(ordner).FullName;
			_listener = new TcpListener(IPAddress.Loopback, port);
		}

		public static void Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("Aufruf: SmtpServer.exe PORT ORDNER");
				Environment.Exit(2);
			}
			using var server = new SmtpStubServer(int.Parse(args[0]), args[1]);
			server.Start();
			Console.WriteLine($"SMTP Stand-in hört auf 127.0.0.1:{server.Port}, Mails in {server.Ordner}");
			Thread.Sleep(Timeout.Infinite);
		}

		public void Start()
		{
			_listener.Start();
			Task.Run(async () =>
			{
				while (true)
				{
					TcpClient client;
					try { client = await _listener.AcceptTcpClientAsync(); }
					catch (Exception) { return; }
					_ = Task.Run(() => Sitzung(client));
				}
			});
		}

		public void Dispose() => _listener.Stop();

		private void Sitzung(TcpClient client)
		{
			using (client)
			using (var stream = client.GetStream())
			using (var reader = new StreamReader(stream, Encoding.UTF8))
			using (var writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true })
			{
				writer.WriteLine("220 localhost SMTP Stand-in");
				string absender = null;
				var empfaenger = new List<string>();
				string zeile;
				while ((zeile = reader.ReadLine()) != null)
				{
					var befehl = zeile.Split(' ')[0].ToUpperInvariant();
					switch (befehl)
					{
						case "EHLO":
							writer.WriteLine("250-localhost");
							writer.WriteLine("250-AUTH LOGIN PLAIN");
							writer.WriteLine("250 OK");
							break;
						case "HELO":
						// RSET only answers 250 here and keeps the sender and recipients already
						// given, whereas under SMTP it discards the current transaction.
						case "RSET":
						case "NOOP":
							writer.WriteLine("250 OK");
							break;
						case "AUTH":
							if (zeile.ToUpperInvariant().StartsWith("AUTH LOGIN"))
							{
								writer.WriteLine("334 VXNlcm5hbWU6");
								reader.ReadLine();
								writer.WriteLine("334 UGFzc3dvcmQ6");
								reader.ReadLine();
							}
							else if (zeile.Split(' ').Length < 3)
							{
								writer.WriteLine("334 ");
								reader.ReadLine();
							}
							writer.WriteLine("235 Authentication successful");
							break;
						case "MAIL":
							absender = zeile.Substring(zeile.IndexOf(':') + 1).Trim();
							empfaenger.Clear();
							writer.WriteLine("250 OK");
							break;
						case "RCPT":
							empfaenger.Add(zeile.Substring(zeile.IndexOf(':') + 1).Trim());
							writer.WriteLine("250 OK");
							break;
						case "DATA":
							if (absender == null || empfaenger.Count == 0)
							{
								writer.WriteLine("503 MAIL und RCPT fehlen");
								break;
							}
							writer.WriteLine("354 Ende mit <CRLF>.<CRLF>");
							var inhalt = new StringBuilder();
							while ((zeile = reader.ReadLine()) != null && zeile != ".")
								inhalt.AppendLine(zeile.StartsWith("..") ? zeile.Substring(1) : zeile);
							var datei = Path.Combine(Ordner, $"{DateTime.Now:yyyyMMdd-HHmmss}-{Interlocked.Increment(ref _nummer)}.eml");
							File.WriteAllText(datei, $"X-Envelope-From: {absender}\r\nX-Envelope-To: {string.Join(", ", empfaenger)}\r\n{inhalt}");
							writer.WriteLine("250 OK gespeichert");
							absender = null;
							break;
						case "QUIT":
							writer.WriteLine("221 Tschüss");
							return;
						default:
							writer.WriteLine("502 Unbekannter Befehl");
							break;
					}
				}
			}
		}
	}
}
