/*
 * Lets the user edit the program configuration (ecoDMS servers, JTL mandants, SMTP mail, archiving
 * method) in a tabbed dialog, and can register a daily scheduled task. The constructor builds two
 * LayerControl lists: one for ecoDMS servers and one for JTL mandants. The form's Load handler
 * then fills the controls and both lists from the passed configuration through LoadSettings. Event
 * handlers keep every mandant's ecoDMS server selection in step with the server list. Saving
 * validates the controls and all list entries, merges the form values into the settings read from
 * Settings.xml, writes them, and raises KonfigurationUpdated.
 */
using IxnotorLibrary.Erweiterungen;
using IxnotorLibrary.Serialization;
using Microsoft.Win32.TaskScheduler;
using RechnungsChecker.Core;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using Task = System.Threading.Tasks.Task;

namespace RechnungsChecker
{
    public partial class SettingsForm : Form
    {
        /// <summary>
        /// Holds the configuration last handed out: the passed one until a save succeeds, then the
        /// merged and saved result of GetSettings.
        /// </summary>
        public RechnungsCheckerConfiguration ExportKonfiguration { get; private set; }
        /// <summary>
        /// Raised after each successful save with the configuration that was just written.
        /// </summary>
        public event EventHandler<RechnungsCheckerConfiguration>? KonfigurationUpdated;
        /// <summary>
        /// Kept so the Load handler can fill the controls; it is not written back by GetSettings.
        /// </summary>
        private readonly RechnungsCheckerConfiguration _config;
        public ToolTip toolTip { get; set; } = new ToolTip { IsBalloon = true, ShowAlways = true };
        /// <summary>
        /// Pairs the mandant list box with the detail panel and the add and remove buttons of the
        /// JTL tab.
        /// </summary>
        public LayerControl<JtlMandantenSettings> JtlLayers { get; set; }
        public LayerControl<EcoDmsServerSettings> EcoLayers { get; set; }

        public SettingsForm(RechnungsCheckerConfiguration config)
        {
            // The designer controls must exist before anything below touches them.
            InitializeComponent();
            _config = config;

            // Callers that read this without saving get the configuration they passed in.
            ExportKonfiguration = _config;

            RichTextBoxSmtpHilfe.Rtf = @"{\rtf1\ansi\ansicpg1252\deff0\nouicompat\deflang1031{\fonttbl{\f0\fnil\fcharset0 Calibri;}}
{\*\generator Riched20 10.0.19041}\viewkind4\uc1 
\pard\sa200\sl276\slmult1\b\f0\fs22\lang7 SMTP-Server\par
\b0 Geben Sie hier den SMTP Server an \'fcber den Sie Benachrichtigungen per Email erhalten m\'f6chten. Wen Sie keine Benachrichtigungen per Email w\'fcnschen lassen Sie dieses Feld einfach leer.\b\par
SMTP-Port\par
\b0 Geben Sie hier den Port an unter dem Ihr SMTP Server erreichbar ist.\par
\b SMTP-User\par
\b0 Geben Sie hier an mit welchem Benutzernamen das Programm sich an Ihrem SMTP Server anmelden soll.\b\par
\b SMTP-Senderemail\par
\b0 Geben Sie hier an mit welcher Email das Programm die Email senden soll.\b\par
SMTP-Passwort\par
\b0 Geben Sie hier an mit welchem Passwort das Programm sich an Ihrem SMTP Server anmelden soll.\par
\b Empf\'e4nger\par
\b0 Geben Sie hier an an welche Email Adresse Benachrichtigungen gesendet werden sollen.\par
\b SSL verwenden\b0\par
Geben Sie hier an ob Sie Emails per SSL versenden m\'f6chten.\par
\b SMTP-Einstellungen testen\b0\par
Mit dieser Schaltfl\'e4che k\'f6nnen Sie eine Test-Email senden um zu sehen ob Ihre eingegebenen Daten korrekt sind\b\par
}";
            // The mandant detail panel starts hidden.
            pnlJtlMandant.Visible = false;

            // Registers the required-field rules that Speichern checks later through
            // Validation.IsValid.
            AddValidation();

            // Created before UpdateJTLLizenzLabel runs, since that method counts this list's
            // layers.
            JtlLayers = new LayerControl<JtlMandantenSettings>(lbMandanten, pnlJtlMandant, btnAddMandant, btnRemoveMandant);
            JtlLayers.ItemAdded += (o, e) =>
            {
                //Update Mandanten Label
                UpdateJTLLizenzLabel();
            };
            JtlLayers.ItemRemoved += (o, e) =>
            {
                //Update Mandanten Label
                UpdateJTLLizenzLabel();
            };
            // The license check runs before a mandant is added, and its result is returned to the
            // layer control.
            JtlLayers.BeforeItemAdded = () =>
            {
                return RequestJtlMandantLizenz();
            };

