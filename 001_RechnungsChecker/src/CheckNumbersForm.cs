/*
 * Finds gaps in document number series, either in ecoDMS alone from the manual settings or by
 * reading a JTL Mandant's invoices or invoice corrections and looking each one up in ecoDMS. The
 * constructor and LoadSettings fill the date pickers and server lists from the configuration, and
 * CheckEcoServerSelection then loads document types and folders from the chosen ecoDMS server.
 * ButtonCheckNummern_Click chooses CheckNormal or CheckJtl according to CheckBoxJTLPrüfen and
 * stores their results in _lastExportResults. It shows those results in the status bar and can
 * print them through PrintBericht and GeneriereBericht, which read the same results and the
 * current control state. The check button is enabled only while IsFormValid holds;
 * ValidationControl_ValueChanged and CheckEnabled re-evaluate it.
 */
using ecoDMS.Library;
using IxnotorLibrary.Erweiterungen;
using RechnungsChecker.Core;
using RechnungsChecker.Core.Jtl;
using Serilog;
using System.Drawing.Printing;

namespace RechnungsChecker
{
    public partial class CheckNumbersForm : Form
    {
        /// <summary>
        /// Composite format strings with numbered placeholders for string.Format; MISSING_RELATIVE
        /// takes three arguments, the others one or two.
        /// </summary>
        public const string MISSING_RELATIVE = "Es fehlen {0}/{1} Belege in {2}";
        public const string NONE_MISSING = "Es wurden keine fehlenden Belege in {0} gefunden";

        public const string MISSING = "Es fehlen {0} Belege in {1}";
        public const string NONE_FOUND = "Es wurden keine Belege in {0} gefunden";

        #region Properties
        /// <summary>
        /// Replaced whenever the settings dialog reports a new configuration. GetEcoSettings
        /// indexes EcoDmsServer by combo position, so this list's order must match the order in
        /// which LoadSettings added the server names.
        /// </summary>
        public RechnungsCheckerConfiguration _config { get; private set; }
        public List<string> FehlendeEcoDms { get; set; } = [];
        public List<string> FehlendeKlassifizierung { get; set; } = [];
        public List<string> FehlendeJtl { get; set; } = [];
        #endregion

        /// <summary>
        /// Results of the latest check; emptied at the start of every click and read by
        /// PrintBericht, so a report always describes the run just finished.
        /// </summary>
        List<ExportResult> _lastExportResults = [];

        /// <summary>
        /// The combo boxes get their drop-down width adjusted to their entries each time they open.
        /// </summary>
        public CheckNumbersForm(RechnungsCheckerConfiguration config)
        {
            InitializeComponent();
            cbEcoServers.DropDown += FormsExtension.AutoSizeComboBoxDropDown;
            cbJtlMandant.DropDown += FormsExtension.AutoSizeComboBoxDropDown;
            ComboBoxDokumentenArt.DropDown += FormsExtension.AutoSizeComboBoxDropDown;
            ComboBoxOrdner.DropDown += FormsExtension.AutoSizeComboBoxDropDown;

            // Must come before LoadSettings, because LoadSettings reads the field _config rather
            // than its parameter.
            _config = config;
            LoadSettings(_config);
            // Sets the group boxes and the button to match the initial checkbox state before the
            // form is shown.
            CheckEnabled();
        }

        #region Methods
        /// <summary>
        /// Resets both date ranges to the whole current month and refills the Mandant and server
        /// lists. For example, in a leap-year February the Bis pickers get the 29th. Changing
        /// picker values raises ValueChanged, which re-runs validation.
        /// </summary>
        public void LoadSettings(RechnungsCheckerConfiguration config)
        {
            PickerZeitraumVon.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            PickerZeitraumBis.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));

