/*
 * Drives SettingsForm on the shared GUI thread against the ecoDMS stub server: server layers
 * loading their lists, Mandanten following server indexes, validation blocking a save, SMTP test
 * mails and the scheduled task. Each test instance redirects the static BasePath to its own temp
 * folder, so Load and SettingsPath see only what that test saved. Saving goes through the private
 * Speichern, which shows a message box; Ui.Antworte answers it, and the helpers wait for its
 * caption before the test goes on.
 */
using System.Windows.Forms;
using ecoDMS.Library;
using RechnungsChecker.Core;
using SmtpServer;
using Xunit;

namespace RechnungsChecker.Tests
{
	public class SettingsFormTests : IClassFixture<EcoDmsStandIn>, IDisposable
	{
		private readonly EcoDmsStandIn _eco;
		private readonly string _alterPfad = RechnungsCheckerConfiguration.BasePath;
		private readonly string _ordner = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N"));

		public SettingsFormTests(EcoDmsStandIn eco)
		{
			_eco = eco;
			RechnungsCheckerConfiguration.BasePath = _ordner;
		}

		public void Dispose() => RechnungsCheckerConfiguration.BasePath = _alterPfad;

		private static T F<T>(object o, string name) => Ui.Feld<T>(o, name);

		/// <summary>
		/// Speichern returns whether saving succeeded; waiting for a caption makes sure its message
		/// box has been shown and answered before the caller checks Titel.
		/// </summary>
		private static async Task<bool> Speichern(SettingsForm form, Ui.Antworter antworten)
		{
			var ok = await (Task<bool>)Ui.Rufe(form, "Speichern");
			await Ui.Until(() => antworten.Titel.Count > 0);
			return ok;
		}

		/// <summary>
		/// Adds a server layer filled with the fixture server's connection, then lets CheckServer
		/// load its fields, document types and folders so callers can pick from them.
		/// </summary>
		private async Task<EcoDmsServerSettings> NeuerServer(SettingsForm form)
		{
			Klicke(form, "tpEcoDms", "btnAddEcoDms");
			// The new layer is taken as the last one, after any servers added before.
			var layer = form.EcoLayers.GetLayers().Last();
			F<TextBox>(layer, "tbServer").Text = "127.0.0.1";
			F<TextBox>(layer, "tbPort").Text = _eco.Server.Port.ToString();
			F<TextBox>(layer, "tbUsername").Text = EcoDmsStandIn.Benutzer;
			F<TextBox>(layer, "tbPassword").Text = EcoDmsStandIn.Passwort;
			// What leaving a connection field does.
			await (Task)Ui.Rufe(layer, "CheckServer");
			return layer;
		}

		/// <summary>
		/// Shows the button's tab, as a user does before clicking it.
		/// </summary>
		private static void Klicke(SettingsForm form, string tab, string button)
		{
			F<TabControl>(form, "tcTabs").SelectedTab = F<TabPage>(form, tab);
			F<Button>(form, button).PerformClick();
		}

		/// <summary>
		/// Picks the first item for which passt is true; First throws when none matches, failing
		/// the test.
		/// </summary>
		private static void Waehle<T>(ComboBox cb, Func<T, bool> passt) => cb.SelectedItem = cb.Items.Cast<T>().First(passt);

