using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using ecoDMS.Library;
using RechnungsChecker.Core;
using Xunit;

namespace RechnungsChecker.Tests
{
	public class CheckNumbersFormTests : IClassFixture<EcoDmsStandIn>, IDisposable
	{
		private readonly EcoDmsStandIn _eco;
		/// <summary>
		/// Read when the instance is built, before the constructor replaces the path, so it holds
		/// the value Dispose must restore.
		/// </summary>
		private readonly string _alterPfad = RechnungsCheckerConfiguration.BasePath;

		public CheckNumbersFormTests(EcoDmsStandIn eco)
		{
			_eco = eco;
			RechnungsCheckerConfiguration.BasePath = Path.Combine(Path.GetTempPath(), "rc-" + Guid.NewGuid().ToString("N"));
		}

		public void Dispose() => RechnungsCheckerConfiguration.BasePath = _alterPfad;

		private async Task<RechnungsCheckerConfiguration> KonfigurationMitBelegen(params string[] nummern)
		{
			using var c = await _eco.Controller();
			foreach (var nummer in nummern)
			{
				var datei = Path.Combine(Path.GetTempPath(), nummer + ".pdf");
				File.WriteAllText(datei, "%PDF " + nummer);
				await c.UploadFileAsync(datei, new Dictionary<string, string> { ["dyn_0_1"] = nummer, ["docart"] = "1", ["folder"] = "1.1" }, new(), new());
			}
			var config = new RechnungsCheckerConfiguration();
			config.EcoDmsServer.Add(new ecoDMSServer { Name = "Eco", Belegnummernfeld = "dyn_0_1", StandardOrdnerOid = "1.1", Verbindungseinstellungen = new IxnotorLibrary.ServerSettings { Server = "127.0.0.1", Port = _eco.Server.Port, Username = EcoDmsStandIn.Benutzer, Password = EcoDmsStandIn.Passwort } });
			await config.SaveAsync();
			// The program starts with the saved configuration.
			return RechnungsCheckerConfiguration.Load();
		}

		[Fact]
		public void Manual_check_lists_the_missing_numbers_and_prints_the_report()
		{
			Ui.Run(async () =>
			{
				// MC-1, MC-2 and MC-5 under the prefix MC- leave 3 and 4 missing.
				var form = new CheckNumbersForm(await KonfigurationMitBelegen("MC-1", "MC-2", "MC-5"));
				form.Show();
				var server = Ui.Feld<ComboBox>(form, "cbEcoServers");
				var art = Ui.Feld<ComboBox>(form, "ComboBoxDokumentenArt");
				var pruefen = Ui.Feld<Button>(form, "ButtonCheckNummern");
				// No server is chosen yet, so the check can't start.
				Assert.False(pruefen.Enabled);

				server.SelectedIndex = 0;
				// The test waits until, after the server is chosen, the document types are enabled
				// and a folder is selected.
				await Ui.Until(() => art.Enabled && Ui.Feld<ComboBox>(form, "ComboBoxOrdner").SelectedItem != null);
				// Clearing the document type disables the button again, so the button needs a
				// server, a type and a prefix together.
				art.SelectedIndex = -1;
				Assert.False(pruefen.Enabled);
				art.SelectedItem = art.Items.Cast<EcoDMSDokumentenartenCL>().Single(x => x.Name == "Rechnung");
				Ui.Feld<TextBox>(form, "TextBoxPrefix").Text = "MC-";
				Assert.True(pruefen.Enabled);

				// The question shown after the check is answered with No, and its title is waited
				// for, since the check finishes asynchronously.
				using var antworten = Ui.Antworte(DialogResult.No);
				pruefen.PerformClick();
				await Ui.Until(() => antworten.Titel.Count > 0);
				Assert.Equal("Bericht Drucken?", antworten.Titel.Single());
				Assert.Equal(new[] { "3", "4" }, Ui.Feld<ListBox>(form, "ListBoxFehlendeBelege").Items.Cast<string>());
				// Two missing numbers out of a total of 3 gives two thirds. The expected text
				// formats 2/3 with P1 in the current culture instead of hard-coding the
				// percentage.
				Assert.Equal("Fehlen in ecoDMS: 2/3 (" + (2 / 3.0).ToString("P1") + ")", Ui.Feld<ToolStripStatusLabel>(form, "statusGeneral").Text);

				// The report that "Bericht drucken?" prints, drawn page by page.
				using var controller = await _eco.Controller();
				// Calls the form's report builder directly with the last results, the first
				// configured server and a fresh controller.
				var bericht = (List<TextBlock>)Ui.Rufe(form, "GeneriereBericht", Ui.Feld<List<ExportResult>>(form, "_lastExportResults"), form._config.EcoDmsServer[0], controller);
				var zeilen = bericht.SelectMany(x => x.Lines).Select(x => x.Text).ToList();
				// The folder line gives the path built from the names of folders 1 and 1.1, then
				// the Oid itself.
				Assert.Contains("Ordner: Buchhaltung/Ausgangsrechnungen (Oid: 1.1)", zeilen);
				Assert.Contains("Präfix: MC-", zeilen);
				Assert.Equal(2, zeilen.Count(x => x.StartsWith("Fehlen in ecoDMS: 2/3")));
				var printer = new Printer(bericht);
				// The same report needs more than one page at 300 pixels high and fits on one page
				// at 3000.
				Assert.True(Seiten(printer, 300) > 1);
				Assert.Equal(1, Seiten(printer, 3000));
				form.Hide();
			});
		}

