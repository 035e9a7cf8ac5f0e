/*
 * Tests the JTL check: CheckNumbersForm comparing JTL documents with ecoDMS, JtlMandantenSettings
 * loading export templates, and JtlDatabase's queries and connection test. JtlStandIn runs a TDS
 * stub server per test class, and both fixtures are shared by every test in JtlTests, so uploads
 * and inserted rows stay for later tests. Form tests run inside Ui.Run on the shared GUI thread
 * and reach private controls by name through Ui.Feld and private methods through Ui.Rufe.
 */
using System.Data.SqlClient;
using System.Windows.Forms;
using ecoDMS.Library;
using JtlSqlServer;
using RechnungsChecker.Core;
using RechnungsChecker.Core.Jtl;
using Xunit;

namespace RechnungsChecker.Tests
{
	/// <summary>
	/// Starts the JTL SQL Server stand-in on a free port for one test class.
	/// </summary>
	public sealed class JtlStandIn : IDisposable
	{
		/// <summary>
		/// The stub accepts user sa with the password given here, which Verbindung uses by default.
		/// </summary>
		public TdsStubServer Server { get; } = new TdsStubServer(EcoDmsStandIn.FreierPort(), "sa", "jtl");

		public JtlStandIn() => Server.Start();

		/// <summary>
		/// Server uses the SQL Server form "host,port"; any other password gives a connection whose
		/// login fails.
		/// </summary>
		public JtlServerSettings Verbindung(string passwort = "jtl") => new() { Server = $"127.0.0.1,{Server.Port}", Database = "eazybusiness", Username = "sa", Password = passwort };

		public void Dispose() => Server.Dispose();
	}

	public class JtlTests : IClassFixture<JtlStandIn>, IClassFixture<EcoDmsStandIn>, IDisposable
	{
		private readonly JtlStandIn _jtl;
		private readonly EcoDmsStandIn _eco;
		private readonly string _alterPfad = RechnungsCheckerConfiguration.BasePath;

		public JtlTests(JtlStandIn jtl, EcoDmsStandIn eco)
		{
			_jtl = jtl;
			_eco = eco;
			// Each test instance gets a fresh settings folder, restored in Dispose.
			RechnungsCheckerConfiguration.BasePath = Path.Combine(Path.GetTempPath(), "rc-" + Guid.NewGuid().ToString("N"));
		}

		public void Dispose() => RechnungsCheckerConfiguration.BasePath = _alterPfad;

		/// <summary>
		/// ecoPort may be the fixture's server or a free port where nothing listens; jtlPasswort
		/// lets a test break the JTL login.
		/// </summary>
		private RechnungsCheckerConfiguration Konfiguration(int ecoPort, string jtlPasswort = "jtl")
		{
			var config = new RechnungsCheckerConfiguration();
			config.EcoDmsServer.Add(new ecoDMSServer { Name = "Eco", Belegnummernfeld = "dyn_0_1", Verbindungseinstellungen = new IxnotorLibrary.ServerSettings { Server = "127.0.0.1", Port = ecoPort, Username = EcoDmsStandIn.Benutzer, Password = EcoDmsStandIn.Passwort } });
			var dokument = new JtlDokument { Typ = ExportTyp.Rechnung, Dokumentenart = 1, OrdnerOid = "1.1", Status = 1, ExportVorlage = 1, ExportPfad = Path.GetTempPath() };
			// Only the Rechnung document is filled in; the empty Rechnungskorrektur entry is
			// expected to leave its radio button disabled in the form.
			config.Mandanten.Add(new JtlMandant { Name = "Shop", EcoServer = 0, JtlVerbindungseinstellungen = _jtl.Verbindung(jtlPasswort), Dokumente = { dokument, new JtlDokument { Typ = ExportTyp.Rechnungskorrektur } } });
			return config;
		}

