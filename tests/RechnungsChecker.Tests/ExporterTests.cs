/*
 * Runs the invoice exporter end to end against the ecoDMS stub server shared by the class and a
 * JTL SQL stub created for each test instance. Each test points the static
 * RechnungsCheckerConfiguration.BasePath at its own temp folder and restores it in Dispose, so the
 * path must be set before any configuration is saved or loaded. Konfiguration seeds three JTL
 * invoices and archives only the first in ecoDMS, so every run starts with two missing. Each test
 * uses its own number prefix because uploads to the shared ecoDMS server stay there for the later
 * tests of the class.
 */
using System.Data.SqlClient;
using ecoDMS.Library;
using RechnungsChecker.Core;
using RechnungsChecker.Core.Jtl;
using RechnungsExporter;
using SmtpServer;
using Xunit;

namespace RechnungsChecker.Tests
{
	public class ExporterTests : IClassFixture<EcoDmsStandIn>, IDisposable
	{
		private readonly EcoDmsStandIn _eco;
		/// <summary>
		/// Read before the constructor overwrites the static path, so Dispose can put it back for
		/// other test classes.
		/// </summary>
		private readonly string _alterPfad = RechnungsCheckerConfiguration.BasePath;
		private readonly string _ordner = Path.Combine(Path.GetTempPath(), "exporter-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// A new JTL server for each test instance rather than a class fixture, disposed in
		/// Dispose.
		/// </summary>
		private readonly JtlStandIn _jtl = new();

		public ExporterTests(EcoDmsStandIn eco)
		{
			_eco = eco;
			RechnungsCheckerConfiguration.BasePath = _ordner;
		}

		public void Dispose()
		{
			RechnungsCheckerConfiguration.BasePath = _alterPfad;
			_jtl.Dispose();
		}

		/// <summary>
		/// Three invoices of this month in JTL, PREFIX-1 to PREFIX-3; the first is already in ecoDMS.
		/// </summary>
		private async Task<RechnungsCheckerConfiguration> Konfiguration(string prefix, bool archivieren = true)
		{
			var jtlVerbindung = _jtl.Verbindung();
			using (var sql = new SqlConnection(new JtlDatabase(jtlVerbindung).ConnectionString))
			{
				sql.Open();
				for (var i = 1; i <= 3; i++)
				{
					// The same datum fills both date columns; hours 8, 9 and 10 keep all three
					// invoices on today's date, inside the current month.
					using var einfügen = new SqlCommand("INSERT INTO dbo.tRechnung VALUES (@id, @nummer, @datum, @datum)", sql);
					einfügen.Parameters.AddWithValue("@id", 100 + i);
					einfügen.Parameters.AddWithValue("@nummer", $"{prefix}-{i}");
					einfügen.Parameters.AddWithValue("@datum", DateTime.Today.AddHours(7 + i));
					einfügen.ExecuteNonQuery();
				}
			}
			using (var c = await _eco.Controller())
			{
				var datei = Path.Combine(Directory.CreateDirectory(_ordner).FullName, prefix + "-1.pdf");
				File.WriteAllText(datei, "%PDF");
				// Only PREFIX-1 is uploaded, with the same number field, document type and folder
				// as the Rechnung settings below, so the exporter counts it as present.
				await c.UploadFileAsync(datei, new Dictionary<string, string> { ["dyn_0_1"] = prefix + "-1", ["docart"] = "1", ["folder"] = "1.1" }, new(), new());
			}
			var config = new RechnungsCheckerConfiguration();
			// Reports go in as document type 3 into folder 2, and only for runs without errors;
			// the last test turns that flag off.
			config.EcoDmsServer.Add(new ecoDMSServer { Name = "Eco", Belegnummernfeld = "dyn_0_1", ArchivierungDokumentenart = 3, ArchivierungOrdnerOid = "2", NurBerichteOhneFehlerArchivieren = true, Verbindungseinstellungen = new IxnotorLibrary.ServerSettings { Server = "127.0.0.1", Port = _eco.Server.Port, Username = EcoDmsStandIn.Benutzer, Password = EcoDmsStandIn.Passwort } });
			var rechnung = new JtlDokument { Typ = ExportTyp.Rechnung, Archivieren = archivieren, Dokumentenart = 1, Status = 2, OrdnerOid = "1.1", ExportVorlage = 1, ExportPfad = Path.Combine(_ordner, "export"), SichtbarFürAlle = true, StaticEcoDMSAttributes = { new StaticEcoDMSAttribut { Key = "dyn_0_3", Value = "JTL" } } };
			// EcoServer is the index into config.EcoDmsServer, here the single server added above.
			config.Mandanten.Add(new JtlMandant { Name = "Shop", EcoServer = 0, JtlVerbindungseinstellungen = jtlVerbindung, Dokumente = { rechnung, new JtlDokument { Typ = ExportTyp.Rechnungskorrektur } } });
			return config;
		}

		private async Task<List<EcoDMSdocInfoCL>> Suche(string feld, string wert)
		{
			using var c = await _eco.Controller();
			// "like" with a % wildcard lets a prefix such as "EX-%" find every document of one
			// test.
			return await c.EcoSucheDoksAsync(new List<EcoSearchFilter> { new() { ClassifyAttribut = feld, SearchOperator = "like", SearchValue = wert } });
		}

		[Fact]
		public async Task The_scheduled_run_archives_what_is_missing_mails_and_files_the_report()
		{
			var config = await Konfiguration("EX");
			using var smtp = new SmtpStubServer(EcoDmsStandIn.FreierPort(), Path.Combine(_ordner, "mails"));
			smtp.Start();
			config.SendMails = true;
			config.MailServerSettings = new SmtpServerSettings { Server = "127.0.0.1", Port = smtp.Port, Email = "exporter@example.org", Recipient = "chef@example.org", Username = "u", Password = "p" };
			// Main takes no arguments, so the configuration reaches it only by being saved under
			// BasePath.
			await config.SaveAsync();
			// Counted before the run because reports filed by other tests remain on the shared
			// server.
			var berichteVorher = (await Suche("docart", "3")).Count;

			Assert.Equal((int)ExitCodes.Success, await RechnungsExporter.Program.Main());

			var archiviert = await Suche("dyn_0_1", "EX-%");
			Assert.Equal(new[] { "EX-1", "EX-2", "EX-3" }, archiviert.Select(x => x.ClassifyAttributes["dyn_0_1"]).OrderBy(x => x));
			var zwei = archiviert.Single(x => x.ClassifyAttributes["dyn_0_1"] == "EX-2");
			// EX-2 was uploaded by the exporter: it carries the Rechnung's type, folder and
			// status, the static attribute and the JTL date of today.
			Assert.Equal(("1", "1.1", "2", "JTL", DateTime.Today.ToString("yyyy-MM-dd")), (zwei.ClassifyAttributes["docart"], zwei.ClassifyAttributes["folder"], zwei.ClassifyAttributes["status"], zwei.ClassifyAttributes["dyn_0_3"], zwei.ClassifyAttributes["cdate"]));
			Assert.Equal(new[] { "ecoSIMSADMON", "Buchhaltung", "Vertrieb" }, zwei.ReadRoles);
			Assert.Equal(new[] { "ecoSIMSADMON", "Buchhaltung" }, zwei.EditRoles);
			// Two of three were missing, so the mailed report states that 2 were archived
			// afterwards.
			Assert.Contains("Nacharchiviert: 2", File.ReadAllText(Directory.GetFiles(smtp.Ordner).Single()));
			Assert.Equal(berichteVorher + 1, (await Suche("docart", "3")).Count);

			// A second run finds nothing missing and uploads no duplicates.
			Assert.Equal((int)ExitCodes.Success, await RechnungsExporter.Program.Main());
			Assert.Equal(3, (await Suche("dyn_0_1", "EX-%")).Count);
		}

		[Fact]
		public async Task ScanInput_gets_a_copy_instead_of_an_upload()
		{
			var config = await Konfiguration("SC");
			// With Scaninput the two missing PDFs are copied into the folder under their
			// Belegnummer, and ecoDMS still holds only SC-1.
			config.JtlArchivierungsMethode = ArchivierungsMethode.Scaninput;
			config.ScanInputPath = Directory.CreateDirectory(Path.Combine(_ordner, "scan")).FullName;
			var exporter = new Exporter(config);
			Assert.Equal(ExitCodes.Success, await exporter.RunAsync());
			Assert.Equal(new[] { "SC-2.pdf", "SC-3.pdf" }, Directory.GetFiles(config.ScanInputPath).Select(Path.GetFileName).OrderBy(x => x));
			Assert.Single(await Suche("dyn_0_1", "SC-%"));
		}

		[Fact]
		public async Task Without_Nacharchivierung_the_missing_stay_missing_and_the_run_fails()
		{
			// archivieren: false switches off uploading of the missing invoices.
			var exporter = new Exporter(await Konfiguration("NA", archivieren: false));
			Assert.Equal(ExitCodes.Fehler, await exporter.RunAsync());
			// 2/3 is formatted with P1 in the current culture, so the expected text is built the
			// same way.
			Assert.Contains("Rechnung: Fehlen in ecoDMS: 2/3 (" + (2 / 3.0).ToString("P1") + ")", exporter.Bericht);
			// Each missing entry shows the parsed number followed by the full Belegnummer.
			Assert.Contains("  2 (NA-2)", exporter.Bericht);
			Assert.Single(await Suche("dyn_0_1", "NA-%"));
		}

		[Fact]
		public async Task A_server_that_cannot_be_reached_fails_the_run_and_its_report_is_filed_only_if_allowed()
		{
			var config = await Konfiguration("UN");
			// Index 5 points past the only configured server.
			config.Mandanten.Add(new JtlMandant { Name = "Ohne Server", EcoServer = 5 });
			var berichte = (await Suche("docart", "3")).Count;
			var exporter = new Exporter(config);
			Assert.Equal(ExitCodes.Fehler, await exporter.RunAsync());
			Assert.Contains("Fehler: Der ecoDMS Server des Mandanten Ohne Server konnte nicht geladen werden.", exporter.Bericht);
			// NurBerichteOhneFehlerArchivieren is true, so the failed run's report is not filed.
			Assert.Equal(berichte, (await Suche("docart", "3")).Count);

			// The same config is reused with only the flag changed: the run fails again but now
			// files its report.
			config.EcoDmsServer[0].NurBerichteOhneFehlerArchivieren = false;
			Assert.Equal(ExitCodes.Fehler, await new Exporter(config).RunAsync());
			Assert.Equal(berichte + 1, (await Suche("docart", "3")).Count);
		}
	}
}
