/*
 * Tests RechnungsChecker's core pieces one by one: finding gaps in document numbers, filling date
 * placeholders, formatting export results, building folder paths, saving and loading the
 * configuration, and querying documents through ecoDMSConnector. Only the last test talks to the
 * EcoDmsStandIn server; the others work on objects built in place.
 */
using ecoDMS.Library;
using RechnungsChecker.Core;
using Xunit;

namespace RechnungsChecker.Tests
{
	public class CoreTests : IClassFixture<EcoDmsStandIn>
	{
		private readonly EcoDmsStandIn _eco;

		public CoreTests(EcoDmsStandIn eco) => _eco = eco;

		/// <summary>
		/// Builds a document whose only classification attribute is the number field dyn_0_1.
		/// </summary>
		private static EcoDMSdocInfoCL Dok(string nummer) => new() { ClassifyAttributes = new Dictionary<string, string> { ["dyn_0_1"] = nummer } };

		[Fact]
		public void ParseBelege_returns_the_gaps_between_prefix_and_suffix()
		{
			// No controller is given, since parsing works on the passed list alone.
			var connector = new ecoDMSConnector(null);
			var jahr = DateTime.Now.Year;
			// The prefix becomes RE plus the current year, and with the suffix -A the numbers 7, 3
			// and 4 are read. GS-5-A has another prefix, x is no number and the empty document has
			// no attributes, so these add no numbers. Between 3 and 7 the gaps are 5 and 6.
			var dokumente = new List<EcoDMSdocInfoCL> { Dok($"RE{jahr}-7-A"), Dok($"RE{jahr}-3-A"), Dok($"RE{jahr}-4-A"), Dok("GS-5-A"), Dok($"RE{jahr}-x-A"), new() };
			Assert.Equal(new[] { 5, 6 }, connector.ParseBelege(dokumente, "RE{yyyy}-", "-A", "dyn_0_1"));
			// With no document matching the prefix there are no gaps.
			Assert.Empty(connector.ParseBelege(new List<EcoDMSdocInfoCL> { Dok("RE-1") }, "GS-", "", "dyn_0_1"));
		}

		[Fact]
		public void ApplyTemplate_fills_date_placeholders_and_keeps_other_text()
		{
			var heute = DateTime.Now;
			// {yyyy}, {MM} and {yy} become today's four-digit year, month and two-digit year,
			// while an unknown placeholder such as {x} stays as written. The doubled braces are
			// the C# escape for a literal {x}.
			Assert.Equal($"RE{heute:yyyy}-{heute:MM}/{heute:yy}{{x}}", JtlDokument.ApplyTemplate("RE{yyyy}-{MM}/{yy}{x}"));
			Assert.Equal("JTL-", JtlDokument.ApplyTemplate("JTL-"));
		}

		[Fact]
		public void ExportResult_fills_its_description()
		{
			// {missing.count} becomes 1 and {total} becomes 4. {percentage} becomes 1/4 = 0.25 in
			// the current culture's P1 format.
			var ergebnis = new ExportResult { Missing = new List<MissingBeleg> { new() { Id = 3 } }, Total = 4, Description = "Fehlen: {missing.count}/{total} ({percentage})" };
			Assert.Equal($"Fehlen: 1/4 ({0.25.ToString("P1")})", ergebnis.ToString());
		}

		[Fact]
		public void FolderPath_is_built_from_the_parents_names()
		{
			// OIds nest by dots: 1.2.5 lies in 1.2, which lies in 1, so the path joins
			// Buchhaltung, Rechnungen and 2024 with slashes. An OId that isn't in the list comes
			// back unchanged.
			var ordner = new List<EcoDMSOrdnerCL> { new() { OId = "1", Foldername = "Buchhaltung" }, new() { OId = "1.2", Foldername = "Rechnungen" }, new() { OId = "1.2.5", Foldername = "2024" } };
			Assert.Equal("Buchhaltung/Rechnungen/2024", EcoDmsPathNameGenerator.GetEcoDmsFolderPath("1.2.5", ordner));
			Assert.Equal("9", EcoDmsPathNameGenerator.GetEcoDmsFolderPath("9", ordner));
		}