            PickerJtlZeitraumVon.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            PickerJtlZeitraumBis.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));


            cbJtlMandant.SetComboBoxSource(_config.Mandanten);
            // Server entries are stored only as display strings, so the selected entry cannot be
            // cast back to a server; GetEcoSettings uses the index instead.
            cbEcoServers.Items.Clear();
            foreach (ecoDMSServer ecoServer in _config.EcoDmsServer)
            {
                cbEcoServers.Items.Add(ecoServer.ToString());
            }
        }


        /// <summary>
        /// Only the controls of the active mode are checked. Dates are compared without their time,
        /// so Von and Bis on the same day pass whatever the clock time. Prefix, suffix, folder and
        /// Mandant are not required here; a missing Mandant is handled in the click handler.
        /// </summary>
        private bool IsFormValid()
        {
            if (!CheckBoxJTLPrüfen.Checked)
            {
                if (string.IsNullOrWhiteSpace(ComboBoxDokumentenArt.Text))
                    return false;

                if (PickerZeitraumVon.Value.Date > PickerZeitraumBis.Value.Date)
                    return false;
            }
            else
            {
                if (PickerJtlZeitraumVon.Value.Date > PickerJtlZeitraumBis.Value.Date)
                    return false;

                // At least one JTL document type must be chosen, because the click handler picks
                // the JTL document from these radios.
                if (!RadioJtlBelegartRechnung.Checked && !RadioJtlBelegartRechnungskorrektur.Checked)
                    return false;
            }

            return true;
        }
        #endregion

        #region Actions
        #region Eigenschaft geändert
        /// <summary>
        /// Wired to the document type combo, all four date pickers and both JTL radios, so any
        /// change there re-enables or disables the check button.
        /// </summary>
        private void ValidationControl_ValueChanged(object sender, EventArgs e)
        {
            ButtonCheckNummern.Enabled = IsFormValid();
        }
        #endregion
        #region Methods

        /// <summary>
        /// Both lists are cleared on every run so that results from the other mode do not remain
        /// visible.
        /// </summary>
        private void ClearLists()
        {
            ListBoxFehlendeBelege.Items.Clear();
            ListBoxJtlFehlende.Items.Clear();
        }

        /// <summary>
        /// Builds an ecoDMS filter from the manual controls, fetches matching documents, and lets
        /// ParseBelege find the gaps. When nothing is selected, the document type falls back to -1
        /// and the folder to Program._alleOrdner.
        /// </summary>
        private async Task<List<ExportResult>> CheckNormal(EcoDmsController ecoDmsController, string belegnummernFeld)
        {
            var results = new List<ExportResult>();

            ClearLists();

            var von = PickerZeitraumVon.Value;
            var bis = PickerZeitraumBis.Value;
            var dokumentenart = ComboBoxDokumentenArt.SelectedItem == null ? -1 : ((EcoDMSDokumentenartenCL)ComboBoxDokumentenArt.SelectedItem).Id;
            var ordnerOid = ComboBoxOrdner.SelectedItem == null ? Program._alleOrdner.OId : ((EcoDMSOrdnerCL)ComboBoxOrdner.SelectedItem).OId;
            var prefix = TextBoxPrefix.Text;
            var suffix = TextBoxSuffix.Text;

            var filter = new ecoDMSFilter()
            {
                Von = von,
                Bis = bis,
                Dokumentenart = dokumentenart,
                Belegnummernfeld = belegnummernFeld,
                OrdnerOid = ordnerOid
            };

            // Prefix and suffix go into the search only after ApplyTemplate, but ParseBelege below
            // receives them as typed.
            if (!string.IsNullOrWhiteSpace(prefix))
                filter.BelegnummernSuchen.Add(JtlDokument.ApplyTemplate(prefix));

            if (!string.IsNullOrWhiteSpace(suffix))
                filter.BelegnummernSuchen.Add(JtlDokument.ApplyTemplate(suffix));

            var ecoSearchService = new ecoDMSConnector(ecoDmsController);
            var ecoDokumente = await ecoSearchService.GetBelege(filter);

            // Three outcomes: gaps found, no gaps, or no documents at all; each adds exactly one
            // ExportResult.
            if (ecoDokumente.Count > 0)
            {
                var missingIds = ecoSearchService.ParseBelege(ecoDokumente, prefix, suffix, filter.Belegnummernfeld);
                foreach (var id in missingIds)
                {
                    ListBoxFehlendeBelege.Items.Add($"{id}");
                }

                // The Description texts are plain string literals, not interpolated, so the braces
                // reach ExportResult unchanged. Total is the number of documents found, not the
                // size of the number range.
                if (missingIds.Count > 0)
                    results.Add(new ExportResult() { Missing = missingIds.Select(x => new MissingBeleg() { Id = x }).ToList(), Total = ecoDokumente.Count, Description = "Fehlen in ecoDMS: {missing.count}/{total} ({percentage})" });
                else
                    results.Add(new ExportResult() { Description = "Keine Fehlenden in ecoDMS" });
            }
            else
                results.Add(new ExportResult() { Description = "Keine Belege in ecoDMS" });

            return results;
        }

        /// <summary>
        /// Reads unprocessed JTL documents of the given type in the JTL date range, reports number
        /// gaps inside JTL, and then looks up each JTL number in ecoDMS. Each ecoDMS lookup is
        /// awaited in turn, so N JTL documents cause between N and 2N searches.
        /// </summary>
        private async Task<List<ExportResult>> CheckJtl(JtlServerSettings server, JtlDokument dokument, EcoDmsController ecoDmsController, string belegnummernFeld)
        {
            var results = new List<ExportResult>();
            ClearLists();

            var database = new JtlDatabase(server);
            var ecoSearchService = new ecoDMSConnector(ecoDmsController);

            var von = PickerJtlZeitraumVon.Value;
            var bis = PickerJtlZeitraumBis.Value;

            var jtlBelege = database.GetJtlBelege(dokument.Typ, new JtlFilter()
            {
                Von = von,
                Bis = bis,
                Bearbeitete = false
            });

            if (jtlBelege.Count > 0)
            {
                // Erstelle das globale Set der IDs
                var globalIds = new HashSet<int>(Enumerable.Range(jtlBelege.Min(x => x.ParsedBelegnummer), jtlBelege.Max(x => x.ParsedBelegnummer) - jtlBelege.Min(x => x.ParsedBelegnummer)));
                globalIds.ExceptWith(jtlBelege.Select(x => x.ParsedBelegnummer));

                if (globalIds.Count > 0)
                    results.Add(new ExportResult() { Missing = globalIds.Select(x => new MissingBeleg() { Id = x }).ToList(), Total = globalIds.Count, Description = "Fehlen in Jtl: {missing.count}" });
                else
                    results.Add(new ExportResult() { Description = "Keine Fehlenden in Jtl" });

                foreach (var id in globalIds)
                {
                    ListBoxJtlFehlende.Items.Add($"{id}");
                }

                var ecoDMSMissing = new List<MissingBeleg>();
                var ecoDMSClassifyWrong = new List<MissingBeleg>();

                foreach (var beleg in jtlBelege)
                {
                    // First search: same number, document type and folder, restricted to the JTL
                    // date range.
                    var ecoDokumente = await ecoSearchService.GetBelege(new ecoDMSFilter()
                    {
                        Dokumentenart = dokument.Dokumentenart,
                        OrdnerOid = dokument.OrdnerOid,
                        Belegnummernfeld = belegnummernFeld,
                        BelegnummernSuchen = [beleg.Belegnummer],
                        Von = von,
                        Bis = bis
                    });

                    if (ecoDokumente.Count <= 0)
                    {
                        // Second search without the date range. A hit means the document exists in
                        // ecoDMS but outside the period, which is reported as wrongly classified
                        // together with the first hit's cdate attribute; no hit means it is
                        // missing.
                        var existierendeEcoDokumente = await ecoSearchService.GetBelege(new ecoDMSFilter()
                        {
                            Dokumentenart = dokument.Dokumentenart,
                            OrdnerOid = dokument.OrdnerOid,
                            Belegnummernfeld = belegnummernFeld,
                            BelegnummernSuchen = [beleg.Belegnummer]
                        });

                        if (existierendeEcoDokumente.Count <= 0)
                        {
                            ListBoxFehlendeBelege.Items.Add($"{beleg.ParsedBelegnummer} ({beleg.Belegnummer})");
                            ecoDMSMissing.Add(new MissingBeleg() { Id = beleg.ParsedBelegnummer, Belegnummer = beleg.Belegnummer });
                        }
                        else
                        {
                            var ecoDokument = existierendeEcoDokumente.First();

                            ListBoxFehlendeBelege.Items.Add($"{beleg.ParsedBelegnummer} ({beleg.Belegnummer}) (Falsch Klassifiziert: {ecoDokument.ClassifyAttributes["cdate"]})");
                            ecoDMSClassifyWrong.Add(new MissingBeleg() { Id = beleg.ParsedBelegnummer, Belegnummer = beleg.Belegnummer });
                        }
                    }
                }

                // Missing and wrongly classified counts are both taken relative to all JTL
                // documents read, so 3 missing out of 120 reads 3/120.
                if (ecoDMSMissing.Count > 0)
                    results.Add(new ExportResult() { Missing = ecoDMSMissing, Total = jtlBelege.Count, Description = "Fehlen in ecoDMS: {missing.count}/{total} ({percentage})" });
                else
                    results.Add(new ExportResult() { Description = "Keine Fehlenden in ecoDMS" });

                if (ecoDMSClassifyWrong.Count > 0)
                    results.Add(new ExportResult() { Missing = ecoDMSClassifyWrong, Total = jtlBelege.Count, Description = "In ecoDMS falsch klassifiziert: {missing.count}/{total} ({percentage})" });
                else
                    results.Add(new ExportResult() { Description = "Keine falsch klassifizierten in ecoDMS" });
            }
            else
                results.Add(new ExportResult() { Description = "Keine Belege in Jtl" });

            return results;
        }
        #endregion

        #region Prüfung (Normale Prüfung)
        // when the check button is clicked, search possibly missing belegnummers in ecoDMS
        private async void ButtonCheckNummern_Click(object sender, EventArgs e)
        {
            // These stay null when no check runs; the print question at the end depends on both
            // being set.
            ecoDMSServer ecoServer = null;
            EcoDmsController ecoController = null;

            // change button text so that the user knows something is happening
            string oldText = ButtonCheckNummern.Text;
            ButtonCheckNummern.Text = "Lädt...";
            // Disabled so the user cannot start a second run while this one awaits. Every early
            // return below restores the text and the enabled state.
            ButtonCheckNummern.Enabled = false;
            // A run that checks nothing (no Mandant or document) must not show the last run's results.
            _lastExportResults = [];

            // Wenn die Prüfung der JTL Rechnungen ausgewählt wurde
            if (CheckBoxJTLPrüfen.Checked)
            {
                // Ist der ausgewählte Mandant NULL?
                if (cbJtlMandant.SelectedItem != null)
                {
                    var mandant = (JtlMandant)cbJtlMandant.SelectedItem;

                    // The Mandant's EcoServer value is an index into the configured server list
                    // and goes through the same bounds check as the combo selection.
                    ecoServer = GetEcoSettings(mandant.EcoServer);
                    ecoController = (ecoServer != null) ? await ecoServer.ToEcoDmsController() : null;

                    if (ecoServer == null || ecoController == null)
                    {
                        MessageBox.Show($"Der ecoDMS Server des Jtl Mandanten konnte nicht geladen werden! Es kann keine Prüfung ausgeführt werden!", "Fehler beim ecoDMS Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        ButtonCheckNummern.Enabled = true;
                        ButtonCheckNummern.Text = oldText;
                        return;
                    }

                    // Stays null when neither radio is checked or the Mandant has no document of
                    // that type; then no check runs, but server and controller are set, so the
                    // print question still follows and the report shows an invalid configuration.
                    JtlDokument dokument = null;

                    if (RadioJtlBelegartRechnung.Checked)
                    {
                        dokument = mandant.GetDokument(ExportTyp.Rechnung);
                    }
                    else if (RadioJtlBelegartRechnungskorrektur.Checked)
                    {
                        dokument = mandant.GetDokument(ExportTyp.Rechnungskorrektur);
                    }

                    if (dokument != null)
                    {
                        // The number field key is required for every ecoDMS search, so the check
                        // stops here without one.
                        if (!string.IsNullOrWhiteSpace(ecoServer.Belegnummernfeld))
                        {
                            // A JTL database that cannot be reached throws; the check ends with the
                            // error like the other failures here.
                            try
                            {
                                _lastExportResults = await CheckJtl(mandant.JtlVerbindungseinstellungen, dokument, ecoController, ecoServer.Belegnummernfeld);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show($"Die JTL Prüfung konnte nicht ausgeführt werden!{Environment.NewLine}{ex.Message}", "Fehler beim Jtl Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                ButtonCheckNummern.Enabled = true;
                                ButtonCheckNummern.Text = oldText;
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show($"Es wurde keine Belegnummernfeld angegeben!", "Fehler beim ecoDMS Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            ButtonCheckNummern.Enabled = true;
                            ButtonCheckNummern.Text = oldText;
                            return;
                        }
                    }
                }
            }
            else
            {
                ecoServer = GetEcoSettings();
                ecoController = (ecoServer != null) ? await ecoServer.ToEcoDmsController() : null;

                if (ecoServer == null || ecoController == null)
                {
                    MessageBox.Show($"Der ausgewählte ecoDMS Server konnte nicht geladen werden! Es kann keine Prüfung ausgeführt werden!", "Fehler beim ecoDMS Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ButtonCheckNummern.Enabled = true;
                    ButtonCheckNummern.Text = oldText;
                    return;
                }

                if (!string.IsNullOrWhiteSpace(ecoServer.Belegnummernfeld))
                {
                    _lastExportResults = await CheckNormal(ecoController, ecoServer.Belegnummernfeld);
                }
                else
                {
                    MessageBox.Show($"Es wurde keine Belegnummernfeld angegeben!", "Fehler beim ecoDMS Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ButtonCheckNummern.Enabled = true;
                    ButtonCheckNummern.Text = oldText;
                    return;
                }
            }

            // string.Join uses each ExportResult's ToString, separated by " | ". When no check
            // ran, the status text is emptied.
            if (_lastExportResults.Count > 0)
                statusGeneral.Text = string.Join(" | ", _lastExportResults);
            else
                statusGeneral.Text = string.Empty;

            ButtonCheckNummern.Enabled = true;
            ButtonCheckNummern.Text = oldText;

            // Printing is offered only when an ecoDMS server and controller were loaded, because
            // the report reads field names, document types and folders from them.
            if (ecoServer != null && ecoController != null)
            {
                if (MessageBox.Show($"Die Prüfung wurde abgeschlossen. Möchten Sie den Bericht drucken?", "Bericht Drucken?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    await PrintBericht(ecoServer, ecoController);
                }
            }
        }

        /// <summary>
        /// Beendet die Anwendung wenn das Hauptformular geschlossen wird.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckNumbersForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Ends the whole process with exit code 0 as soon as this form closes.
            Environment.Exit(0);
        }

        private void MenuAboutButton_Click(object sender, EventArgs e)
        {
            new AboutBox().ShowDialog();
        }

        private void OptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The settings form can report changes while it is still open through
            // KonfigurationUpdated; each report is applied immediately.
            SettingsForm settingsForm = new SettingsForm(_config);

            settingsForm.KonfigurationUpdated += (o, k) =>
            {
                _config = k;
                LoadSettings(_config);
            };

            // After OK the exported configuration is applied once more. LoadSettings also resets
            // all date ranges to the current month.
            if (settingsForm.ShowDialog() == DialogResult.OK)
            {
                _config = settingsForm.ExportKonfiguration;
                LoadSettings(_config);
            }
        }
        #endregion

        #region Manual
        /// <summary>
        /// Startet die Anleitung
        /// </summary>
        private void HandbuchMenuItem_Click(object sender, EventArgs e)
        {
            // OpenUrl is called on the relative file name; any failure shows the full exception
            // text instead of ending the program.
            try
            {
                "Handbuch.pdf".OpenUrl();
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Das Handbuch konnte nicht geöffnet werden.{Environment.NewLine}{ex}", "Fehler beim öffnen des Handbuchs", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Drucken

        /// <summary>
        /// Runs synchronously and returns a completed task. A fresh print dialog is disposed after
        /// use. The report is built only after the user confirms a printer.
        /// </summary>
        private Task PrintBericht(ecoDMSServer ecoServer, EcoDmsController ecoDmsController)
        {
            using var dialog = new PrintDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                var printer = new Printer(GeneriereBericht(_lastExportResults, ecoServer, ecoDmsController));

                using PrintDocument printDocument = new()
                {
                    PrinterSettings = dialog.PrinterSettings
                };

                // Each page event is passed to the same Printer instance, which draws the page.
                printDocument.PrintPage += (o, e) => Document_PrintPage(o, e, printer);

                printDocument.Print();
            }

            return Task.CompletedTask;
        }

        private void Document_PrintPage(object sender, PrintPageEventArgs e, Printer printer)
        {
            printer.DrawPage(e);
        }

        /// <summary>
        /// Builds the report blocks from the given results and from the controls as they are at
        /// print time. This matches the run only because printing is offered right after the check,
        /// while a modal question keeps the controls unchanged.
        /// </summary>
        private List<TextBlock> GeneriereBericht(List<ExportResult> results, ecoDMSServer ecoServer, EcoDmsController ecoController)
        {
            var fontTitle = new Font("Arial", 12, FontStyle.Bold);
            var fontBody = new Font("Arial", 10);

            var blocks = new List<TextBlock>();

            var block0 = new TextBlock(fontTitle, new Margin(10, 50));
            block0.AddLine("Protokoll");
            block0.AddLine($"Datum: {DateTime.Now:dd.MM.yyyy HH:mm:ss}");
            block0.AddLine("Manuelle Prüfung: Ja");
            blocks.Add(block0);


            var block1 = new TextBlock(fontBody, new Margin(10, 50));
            block1.AddLine("Konfiguration", fontTitle);
            // Prints the attribute's display name when the controller knows the field key,
            // otherwise the raw key.
            block1.AddLine($"Belegnummernfeld: {(ecoController.ClassifyAttributes.ContainsKey(ecoServer.Belegnummernfeld) ? ecoController.ClassifyAttributes[ecoServer.Belegnummernfeld] : ecoServer.Belegnummernfeld)}");

            if (CheckBoxJTLPrüfen.Checked)
            {
                // No null check is made here; in the JTL path this method is reached only after a
                // Mandant was selected.
                var mandant = (JtlMandant)cbJtlMandant.SelectedItem;

                JtlDokument dokument = null;

                if (RadioJtlBelegartRechnung.Checked)
                {
                    dokument = mandant.GetDokument(ExportTyp.Rechnung);
                }
                else if (RadioJtlBelegartRechnungskorrektur.Checked)
                {
                    dokument = mandant.GetDokument(ExportTyp.Rechnungskorrektur);
                }

                if (dokument == null)
                {
                    block1.AddLine("Invalide Konfiguration");
                }
                else
                {
                    var von = PickerJtlZeitraumVon.Value;
                    var bis = PickerJtlZeitraumBis.Value;

                    block1.AddLine("Generell", fontTitle);
                    block1.AddLine($"Von: {von:dd.MM.yyyy}");
                    block1.AddLine($"Bis: {bis:dd.MM.yyyy}");

                    block1.AddLine("JTL", fontTitle);
                    block1.AddLine($"Mandant: {mandant}");
                    block1.AddLine($"Typ: {dokument.Typ}");

                    if (mandant.JtlVerbindungseinstellungen != null)
                    {
                        block1.AddLine("Sql-Server: " + mandant.JtlVerbindungseinstellungen.Server);
                        block1.AddLine("Sql-Datenbank: " + mandant.JtlVerbindungseinstellungen.Database);
                    }

                    // First throws InvalidOperationException when the configured document type is
                    // not in the server's list.
                    var dokumentenart = ecoController.Dokumentenarten.Where(x => x.Id == dokument.Dokumentenart).First();

                    string ordnerPath = Program._alleOrdner.ToString();

                    if (dokument.OrdnerOid != Program._alleOrdner.OId)
                    {
                        // The lookup returns the same OId it searched for, but needs that folder
                        // to exist in the list; First throws otherwise.
                        ordnerPath = EcoDmsPathNameGenerator.GetEcoDmsFolderPath(ecoController.EcoDmsOrdnerListe.Where(x => x.OId == dokument.OrdnerOid).First().OId, ecoController.EcoDmsOrdnerListe);
                    }

                    block1.AddLine("ecoDMS", fontTitle);

                    if (ecoServer.Verbindungseinstellungen != null)
                        block1.AddLine($"ecoDMS-Server: {ecoServer.Verbindungseinstellungen.Server}:{ecoServer.Verbindungseinstellungen.Port}");
                    block1.AddLine($"Dokumentenart: {dokumentenart.Name}");
                    block1.AddLine($"Ordner: {ordnerPath} (Oid: {dokument.OrdnerOid})");
                }
            }
            else
            {
                var von = PickerZeitraumVon.Value;
                var bis = PickerZeitraumBis.Value;
                // With no document type selected, the report shows an empty name, while the check
                // itself used -1.
                var dokumentenart = ComboBoxDokumentenArt.SelectedItem == null ? string.Empty : ((EcoDMSDokumentenartenCL)ComboBoxDokumentenArt.SelectedItem).Name;
                var ordnerOid = ComboBoxOrdner.SelectedItem == null ? Program._alleOrdner.OId : ((EcoDMSOrdnerCL)ComboBoxOrdner.SelectedItem).OId;

                string ordnerPath = Program._alleOrdner.ToString();

                // The all-folders entry has no path in ecoDMS, so its own ToString is printed
                // instead.
                if (ordnerOid != Program._alleOrdner.OId)
                {
                    ordnerPath = EcoDmsPathNameGenerator.GetEcoDmsFolderPath(ordnerOid, ecoController.EcoDmsOrdnerListe);
                }

                var prefix = TextBoxPrefix.Text;
                var suffix = TextBoxSuffix.Text;

                block1.AddLine("Generell", fontTitle);
                block1.AddLine($"Von: {von:dd.MM.yyyy}");
                block1.AddLine($"Bis: {bis:dd.MM.yyyy}");
                block1.AddLine("Präfix: " + prefix);
                block1.AddLine("Suffix: " + suffix);

                block1.AddLine("ecoDMS", fontTitle);

                if (ecoServer.Verbindungseinstellungen != null)
                    block1.AddLine($"ecoDMS-Server: {ecoServer.Verbindungseinstellungen.Server}:{ecoServer.Verbindungseinstellungen.Port}");
                block1.AddLine("Dokumentenart: " + dokumentenart);
                block1.AddLine($"Ordner: {ordnerPath} (Oid: {ordnerOid})");
            }

            blocks.Add(block1);

            var block2 = new TextBlock(fontTitle, new Margin(10, 50));
            block2.AddLine("Mit dem RechnungsChecker wurde die Vollständigkeit der Belege in ecoDMS geprüft.");
            blocks.Add(block2);

            var block3 = new TextBlock(fontBody, new Margin(10, 50));
            block3.AddLine("Übersicht der Ergebnisse", fontTitle);

            foreach (var result in results)
            {
                block3.AddLine(result.ToString());
            }

            blocks.Add(block3);

            var block4 = new TextBlock(fontBody, new Margin(10, 50));
            block4.AddLine("Detaillierte Ergebnisse", fontTitle);

            // Each result is printed as a heading followed by its missing entries.
            foreach (var result in results)
            {
                block4.AddLine(result.ToString(), fontTitle);

                foreach (var item in result.Missing)
                {
                    // JTL results print the number with the original document number, for example
                    // "1027 (RE-1027)"; manual results set only Id and print "1027".
                    block4.AddLine($"{item.Id}{(string.IsNullOrWhiteSpace(item.Belegnummer) ? string.Empty : $" ({item.Belegnummer})")}");
                }
            }

            blocks.Add(block4);

            return blocks;
        }

        #endregion

        #region Jtl
        /// <summary>
        /// Only one settings group is usable at a time. The JTL list is enabled only in JTL mode;
        /// the ecoDMS list stays enabled in both modes.
        /// </summary>
        private void CheckEnabled()
        {
            GroupBoxEinstellungen.Enabled = !CheckBoxJTLPrüfen.Checked;
            GroupBoxJTLEinstellungen.Enabled = CheckBoxJTLPrüfen.Checked;
            GroupBoxJTLFehlende.Enabled = CheckBoxJTLPrüfen.Checked;
            ButtonCheckNummern.Enabled = IsFormValid();
        }

        private void CheckBoxJTLPrüfen_CheckedChanged(object sender, EventArgs e)
        {
            CheckEnabled();
        }


        /// <summary>
        /// A document type can be chosen only if the Mandant defines it and it passes IsValid. Only
        /// Enabled changes; a radio already checked stays checked, and validation is not re-run.
        /// </summary>
        private void cbJtlMandant_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbJtlMandant.SelectedItem != null)
            {
                var mandant = (JtlMandant)cbJtlMandant.SelectedItem;

                var dok = mandant.GetDokument(ExportTyp.Rechnung);

                RadioJtlBelegartRechnung.Enabled = dok?.IsValid() ?? false;

                var dk = mandant.GetDokument(ExportTyp.Rechnungskorrektur);

                RadioJtlBelegartRechnungskorrektur.Enabled = dk?.IsValid() ?? false;
            }
        }
        #endregion

        /// <summary>
        /// Loads the document types and folders for the current server. If no server is selected
        /// yet, this disables both combos.
        /// </summary>
        private async void CheckNumbersForm_Load(object sender, EventArgs e)
        {
            await CheckEcoServerSelection();
        }
        #endregion

        #region Generics View Events
        private ecoDMSServer GetEcoSettings()
        {
            return GetEcoSettings(cbEcoServers.SelectedIndex);
        }

        /// <summary>
        /// Returns null for any index outside the list. For example, with three servers the indices
        /// -1 and 3 both give null, which callers treat as "no server".
        /// </summary>
        private ecoDMSServer GetEcoSettings(int index)
        {
            return index <= (_config.EcoDmsServer.Count - 1) && index >= 0 ? _config.EcoDmsServer[index] : null;
        }

        private async void cbEcoServers_SelectedIndexChanged(object sender, EventArgs e)
        {
            await CheckEcoServerSelection();
        }

        /// <summary>
        /// Even when enabling is requested, an empty combo stays disabled, so the user cannot open
        /// an empty list.
        /// </summary>
        private void TryEnableComboBox(ComboBox cb, bool enable)
        {
            if (!enable)
            {
                cb.Enabled = false;
                return;
            }

            if (cb.Items.Count > 0)
                cb.Enabled = true;
            else
                cb.Enabled = false;
        }

        /// <summary>
        /// Connects to the selected server and fills the document type and folder combos from it,
        /// preselecting the server's defaults. If no server is selected or the connection yields no
        /// controller, both combos are cleared and disabled.
        /// </summary>
        private async Task CheckEcoServerSelection()
        {
            var ecoServer = GetEcoSettings();

            EcoDmsController ecoController = (ecoServer != null) ? await ecoServer.ToEcoDmsController() : null;

            if (ecoController != null && ecoServer != null)
            {
                ComboBoxDokumentenArt.SetComboBoxSource(ecoController.Dokumentenarten.Select(x => x).ToList(), "Name", "Id");
                TryEnableComboBox(ComboBoxDokumentenArt, true);
                // A default of 0 or less means no default. An id that is not in the list sets
                // SelectedItem to null through FirstOrDefault.
                if (ecoServer.StandardDokumentenart > 0)
                {
                    ComboBoxDokumentenArt.SelectedItem = ComboBoxDokumentenArt.Items.Cast<EcoDMSDokumentenartenCL>().Where(x => x.Id == ecoServer.StandardDokumentenart).FirstOrDefault();
                }

                var alleOrdner = ecoController.EcoDmsOrdnerListe;
                // Adds Program._alleOrdner so that the folder combo offers the all-folders choice
                // alongside the real folders.
                alleOrdner.Add(Program._alleOrdner);

                foreach (var ecoOrdner in alleOrdner)
                {
                    // The display name is the full folder path, and the list is sorted by it, so
                    // subfolders appear next to their parents.
                    ecoOrdner.IxnotorDisplayName = EcoDmsPathNameGenerator.GetEcoDmsFolderPath(ecoOrdner.OId, ecoController.EcoDmsOrdnerListe);
                }

                var ordnerSource = alleOrdner.OrderBy(x => x.IxnotorDisplayName);
                ComboBoxOrdner.SetComboBoxSource(ordnerSource, "IxnotorDisplayName", "OId");
                TryEnableComboBox(ComboBoxOrdner, true);
                // An empty default leaves the folder selection as the combo sets it. An unknown
                // OId sets the selection to null, and CheckNormal then searches all folders.
                if (!string.IsNullOrWhiteSpace(ecoServer.StandardOrdnerOid))
                {
                    ComboBoxOrdner.SelectedItem = ComboBoxOrdner.Items.Cast<EcoDMSOrdnerCL>().Where(x => x.OId == ecoServer.StandardOrdnerOid).FirstOrDefault();
                }
            }
            else
            {
                ComboBoxDokumentenArt.Enabled = false;
                ComboBoxDokumentenArt.DataSource = null;
                ComboBoxOrdner.Enabled = false;
                ComboBoxOrdner.DataSource = null;
            }
        }
        #endregion
    }
}