            // At this point the list is still empty, so the label text becomes "0/100".
            UpdateJTLLizenzLabel();

            // Created before the mandant selection handler below, which reads this server list.
            EcoLayers = new LayerControl<EcoDmsServerSettings>(lbEcoDms, pnlEcoDms, btnAddEcoDms, btnRemoveEcoDms);
            // Loads the selected server's settings into its panel when it is selected.
            EcoLayers.AfterItemSelected += async (o, e) =>
            {
                await e.LoadSettings();
            };

            JtlLayers.AfterItemSelected += (o, e) =>
            {
                // The server list is filled before a mandant's settings are loaded. Once loaded, the
                // server events keep it up to date; filling it again would drop the chosen server.
                if (!e._loaded)
                    e.SetEcoServers(EcoLayers.GetLayers());
                e.LoadSettings();
            };
        }

        /// <summary>
        /// Checks if there are still possible licenses to add a new jtl mandant
        /// </summary>
        private bool RequestJtlMandantLizenz()
        {
            // Fixed cap on mandants, matching the one in UpdateJTLLizenzLabel.
            int maxLizenzen = 100;
            int currentLizenzen = JtlLayers.GetLayers().Count;

            // With 99 mandants the add is allowed; at 100 or more a message is shown and false is
            // returned.
            if (currentLizenzen >= maxLizenzen)
            {
                MessageBox.Show("Sie benutzen bereits die maximal lizenzierte Anzahl an JTL Mandanten. Erwerben Sie neue JTL Mandanten unter ixnotor.de", "Neue Lizenz aktivieren", MessageBoxButtons.OK, MessageBoxIcon.Question);
                return false;
            }

            return true;
        }

        public void LoadSettings(RechnungsCheckerConfiguration config)
        {

            //Scaninput
            lblPathScaninput.Text = config.ScanInputPath;
            // The label is 118 pixels wide and may cut off long paths, so the tooltip shows the
            // full path.
            toolTip.SetToolTip(lblPathScaninput, config.ScanInputPath);

            //Mailserver Settings
            if (config.MailServerSettings != null)
            {
                TextBoxSmtpServer.Text = config.MailServerSettings.Server;
                // NumericUpDown throws on values outside its 0 to 65535 range, so the stored port
                // must lie within it.
                NumericSmtpPort.Value = config.MailServerSettings.Port;
                TextBoxSmtpEmail.Text = config.MailServerSettings.Email;
                TextBoxSmtpUser.Text = config.MailServerSettings.Username;
                TextBoxSmtpPasswort.Text = config.MailServerSettings.Password;
                TextBoxSmtpEmpfänger.Text = config.MailServerSettings.Recipient;
                CheckboxSslVerwenden.Checked = config.MailServerSettings.SSL;
            }

            // When MailServerSettings is null, the SMTP fields keep their designer defaults, but
            // this flag is still applied.
            chkSendMails.Checked = config.SendMails;

            switch (config.JtlArchivierungsMethode)
            {
                case ArchivierungsMethode.Api:
                // Any value other than Scaninput, including unknown ones, selects the API option.
                default:
                    rbtnArchivierungApi.Checked = true;
                    break;
                case ArchivierungsMethode.Scaninput:
                    rbtnArchivierungScaninput.Checked = true;
                    break;
            }

            // Servers are added before mandants so their lists exist when mandants are selected.
            foreach (ecoDMSServer ecoServer in config.EcoDmsServer)
            {
                var ecoSetting = new EcoDmsServerSettings(ecoServer);
                EcoLayers.Add(ecoSetting);
            }

            foreach (JtlMandant mandant in config.Mandanten)
            {
                JtlMandantenSettings jtlConfig = new JtlMandantenSettings(mandant);
                // The argument is an index into the ecoDMS server list; a negative value means no
                // server is chosen. The controller is fetched asynchronously and handed only to
                // this mandant.
                jtlConfig.EcoSelectionChanged += async (o, e) => 
                {
                    if (e >= 0)
                    {
                        var service = await EcoLayers.GetLayers()[e].GetController();
                        jtlConfig.UpdateEcoController(service);
                    }
                };
                JtlLayers.Add(jtlConfig);
            }

            // These handlers are attached only after the stored servers and mandants were added.
            // Filling the lists therefore does not fire them; later user edits do, and they pass
            // the index of each change to every mandant.
            EcoLayers.ItemRemoved += (o, e) =>
            {
                foreach (var layer in JtlLayers.GetLayers())
                {
                    layer.RemovedEcoServer(EcoLayers.GetLayers(), e.Index);
                }
            };

            EcoLayers.ItemAdded += (o, e) =>
            {
                foreach (var layer in JtlLayers.GetLayers())
                {
                    layer.AddedEcoServer(EcoLayers.GetLayers(), e.Index);
                }
            };

            EcoLayers.ItemNameUpdated += (o, e) =>
            {
                foreach (var layer in JtlLayers.GetLayers())
                {
                    layer.UpdateEcoServer(EcoLayers.GetLayers(), e.Index);
                }
            };

            // Mandants added later by the user get the current server list and the same selection
            // wiring that the loop above gives stored mandants.
            JtlLayers.ItemAdded += (o, e) =>
            {
                var layers = JtlLayers.GetLayers();
                var layer = layers[e.Index];
                layer.SetEcoServers(EcoLayers.GetLayers());

                layer.EcoSelectionChanged += async (o, e) => 
                {
                    if (e >= 0)
                    {
                        var service = await EcoLayers.GetLayers()[e].GetController();
                        layer.UpdateEcoController(service);
                    }
                };
            };
        }