		[Fact]
		public void EcoDms_servers_load_their_lists_are_saved_shown_again_and_removed()
		{
			Ui.Run(async () =>
			{
				var form = new SettingsForm(new RechnungsCheckerConfiguration());
				form.Show();
				var layer = await NeuerServer(form);
				// Belegnummer is found by its display value; its key dyn_0_1 is selected next.
				Assert.Contains(F<ComboBox>(layer, "cbBelegnummer").Items.Cast<KeyValuePair<string, string>>(), x => x.Value == "Belegnummer");
				Waehle<KeyValuePair<string, string>>(F<ComboBox>(layer, "cbBelegnummer"), x => x.Key == "dyn_0_1");
				Waehle<EcoDMSDokumentenartenCL>(F<ComboBox>(layer, "cbDokumentenart"), x => x.Name == "Bericht");
				Waehle<EcoDMSOrdnerCL>(F<ComboBox>(layer, "cbOrdner"), x => x.OId == "2");
				using (var antworten = Ui.Antworte(DialogResult.OK))
					Assert.True(await Speichern(form, antworten));
				form.Hide();

				var gespeichert = RechnungsCheckerConfiguration.Load().EcoDmsServer.Single();
				// Choosing Bericht and folder 2 saves document type 3 and folder oid 2.
				Assert.Equal(("dyn_0_1", 3, "2"), (gespeichert.Belegnummernfeld, gespeichert.ArchivierungDokumentenart, gespeichert.ArchivierungOrdnerOid));

				var wieder = new SettingsForm(RechnungsCheckerConfiguration.Load());
				wieder.Show();
				// Selecting the entry shows its layer, which loads its lists asynchronously; the
				// wait on cbOrdner lets them arrive before the selections are read.
				F<ListBox>(wieder, "lbEcoDms").SelectedIndex = 0;
				var geladen = wieder.EcoLayers.GetLayers().Single();
				await Ui.Until(() => F<ComboBox>(geladen, "cbOrdner").SelectedItem != null);
				Assert.Equal("Bericht", ((EcoDMSDokumentenartenCL)F<ComboBox>(geladen, "cbDokumentenart").SelectedItem).Name);
				Assert.Equal("Belegnummer", ((KeyValuePair<string, string>)F<ComboBox>(geladen, "cbBelegnummer").SelectedItem).Value);

				Klicke(wieder, "tpEcoDms", "btnRemoveEcoDms");
				Assert.Empty(wieder.EcoLayers.GetLayers());
				// GetSettings reflects the removal at once, without saving.
				Assert.Empty(wieder.GetSettings().EcoDmsServer);
				wieder.Hide();
			});
		}

		[Fact]
		public void A_Mandant_follows_the_servers_fills_its_documents_and_is_saved()
		{
			Ui.Run(async () =>
			{
				var form = new SettingsForm(new RechnungsCheckerConfiguration());
				form.Show();
				await NeuerServer(form);
				Klicke(form, "tpJtl", "btnAddMandant");
				var mandant = form.JtlLayers.GetLayers().Single();
				var server = F<ComboBox>(mandant, "cbEcoServer");
				// Entries read "[n] name (host:port)" with n counted from 1, while EcoServer
				// stores the index from 0.
				Assert.Equal(new[] { $"[1] Neuer ecoDMS Server (127.0.0.1:{_eco.Server.Port})" }, server.Items.Cast<string>());

				await NeuerServer(form);
				// Adding a second server updates the box of the existing Mandant.
				Assert.Equal(2, server.Items.Count);
				server.SelectedIndex = 1;
				var rechnung = F<JtlDokumentSettings>(mandant, "jtlRechnungsDokument");
				// Choosing a server loads its lists into the document settings; cbStatus becomes
				// enabled once they have arrived.
				await Ui.Until(() => F<ComboBox>(rechnung, "cbStatus").Enabled);
				// The attribute grid lists the server's fields by name.
				Assert.Contains(F<DataGridView>(rechnung, "dgvAttributeSelection").Rows.Cast<DataGridViewRow>(), r => r.Cells[0].Value.ToString() == "Quelle");
				Waehle<EcoDMSDokumentenartenCL>(F<ComboBox>(rechnung, "cbDokumentenart"), x => x.Name == "Rechnung");
				Waehle<EcoDMSOrdnerCL>(F<ComboBox>(rechnung, "cbOrdner"), x => x.OId == "1.1");
				var gespeichert = form.GetSettings().Mandanten.Single();
				// GetSettings reads the current choices, Rechnung type 1 in folder 1.1, and the
				// second document keeps its Rechnungskorrektur type.
				Assert.Equal((1, "1.1"), (gespeichert.GetDokument(ExportTyp.Rechnung).Dokumentenart, gespeichert.GetDokument(ExportTyp.Rechnung).OrdnerOid));
				Assert.Equal(ExportTyp.Rechnungskorrektur, gespeichert.Dokumente[1].Typ);
				var ordner = F<ComboBox>(rechnung, "cbOrdner");
				// Counted now to show later that reloading does not list a folder twice.
				var ordnerAnzahl = ordner.Items.Count;
				// Showing another Mandant and this one again keeps the chosen server.
				Klicke(form, "tpJtl", "btnAddMandant");
				F<ListBox>(form, "lbMandanten").SelectedIndex = 0;
				Assert.Equal(1, server.SelectedIndex);

				F<ListBox>(form, "lbEcoDms").SelectedIndex = 0;
				// Removing server 0 moves the chosen second server to index 0, both in the box and
				// in the saved EcoServer.
				Klicke(form, "tpEcoDms", "btnRemoveEcoDms");
				Assert.Single(server.Items);
				Assert.Equal(0, server.SelectedIndex);
				Assert.Equal(0, form.GetSettings().Mandanten[0].EcoServer);
				// The server, now first, is loaded into the documents again without listing a folder twice.
				await Ui.Until(() => ordner.SelectedItem == null);
				Assert.Equal(ordnerAnzahl, ordner.Items.Count);
				form.Hide();
			});
		}