		[Fact]
		public async Task Configuration_is_saved_and_loaded_and_starts_empty()
		{
			var alt = RechnungsCheckerConfiguration.BasePath;
			// BasePath is static, so the test moves it to a fresh temp folder and restores it in
			// finally.
			RechnungsCheckerConfiguration.BasePath = Path.Combine(Path.GetTempPath(), "rc-" + Guid.NewGuid().ToString("N"));
			try
			{
				// With no saved file, Load gives an empty configuration.
				Assert.Empty(RechnungsCheckerConfiguration.Load().Mandanten);
				var config = new RechnungsCheckerConfiguration { ScanInputPath = "/scan", JtlArchivierungsMethode = ArchivierungsMethode.Scaninput };
				config.EcoDmsServer.Add(new ecoDMSServer { Name = "Eco", Verbindungseinstellungen = new IxnotorLibrary.ServerSettings { Server = "127.0.0.1", Port = 8180 } });
				config.Mandanten.Add(new JtlMandant { Name = "M1", EcoServer = 0, Dokumente = { new JtlDokument { Typ = ExportTyp.Rechnungskorrektur, SichtbarFürAlle = true, StaticEcoDMSAttributes = { new StaticEcoDMSAttribut { Key = "dyn_0_3", Value = "JTL" } } } } });
				await config.SaveAsync();

				var geladen = RechnungsCheckerConfiguration.Load();
				Assert.Equal(ArchivierungsMethode.Scaninput, geladen.JtlArchivierungsMethode);
				// A server prints as its name followed by host and port in brackets.
				Assert.Equal("Eco (127.0.0.1:8180)", geladen.EcoDmsServer.Single().ToString());
				var dokument = geladen.Mandanten.Single().GetDokument(ExportTyp.Rechnungskorrektur);
				Assert.True(dokument.SichtbarFürAlle);
				Assert.Equal("JTL", dokument.StaticEcoDMSAttributes.Single().Value);
				// A document type that was never configured gives null.
				Assert.Null(geladen.Mandanten.Single().GetDokument(ExportTyp.Rechnung));

				// With an unreadable settings file, Load returns an empty configuration instead of
				// throwing.
				File.WriteAllText(RechnungsCheckerConfiguration.SettingsPath, "kaputt");
				Assert.Empty(RechnungsCheckerConfiguration.Load().EcoDmsServer);
			}
			finally
			{
				RechnungsCheckerConfiguration.BasePath = alt;
			}
		}

		[Fact]
		public async Task GetBelege_combines_the_filter_and_does_not_cut_numbers()
		{
			using var c = await _eco.Controller();
			// Two documents share GB-100 but differ in type, and GB-1001 begins with GB-100.
			foreach (var (nummer, art) in new[] { ("GB-100", "1"), ("GB-1001", "1"), ("GB-100", "2") })
				await c.UploadFileAsync(Datei(nummer), new Dictionary<string, string> { ["dyn_0_1"] = nummer, ["docart"] = art, ["folder"] = "1.1" }, new(), new());
			var connector = new ecoDMSConnector(c);
			var treffer = await connector.GetBelege(new ecoDMSFilter { Belegnummernfeld = "dyn_0_1", BelegnummernSuchen = { "GB-100" }, Dokumentenart = 1, OrdnerOid = "1.1", Von = DateTime.Today, Bis = DateTime.Today });
			// Only the type-1 GB-100 matches. The full number doesn't also catch GB-1001, and the
			// type, folder and today's date range all apply at once.
			Assert.Equal("GB-100", Assert.Single(treffer).ClassifyAttributes["dyn_0_1"]);
			// The prefix GB- with folder -1 returns all three documents, which lie in 1.1, while
			// folder 1.2 returns none.
			Assert.Equal(3, (await connector.GetBelege(new ecoDMSFilter { Belegnummernfeld = "dyn_0_1", BelegnummernSuchen = { "GB-" }, OrdnerOid = "-1" })).Count);
			Assert.Empty(await connector.GetBelege(new ecoDMSFilter { Belegnummernfeld = "dyn_0_1", BelegnummernSuchen = { "GB-" }, OrdnerOid = "1.2" }));
		}

		private static string Datei(string name)
		{
			// A GUID in the name keeps each call's file apart from earlier ones.
			var pfad = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N") + ".pdf");
			File.WriteAllText(pfad, "%PDF " + name);
			return pfad;
		}
	}
}
