using IxnotorLibrary;
using IxnotorLibrary.Serialization;

namespace RechnungsChecker.Core
{
	public enum ArchivierungsMethode
	{
		Api,
		Scaninput
	}

	/// <summary>
	/// Everything the desktop program and RechnungsExporter share, kept as Settings.xml under BasePath.
	/// </summary>
	public class RechnungsCheckerConfiguration
	{
		/// <summary>
		/// The user's application-data folder; settable so that a run can keep its configuration elsewhere.
		/// </summary>
		public static string BasePath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RechnungsChecker");

		public static string SettingsPath => Path.Combine(BasePath, "Settings.xml");

		public List<JtlMandant> Mandanten { get; set; } = new List<JtlMandant>();
		public List<ecoDMSServer> EcoDmsServer { get; set; } = new List<ecoDMSServer>();
		public string ScanInputPath { get; set; } = string.Empty;
		public SmtpServerSettings MailServerSettings { get; set; }
		public bool SendMails { get; set; }
		public ArchivierungsMethode JtlArchivierungsMethode { get; set; } = ArchivierungsMethode.Api;

		/// <summary>
		/// The saved configuration, or a new, empty one when the file is missing or unreadable.
		/// </summary>
		public static RechnungsCheckerConfiguration Load()
		{
			return XMLWriter.Read<RechnungsCheckerConfiguration>(SettingsPath).Item2 ?? new RechnungsCheckerConfiguration();
		}

		public Task SaveAsync()
		{
			return Task.Run(() => XMLWriter.Write(SettingsPath, this));
		}
	}

	public class SmtpServerSettings
	{
		public string Server { get; set; } = string.Empty;
		public int Port { get; set; } = 25;
		public string Username { get; set; } = string.Empty;
		public string Email { get; set; } = string.Empty;
		public string Password { get; set; } = string.Empty;
		public string Recipient { get; set; } = string.Empty;
		public bool SSL { get; set; }
	}
}