		[Fact]
		public void A_saved_Mandant_without_connection_follows_its_server_when_an_earlier_one_is_removed()
		{
			Ui.Run(async () =>
			{
				var config = new RechnungsCheckerConfiguration();
				foreach (var name in new[] { "Erster", "Zweiter" })
					config.EcoDmsServer.Add(new ecoDMSServer { Name = name, Verbindungseinstellungen = new IxnotorLibrary.ServerSettings { Server = "127.0.0.1", Port = _eco.Server.Port, Username = EcoDmsStandIn.Benutzer, Password = EcoDmsStandIn.Passwort } });
				// EcoServer 1 points at Zweiter.
				config.Mandanten.Add(new JtlMandant { Name = "Shop", EcoServer = 1 });
				var form = new SettingsForm(config);
				form.Show();
				F<ListBox>(form, "lbEcoDms").SelectedIndex = 0;
				// Erster is removed before the Mandant's layer is shown.
				Klicke(form, "tpEcoDms", "btnRemoveEcoDms");

				F<TabControl>(form, "tcTabs").SelectedTab = F<TabPage>(form, "tpJtl");
				F<ListBox>(form, "lbMandanten").SelectedIndex = 0;
				var mandant = form.JtlLayers.GetLayers().Single();
				Assert.Equal("Shop", mandant.DisplayName);
				Assert.Equal("[1] Zweiter (127.0.0.1:" + _eco.Server.Port + ")", F<ComboBox>(mandant, "cbEcoServer").SelectedItem);
				// The form's settings shift the index to 0, while the config passed in still holds
				// 1.
				Assert.Equal(0, form.GetSettings().Mandanten.Single().EcoServer);
				Assert.Equal(1, config.Mandanten.Single().EcoServer);
				form.Hide();
				await Task.CompletedTask;
			});
		}

		[Fact]
		public void No_more_than_100_Mandanten_are_licensed()
		{
			Ui.Run(async () =>
			{
				var config = new RechnungsCheckerConfiguration();
				// 99 existing plus one added reach 100; the next add shows the license dialog and
				// adds nothing.
				for (var i = 0; i < 99; i++)
					config.Mandanten.Add(new JtlMandant { Name = "M" + i });
				var form = new SettingsForm(config);
				form.Show();
				using var antworten = Ui.Antworte(DialogResult.OK);
				Klicke(form, "tpJtl", "btnAddMandant");
				Assert.Equal(100, form.JtlLayers.GetLayers().Count);
				Klicke(form, "tpJtl", "btnAddMandant");
				await Ui.Until(() => antworten.Titel.Count > 0);
				Assert.Equal("Neue Lizenz aktivieren", antworten.Titel.Single());
				Assert.Equal(100, form.JtlLayers.GetLayers().Count);
				form.Hide();
			});
		}