        /// <summary>
        /// Reads Settings.xml first, so values the form does not edit are kept. The form's values
        /// then overwrite the edited parts.
        /// </summary>
        public RechnungsCheckerConfiguration GetSettings()
        {
            RechnungsCheckerConfiguration? config;

            try
            {
                var result = XMLWriter.Read<RechnungsCheckerConfiguration>(Path.Combine(RechnungsCheckerConfiguration.BasePath, "Settings.xml"));
                config = result.Item2;
                // A file that reads to null falls back to a default configuration, as a failed
                // read does.
                config ??= new RechnungsCheckerConfiguration();
            }
            catch (Exception)
            {
                config = new RechnungsCheckerConfiguration();
            }

            config.SendMails = chkSendMails.Checked;
            config.MailServerSettings = new SmtpServerSettings() { Server = TextBoxSmtpServer.Text, Port = (int)NumericSmtpPort.Value, Username = TextBoxSmtpUser.Text, Email = TextBoxSmtpEmail.Text, Password = TextBoxSmtpPasswort.Text, Recipient = TextBoxSmtpEmpfänger.Text, SSL = CheckboxSslVerwenden.Checked };
            config.ScanInputPath = lblPathScaninput.Text;

            // If neither option is checked, the method read from the file is kept.
            if (rbtnArchivierungApi.Checked)
            {
                config.JtlArchivierungsMethode = ArchivierungsMethode.Api;
            }
            else if (rbtnArchivierungScaninput.Checked)
            {
                config.JtlArchivierungsMethode = ArchivierungsMethode.Scaninput;
            }

            // The lists are rebuilt from the layers in display order, so removed entries drop out
            // of the saved file.
            config.Mandanten = new List<JtlMandant>();

            foreach (var layer in JtlLayers.GetLayers())
            {
                config.Mandanten.Add(layer.GetSettings());
            }

            config.EcoDmsServer = new List<ecoDMSServer>();

            foreach(var layer in EcoLayers.GetLayers())
            {
                config.EcoDmsServer.Add(layer.GetSettings());
            }
            return config;
        }

        public void AddValidation()
        {
            // Each SMTP rule passes whenever sending mails is unchecked. When it is checked, the
            // field must hold non-whitespace text; for example, "  " fails.
            Validation.Validation.AddValidation(TextBoxSmtpServer, () =>
            {
                return !chkSendMails.Checked ? true : !string.IsNullOrWhiteSpace(TextBoxSmtpServer.Text);
            }, "Es muss ein Email Server angegeben werden!");

            Validation.Validation.AddValidation(TextBoxSmtpUser, () =>
            {
                return !chkSendMails.Checked ? true : !string.IsNullOrWhiteSpace(TextBoxSmtpUser.Text);
            }, "Es muss ein User Benutzer angegeben werden!");

            Validation.Validation.AddValidation(TextBoxSmtpEmail, () =>
            {
                return !chkSendMails.Checked ? true : !string.IsNullOrWhiteSpace(TextBoxSmtpEmail.Text);
            }, "Es muss ein Email Benutzer angegeben werden!");

            Validation.Validation.AddValidation(TextBoxSmtpPasswort, () =>
            {
                return !chkSendMails.Checked ? true : !string.IsNullOrWhiteSpace(TextBoxSmtpPasswort.Text);
            }, "Es muss ein Email Passwort angegeben werden!");

            Validation.Validation.AddValidation(TextBoxSmtpEmpfänger, () =>
            {
                return !chkSendMails.Checked ? true : !string.IsNullOrWhiteSpace(TextBoxSmtpEmpfänger.Text);
            }, "Es muss ein Email Empfänger angegeben werden!");


            // The path is required only when ScanInput is the chosen archiving method.
            Validation.Validation.AddValidation(gbArchivierung, () =>
            {
                return !rbtnArchivierungScaninput.Checked ? true : !string.IsNullOrWhiteSpace(lblPathScaninput.Text);
            }, "Wenn ScanInput als Archivierung ausgewählt ist, muss ein Pfad angegeben werden!");

        }
        private async void ButtonSpeichern_Click(object sender, EventArgs e)
        {
            await Speichern();

        }