		/// <summary>
		/// Counts pages by drawing into a 600-wide bitmap of the given height with a 20-pixel
		/// margin, so at 300 the margin box is 560 by 260. Each round gets new PrintPageEventArgs,
		/// since DrawPage sets HasMorePages on them. The cap of 10 keeps a printer that never
		/// reports its end from looping forever.
		/// </summary>
		private static int Seiten(Printer printer, int hoehe)
		{
			using var bild = new Bitmap(600, hoehe);
			using var g = Graphics.FromImage(bild);
			var seiten = 0;
			PrintPageEventArgs e;
			do
			{
				e = new PrintPageEventArgs(g, new Rectangle(20, 20, 560, hoehe - 40), new Rectangle(0, 0, 600, hoehe), new PageSettings());
				printer.DrawPage(e);
				seiten++;
			} while (e.HasMorePages && seiten < 10);
			return seiten;
		}

		[Fact]
		public void A_server_that_cannot_be_reached_leaves_the_lists_disabled()
		{
			Ui.Run(async () =>
			{
				var config = new RechnungsCheckerConfiguration();
				// The test expects nothing to answer on the port from FreierPort, so the
				// connection fails.
				config.EcoDmsServer.Add(new ecoDMSServer { Name = "Weg", Belegnummernfeld = "dyn_0_1", Verbindungseinstellungen = new IxnotorLibrary.ServerSettings { Server = "127.0.0.1", Port = EcoDmsStandIn.FreierPort(), Username = "a", Password = "b" } });
				var form = new CheckNumbersForm(config);
				form.Show();
				Ui.Feld<ComboBox>(form, "cbEcoServers").SelectedIndex = 0;
				// After the failed connection the document type list ends up disabled, and the
				// check button stays off with it.
				await Ui.Until(() => !Ui.Feld<ComboBox>(form, "ComboBoxDokumentenArt").Enabled);
				Assert.False(Ui.Feld<Button>(form, "ButtonCheckNummern").Enabled);
				form.Hide();
			});
		}

		[Fact]
		public void Help_shows_the_about_box_and_opens_the_manual_beside_the_program()
		{
			// A shell script named xdg-open is made executable and put first on PATH. It writes
			// its first argument to geoeffnet.txt, so the test can read which path the help menu
			// asked to open. The ":" separator and sh tie this test to Unix-like systems.
			var bin = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "opener-" + Guid.NewGuid().ToString("N"))).FullName;
			var protokoll = Path.Combine(bin, "geoeffnet.txt");
			File.WriteAllText(Path.Combine(bin, "xdg-open"), $"#!/bin/sh\necho \"$1\" > {protokoll}\n");
			System.Diagnostics.Process.Start("chmod", $"+x {bin}/xdg-open").WaitForExit();
			var pfad = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", bin + ":" + pfad);
			var texte = new List<string>();
			try
			{
				Ui.Run(() =>
				{
					using var form = new CheckNumbersForm(new RechnungsCheckerConfiguration());
					using (var antworten = Ui.Antworte(DialogResult.OK, nameof(AboutBox)))
					{
						// Collects the texts of the controls inside the about box's first control
						// while the box is shown.
						antworten.Bearbeite = dialog =>
						{
							if (dialog is AboutBox about)
								texte.AddRange(about.Controls[0].Controls.Cast<Control>().Select(x => x.Text));
							return false;
						};
						Ui.Feld<ToolStripMenuItem>(form, "MenuAboutButton").PerformClick();
					}
					Ui.Feld<ToolStripMenuItem>(form, "HandbuchMenuItem").PerformClick();
					return Task.CompletedTask;
				});
				Assert.Contains("RechnungsChecker", texte);
				Assert.Contains($"Version {typeof(AboutBox).Assembly.GetName().Version}", texte);
				// The script runs as its own process, so the file is polled for up to 50 rounds of
				// 100 ms, five seconds in all.
				for (var i = 0; i < 50 && !File.Exists(protokoll); i++)
					Thread.Sleep(100);
				Assert.Equal(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Handbuch.pdf"), File.ReadAllText(protokoll).Trim());
			}
			finally
			{
				// PATH belongs to the whole test process, so it is restored even when an assertion
				// fails.
				Environment.SetEnvironmentVariable("PATH", pfad);
			}
		}
	}
}