		[Fact]
		public void Smtp_fields_are_required_when_mails_are_sent_and_the_test_mail_arrives()
		{
			Ui.Run(async () =>
			{
				var form = new SettingsForm(new RechnungsCheckerConfiguration());
				form.Show();
				// With mails switched on, saving with empty SMTP fields must fail and write no
				// settings file.
				F<CheckBox>(form, "chkSendMails").Checked = true;
				using (var antworten = Ui.Antworte(DialogResult.OK))
				{
					Assert.False(await Speichern(form, antworten));
					Assert.Equal("Fehler beim Speichern der Einstellungen", antworten.Titel.Single());
				}
				// GetChildErrors gathers the validation messages of the form's controls.
				Assert.Contains("Es muss ein Email Server angegeben werden!", Validation.Validation.GetChildErrors(form));
				Assert.False(File.Exists(RechnungsCheckerConfiguration.SettingsPath));

				// The stub writes each mail it receives as a file in its folder, read below.
				using var smtp = new SmtpStubServer(EcoDmsStandIn.FreierPort(), Path.Combine(_ordner, "mails"));
				smtp.Start();
				F<TextBox>(form, "TextBoxSmtpServer").Text = "127.0.0.1";
				F<NumericUpDown>(form, "NumericSmtpPort").Value = smtp.Port;
				F<TextBox>(form, "TextBoxSmtpEmail").Text = "checker@example.org";
				F<TextBox>(form, "TextBoxSmtpUser").Text = "checker";
				F<TextBox>(form, "TextBoxSmtpPasswort").Text = "pw";
				F<TextBox>(form, "TextBoxSmtpEmpfänger").Text = "buchhaltung@example.org";
				using (var antworten = Ui.Antworte(DialogResult.OK))
				{
					Klicke(form, "tpSmtp", "ButtonTestSmtp");
					await Ui.Until(() => antworten.Titel.Count > 0);
					Assert.Equal("SMTP-Test erfolgreich", antworten.Titel.Single());
				}
				var mail = File.ReadAllText(Directory.GetFiles(smtp.Ordner).Single());
				Assert.Contains("buchhaltung@example.org", mail);
				Assert.Contains("Testmail vom RechnungsChecker", mail);

				// A fresh free port has no listener, so the test mail fails.
				F<NumericUpDown>(form, "NumericSmtpPort").Value = EcoDmsStandIn.FreierPort();
				using (var antworten = Ui.Antworte(DialogResult.OK))
				{
					Klicke(form, "tpSmtp", "ButtonTestSmtp");
					await Ui.Until(() => antworten.Titel.Count > 0);
					Assert.Equal("Fehler beim SMTP-Mailversand", antworten.Titel.Single());
				}

				// Saving still succeeds after the failed test mail because all fields are valid.
				using (var antworten = Ui.Antworte(DialogResult.OK))
					Assert.True(await Speichern(form, antworten));
				Assert.Equal("buchhaltung@example.org", RechnungsCheckerConfiguration.Load().MailServerSettings.Recipient);
				form.Hide();
			});
		}

		[Fact]
		public void ScanInput_needs_a_folder()
		{
			Ui.Run(async () =>
			{
				var form = new SettingsForm(new RechnungsCheckerConfiguration());
				form.Show();
				F<RadioButton>(form, "rbtnArchivierungScaninput").Checked = true;
				using (var antworten = Ui.Antworte(DialogResult.OK))
					Assert.False(await Speichern(form, antworten));
				Assert.Contains("Wenn ScanInput als Archivierung ausgewählt ist, muss ein Pfad angegeben werden!", Validation.Validation.GetChildErrors(form));

				// The ScanInput path is read from the label's text when saving.
				F<Label>(form, "lblPathScaninput").Text = "/srv/scaninput";
				RechnungsCheckerConfiguration gemeldet = null;
				// KonfigurationUpdated hands the saved configuration to its subscribers.
				form.KonfigurationUpdated += (o, k) => gemeldet = k;
				using (var antworten = Ui.Antworte(DialogResult.OK))
					Assert.True(await Speichern(form, antworten));
				Assert.Equal(ArchivierungsMethode.Scaninput, gemeldet.JtlArchivierungsMethode);
				Assert.Equal("/srv/scaninput", RechnungsCheckerConfiguration.Load().ScanInputPath);
				form.Hide();
			});
		}