        /// <summary>
        /// Returns true only after validation passed and the configuration was saved.
        /// ButtonSpeichernSchließen_Click relies on this result to close the form.
        /// </summary>
        private async Task<bool> Speichern()
        {
            // Clears earlier error marks, so only the outcome of this run is reported.
            Validation.Validation.Clear(this);
            // Raises validation on the enabled child controls before their state is read below.
            ValidateChildren(ValidationConstraints.Enabled);
            // List entries are checked separately through their own Valid flag.
            var invalidJtl = JtlLayers.GetLayers().Where(x => !x.Valid).Count();
            var invalidEco = EcoLayers.GetLayers().Where(x => !x.Valid).Count();

            if (!Validation.Validation.IsValid(this) || invalidJtl > 0 || invalidEco > 0)
            {
                StringBuilder strBuilder = new StringBuilder();

                strBuilder.AppendLine("Beim Speichern sind Fehler aufgetreten:");
                // Builds one message: the control errors, then the counts of invalid mandants and
                // servers. For example: "- 2 fehlerhafte Mandanten".
                foreach (var error in Validation.Validation.GetChildErrors(this))
                    strBuilder.AppendLine($"- {error}");

                if (invalidJtl > 0)
                    strBuilder.AppendLine($"- {invalidJtl} fehlerhafte Mandanten");
                if (invalidEco > 0)
                    strBuilder.AppendLine($"- {invalidEco} fehlerhafte ecoDMS Server");

                MessageBox.Show(strBuilder.ToString(), "Fehler beim Speichern der Einstellungen", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }


            // The event below is raised only after the write has finished.
            ExportKonfiguration = GetSettings();
            await ExportKonfiguration.SaveAsync();
            KonfigurationUpdated?.Invoke(this, ExportKonfiguration);

            MessageBox.Show("Die Einstellungen wurden erfolgreich gespeichert!", "Einstellungen gespeichert", MessageBoxButtons.OK, MessageBoxIcon.Information);

            return true;
        }

        private void ButtonTestSmtp_Click(object sender, EventArgs e)
        {
            // Uses the current, unsaved field values, so the settings can be tested before saving.
            using (SmtpClient client = new SmtpClient(TextBoxSmtpServer.Text, (int)NumericSmtpPort.Value))
            {
                client.Credentials = new System.Net.NetworkCredential(TextBoxSmtpUser.Text, TextBoxSmtpPasswort.Text);
                client.EnableSsl = CheckboxSslVerwenden.Checked;
                try
                {
                    client.Send(TextBoxSmtpEmail.Text, TextBoxSmtpEmpfänger.Text, "Testmail vom RechnungsChecker", "Test des SMTP-Mailversands");
                    MessageBox.Show("Die Mail wurde erfolgreich abgeschickt.", "SMTP-Test erfolgreich", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    // The full exception text is shown, including its inner exceptions.
                    MessageBox.Show("Der SMTP-Test war nicht erfolgreich. Fehler: " + Environment.NewLine + ex.ToString(), "Fehler beim SMTP-Mailversand", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        }


        private void ButtonLizenzErwerben_Click(object sender, EventArgs e)
        {
            "https://www.ixnotor.de/index.php?route=product/search&search=RechnungsChecker".OpenUrl();
        }


        /// <summary>
        /// Registers one daily task under a fixed name in the scheduler root folder. If that task
        /// already exists, the user is told to edit it in Windows instead.
        /// </summary>
        private void ButtonAddToTaskScheduler_Click(object sender, EventArgs e)
        {
            using (var ts = new TaskService())
            {
                if (ts.GetTask("Automatischer JTL Rechnungs export") == null)
                {
                    SelectTimeForm zeit = new SelectTimeForm("Zeit auswählen", "Wählen Sie aus wann die automatische Aufgabe ausgeführt werden soll.");
                    // Both dialogs must be confirmed; cancelling either one leaves the scheduler
                    // unchanged.
                    if (zeit.ShowDialog() == DialogResult.OK)
                    {
                        UserPasswordForm benutzerform = new UserPasswordForm();
                        if (benutzerform.ShowDialog() == DialogResult.OK)
                        {
                            TaskDefinition td = ts.NewTask();
                            td.RegistrationInfo.Description = "Führt den RechnungsExporter für JTL automatisch aus.";
                            td.RegistrationInfo.Author = "Ixnotor Deutschland GmbH";
                            // The task runs with the entered user name and password.
                            td.Principal.LogonType = TaskLogonType.Password;

                            // Create a trigger that will fire the task at this time every day
                            td.Triggers.Add(new DailyTrigger { DaysInterval = (short)1, StartBoundary = DateTime.Today + zeit.SelectedTime });

                            // Get the path to the bin directory & executable path
                            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                            // Goes one folder up from the running assembly. For example,
                            // C:\App\RechnungsChecker\RechnungsChecker.dll gives
                            // C:\App\RechnungsExporter\RechnungsExporter.exe.
                            td.Actions.Add(new ExecAction() { Path = Path.GetFullPath(Path.Combine(path, "..", "RechnungsExporter", "RechnungsExporter.exe")) });

                            try
                            {
                                ts.RootFolder.RegisterTaskDefinition(@"Automatischer JTL Rechnungs export", td, TaskCreation.Create, benutzerform.Benutzername, benutzerform.Passwort, TaskLogonType.Password);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("Fehler beim anlegen der Aufgabe.\r\nFehler: " + ex.Message, "Fehler beim anlegen in der Aufgabenplanung", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                // The success message is shown only when registration did not
                                // throw.
                                return;
                            }
                            MessageBox.Show("Die Aufgabe wurde erfolgreich in der Aufgabenplanung angelegt.", "Automatische Aufgabe angelegt", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Die Aufgabe ist bereits in der Aufgabenplanung angelegt.\r\nWenn Sie die Aufgabe bearbeiten möchten, tun Sie dies über die Windows Aufgabenplanung.", "Automatische Aufgabe bereits vorhanden", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        private async void ButtonSpeichernSchließen_Click(object sender, EventArgs e)
        {
            var isSuccess = await Speichern();

            // Setting DialogResult closes the form when it was shown as a dialog; on failure the
            // form stays open.
            if (isSuccess)
                DialogResult = DialogResult.OK;
        }

        public void PrüfeLizenzFeatures()
        {
            // The ScanInput option is enabled here without any condition.
            rbtnArchivierungScaninput.Enabled = true;
        }
        /// <summary>
        /// Changes only the direct child controls of the page.
        /// </summary>
        public static void ChangeTabEnabled(TabPage page, bool enable)
        {
            foreach (var item in page.Controls)
            {
                if (item is Control ctrl)
                {
                    ctrl.Enabled = enable;
                }
            }
        }

        private void SettingsForm_Load(object sender, EventArgs e)
        {
            PrüfeLizenzFeatures();
            // LoadSettings attaches event handlers, so it runs once, when the form loads.
            LoadSettings(_config);
            UpdateJTLLizenzLabel();
        }

        /// <summary>
        /// Uses a file dialog as a folder picker. The user opens a folder and confirms the
        /// placeholder name, which ValidateNames and CheckFileExists being off allow.
        /// </summary>
        private void btnSelectScaninput_Click(object sender, EventArgs e)
        {
            using (var dlg = new OpenFileDialog())
            {
                dlg.CheckFileExists = false;
                dlg.CheckPathExists = true;
                dlg.ValidateNames = false;
                dlg.FileName = "Select a directory";

                if (!string.IsNullOrWhiteSpace(lblPathScaninput.Text))
                {
                    dlg.InitialDirectory = lblPathScaninput.Text;
                }

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // The placeholder file name is removed: D:\Scans\Select a directory becomes
                    // D:\Scans.
                    lblPathScaninput.Text = Path.GetDirectoryName(dlg.FileName);
                    toolTip.SetToolTip(lblPathScaninput, Path.GetDirectoryName(dlg.FileName));
                }
            }
        }

        private void UpdateJTLLizenzLabel()
        {
            var maxLizenzen = 100;
            var currentLizenzen = JtlLayers.GetLayers().Count;

            lblRemainingJtl.Visible = false;
            // With 3 mandants the text is "3/100". "Unbegrenzt" replaces the number only when the
            // cap is int.MaxValue.
            lblRemainingJtl.Text = $"{currentLizenzen}/{(maxLizenzen >= int.MaxValue ? "Unbegrenzt" : maxLizenzen.ToString())}";
        }
    }
}