		[Fact]
		public void The_JTL_check_lists_missing_in_JTL_missing_in_ecoDMS_and_wrongly_dated()
		{
			Ui.Run(async () =>
			{
				using (var c = await _eco.Controller())
				{
					// RE2024-1001 is dated inside the checked month, RE2024-1002 in February,
					// which the check reports as wrongly classified.
					foreach (var (nummer, datum) in new[] { ("RE2024-1001", "2024-01-05"), ("RE2024-1002", "2024-02-03") })
					{
						var datei = Path.Combine(Path.GetTempPath(), nummer + ".pdf");
						File.WriteAllText(datei, "%PDF " + nummer);
						await c.UploadFileAsync(datei, new Dictionary<string, string> { ["dyn_0_1"] = nummer, ["docart"] = "1", ["folder"] = "1.1", ["cdate"] = datum }, new(), new());
					}
				}
				var form = new CheckNumbersForm(Konfiguration(_eco.Server.Port));
				form.Show();
				Ui.Feld<CheckBox>(form, "CheckBoxJTLPrüfen").Checked = true;
				Ui.Feld<ComboBox>(form, "cbJtlMandant").SelectedIndex = 0;
				Assert.True(Ui.Feld<RadioButton>(form, "RadioJtlBelegartRechnung").Enabled);
				Assert.False(Ui.Feld<RadioButton>(form, "RadioJtlBelegartRechnungskorrektur").Enabled);
				Ui.Feld<RadioButton>(form, "RadioJtlBelegartRechnung").Checked = true;
				// The period covers January 2024 only.
				Ui.Feld<DateTimePicker>(form, "PickerJtlZeitraumVon").Value = new DateTime(2024, 1, 1);
				Ui.Feld<DateTimePicker>(form, "PickerJtlZeitraumBis").Value = new DateTime(2024, 1, 31);

				// No answers the message box raised by the check; its caption is the sign below
				// that the check has finished.
				using var antworten = Ui.Antworte(DialogResult.No);
				Ui.Feld<Button>(form, "ButtonCheckNummern").PerformClick();
				await Ui.Until(() => antworten.Titel.Count > 0);
				// Numbers are compared by their parsed part: 1003 is missing in JTL, 1004 is
				// missing in ecoDMS, and 1002 is listed with its wrong ecoDMS date.
				Assert.Equal(new[] { "1003" }, Ui.Feld<ListBox>(form, "ListBoxJtlFehlende").Items.Cast<string>());
				Assert.Equal(new[] { "1002 (RE2024-1002) (Falsch Klassifiziert: 2024-02-03)", "1004 (RE2024-1004)" }, Ui.Feld<ListBox>(form, "ListBoxFehlendeBelege").Items.Cast<string>());
				Assert.StartsWith("Fehlen in Jtl: 1 | Fehlen in ecoDMS: 1/3", Ui.Feld<ToolStripStatusLabel>(form, "statusGeneral").Text);

				using var controller = await _eco.Controller();
				// GeneriereBericht is private and needs the last results, the server settings and
				// an open controller.
				var bericht = (List<TextBlock>)Ui.Rufe(form, "GeneriereBericht", Ui.Feld<List<ExportResult>>(form, "_lastExportResults"), form._config.EcoDmsServer[0], controller);
				var zeilen = bericht.SelectMany(x => x.Lines).Select(x => x.Text).ToList();
				Assert.Contains("Mandant: Shop", zeilen);
				Assert.Contains($"Sql-Server: 127.0.0.1,{_jtl.Server.Port}", zeilen);
				Assert.Contains("1004 (RE2024-1004)", zeilen);
				form.Hide();
			});
		}

		[Fact]
		public void A_Mandant_whose_servers_cannot_be_reached_shows_the_error()
		{
			Ui.Run(async () =>
			{
				// First case: a port with no ecoDMS server; second: the right ecoDMS server but a
				// wrong JTL password; each must show its own caption.
				foreach (var (config, titel) in new[] { (Konfiguration(EcoDmsStandIn.FreierPort()), "Fehler beim ecoDMS Server"), (Konfiguration(_eco.Server.Port, "falsch"), "Fehler beim Jtl Server") })
				{
					var form = new CheckNumbersForm(config);
					form.Show();
					Ui.Feld<CheckBox>(form, "CheckBoxJTLPrüfen").Checked = true;
					Ui.Feld<ComboBox>(form, "cbJtlMandant").SelectedIndex = 0;
					Ui.Feld<RadioButton>(form, "RadioJtlBelegartRechnung").Checked = true;
					var pruefen = Ui.Feld<Button>(form, "ButtonCheckNummern");
					var text = pruefen.Text;
					using var antworten = Ui.Antworte(DialogResult.OK);
					pruefen.PerformClick();
					await Ui.Until(() => antworten.Titel.Count > 0);
					Assert.Equal(titel, antworten.Titel.Single());
					// A failed check leaves the result list empty.
					Assert.Empty(Ui.Feld<ListBox>(form, "ListBoxFehlendeBelege").Items);
					// The check can be started again.
					await Ui.Until(() => pruefen.Enabled);
					Assert.Equal(text, pruefen.Text);
					form.Hide();
				}
			});
		}