		[Fact]
		public void An_invalid_server_is_refused_with_the_list_of_errors()
		{
			Ui.Run(async () =>
			{
				var form = new SettingsForm(new RechnungsCheckerConfiguration());
				form.Show();
				var layer = await NeuerServer(form);
				// A non-numeric port makes the layer invalid, which refuses the save.
				F<TextBox>(layer, "tbPort").Text = "x";
				using (var antworten = Ui.Antworte(DialogResult.OK))
				{
					Assert.False(await Speichern(form, antworten));
					Assert.Equal("Fehler beim Speichern der Einstellungen", antworten.Titel.Single());
				}
				Assert.False(layer.Valid);
				Assert.False(File.Exists(RechnungsCheckerConfiguration.SettingsPath));
				form.Hide();
			});
		}

		[Fact]
		public void Scheduling_registers_the_daily_task_once()
		{
			var aufgaben = Path.Combine(_ordner, "aufgaben");
			// Set before the form runs; the folder named here is checked afterwards for task
			// files.
			Environment.SetEnvironmentVariable("TASKSCHEDULER_STUB_DIR", aufgaben);
			Ui.Run(async () =>
			{
				var form = new SettingsForm(new RechnungsCheckerConfiguration());
				form.Show();
				var planen = F<Button>(form, "ButtonAddToTaskScheduler");
				// SelectTimeForm is answered with OK, while Bearbeite takes over the user dialog.
				using (var antworten = Ui.Antworte(DialogResult.OK, "SelectTimeForm"))
				{
					// The assignment inside the comparison sets Abort and yields true, so the
					// Antworter skips its default answer for that form and no task is created.
					antworten.Bearbeite = f => f is UserPasswordForm && (f.DialogResult = DialogResult.Abort) == DialogResult.Abort;
					planen.PerformClick();
				}
				Assert.False(Directory.Exists(aufgaben) && Directory.GetFiles(aufgaben).Length > 0);

				using (var antworten = Ui.Antworte(DialogResult.OK))
				{
					// This time the time dialog's own button and the filled user fields are used;
					// any other dialog falls back to the OK answer.
					antworten.Bearbeite = f =>
					{
						if (f is SelectTimeForm)
							F<Button>(f, "ButtonAccept").PerformClick();
						else if (f is UserPasswordForm)
						{
							F<TextBox>(f, "TextBoxBenutzername").Text = "planer";
							F<TextBox>(f, "TextBoxPasswort").Text = "geheim";
							F<Button>(f, "ButtonÜbernehmen").PerformClick();
						}
						else
							return false;
						return true;
					};
					planen.PerformClick();
					// PerformClick returns only after the modal dialogs have closed, so the
					// caption is already recorded.
					Assert.Equal("Automatische Aufgabe angelegt", antworten.Titel.Single());
				}
				var aufgabe = new Microsoft.Win32.TaskScheduler.TaskService().GetTask("Automatischer JTL Rechnungs export");
				Assert.Equal("planer", aufgabe.Definition.Principal.UserId);
				// The daily trigger starts today at 23:00.
				Assert.Equal(DateTime.Today.AddHours(23), aufgabe.Definition.Triggers.Single().StartBoundary);
				Assert.EndsWith(Path.Combine("RechnungsExporter", "RechnungsExporter.exe"), ((Microsoft.Win32.TaskScheduler.ExecAction)aufgabe.Definition.Actions.Single()).Path);

				using (var antworten = Ui.Antworte(DialogResult.OK))
				{
					// A second click finds the task by its name and does not add it again.
					planen.PerformClick();
					Assert.Equal("Automatische Aufgabe bereits vorhanden", antworten.Titel.Single());
				}
				form.Hide();
				await Task.CompletedTask;
			});
		}
	}
}
