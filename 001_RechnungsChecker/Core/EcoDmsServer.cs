using ecoDMS.Library;
using IxnotorLibrary;
using Serilog;

namespace RechnungsChecker.Core
{
	/// <summary>
	/// One configured ecoDMS server: its connection, the number fields and where reports are archived.
	/// </summary>
	public class ecoDMSServer
	{
		private static readonly ILogger _logger = new LoggerConfiguration().WriteTo.Console().CreateLogger();

		public string Name { get; set; } = string.Empty;
		public ServerSettings Verbindungseinstellungen { get; set; }
		public string Belegnummernfeld { get; set; } = string.Empty;
		public string KontonummernFeld { get; set; } = string.Empty;
		public bool NurBerichteOhneFehlerArchivieren { get; set; }
		public int ArchivierungDokumentenart { get; set; }
		public string ArchivierungOrdnerOid { get; set; } = string.Empty;
		public int StandardDokumentenart { get; set; }
		public string StandardOrdnerOid { get; set; } = string.Empty;

		/// <summary>
		/// A controller for this server with its lookup lists loaded, or null when it cannot connect.
		/// </summary>
		public async Task<EcoDmsController> ToEcoDmsController()
		{
			var verbindung = Verbindungseinstellungen;
			if (verbindung == null || !verbindung.IsValid())
				return null;
			try
			{
				var url = $"{verbindung.Server}:{verbindung.Port}/api/";
				if (!url.StartsWith("http://") && !url.StartsWith("https://"))
					url = "http://" + url;
				return await EcoDmsController.CreateAsync(new UriBuilder(url).Uri, verbindung.Username + ":" + verbindung.Password, _logger, 10).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				_logger.Error(ex.Message);
				return null;
			}
		}

		public override string ToString()
		{
			return Verbindungseinstellungen == null || string.IsNullOrWhiteSpace(Verbindungseinstellungen.Server) ? Name : $"{Name} ({Verbindungseinstellungen.Server}:{Verbindungseinstellungen.Port})";
		}
	}
}