		[Fact]
		public void Leaving_a_connection_field_fills_the_templates()
		{
			Ui.Run(() =>
			{
				var mandant = new JtlMandantenSettings();
				var verbindung = _jtl.Verbindung();
				Ui.Feld<TextBox>(mandant, "tbJtlServer").Text = verbindung.Server;
				Ui.Feld<TextBox>(mandant, "tbJtlDatabase").Text = verbindung.Database;
				Ui.Feld<TextBox>(mandant, "tbJtlUsername").Text = verbindung.Username;
				Ui.Feld<TextBox>(mandant, "tbJtlPassword").Text = verbindung.Password;
				// Calls what leaving a connection field does, which loads the templates from JTL.
				Ui.Rufe(mandant, "TestJtlServer");
				var vorlagen = Ui.Feld<ComboBox>(Ui.Feld<JtlDokumentSettings>(mandant, "jtlRechnungskorrekturDokument"), "cbExportVorlage");
				// The Rechnungskorrektur document's box holds all three templates, the Rechnung
				// ones included.
				Assert.Equal(new[] { "Rechnung Standard", "Rechnung ohne Logo", "Rechnungskorrektur Standard" }, vorlagen.Items.Cast<KeyValuePair<int, string>>().Select(x => x.Value));
				return Task.CompletedTask;
			});
		}

		[Fact]
		public void GetJtlBelege_keeps_to_the_period_and_the_document_type()
		{
			// Credit note 50 is created late on 31 March and edited on 2 April, 51 has both dates
			// at the start of 1 April, and 52 lies in February.
			_jtl.Server.Ausführen("INSERT INTO dbo.tgutschrift VALUES (50, 'GU2023-77', '2023-03-31 23:59:00', '2023-04-02 10:00:00'), (51, 'GU2023-78', '2023-04-01 00:00:00', '2023-04-01 00:00:00'), (52, 'GU2023-76', '2023-02-28 12:00:00', '2023-02-28 12:00:00')");
			var db = new JtlDatabase(_jtl.Verbindung());
			var maerz = new JtlFilter { Von = new DateTime(2023, 3, 1), Bis = new DateTime(2023, 3, 31) };
			// By creation date only 50 falls in March; 77 is the trailing number of its
			// Belegnummer.
			var beleg = Assert.Single(db.GetJtlBelege(ExportTyp.Rechnungskorrektur, maerz));
			Assert.Equal(("GU2023-77", 77, new DateTime(2023, 3, 31, 23, 59, 0)), (beleg.Belegnummer, beleg.ParsedBelegnummer, beleg.Erstellt));
			// The March credit note is not returned for the Rechnung type.
			Assert.Empty(db.GetJtlBelege(ExportTyp.Rechnung, maerz));
			// With Bearbeitete only 50 comes back, whose second date differs from its first and
			// lies in April; 51, with equal dates on 1 April, does not.
			var april = new JtlFilter { Von = new DateTime(2023, 4, 1), Bis = new DateTime(2023, 4, 30), Bearbeitete = true };
			Assert.Equal("GU2023-77", Assert.Single(db.GetJtlBelege(ExportTyp.Rechnungskorrektur, april)).Belegnummer);
			// The trailing number is parsed, so "0815" gives 815, and text without a number gives
			// 0.
			Assert.Equal(815, JtlDatabase.ParseBelegnummer("RE2024-0815"));
			Assert.Equal(0, JtlDatabase.ParseBelegnummer("ohne Nummer"));
		}

		[Fact]
		public void A_connection_that_fails_is_reported()
		{
			var falsch = new JtlDatabase(_jtl.Verbindung("falsch"));
			Assert.False(falsch.CanConnect());
			// CanConnect reports a failed login as false, while GetVorlagen lets the SqlException
			// through.
			Assert.Throws<SqlException>(() => falsch.GetVorlagen());
			Assert.True(new JtlDatabase(_jtl.Verbindung()).CanConnect());
		}
	}
}
