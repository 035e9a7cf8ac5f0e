using RechnungsChecker.Core;
using RechnungsChecker.Core.Jtl;
using ecoDMS.Library;

namespace RechnungsChecker
{
    /// <summary>
    /// Einstellungen für einen jedlichen Jtl Mandanten
    /// </summary>
    public partial class JtlMandantenSettings : UserControl, IValidatingControl, INameableControl
    {
        private Panel? _loadingPanel;
        public bool _loaded{get; set;}
        /// <summary>
        /// Der zu überswichtigte ecoDMS Server
        /// </summary>
        public event EventHandler<int> EcoSelectionChanged;
        public JtlMandant _preloadMandant { get; set; }
        public string DisplayName { get;set; } = "Neuer JTL Mandant";
        public bool Valid { get; private set; } = true;
        private bool _allowLoadData = true;

        public JtlMandantenSettings(JtlMandant preload)
        {
            _preloadMandant = preload;
            // This name holds only until LoadSettings replaces it with the preset's Name.
            DisplayName = _preloadMandant.ToString();
            Initialize();
        }

        public JtlMandantenSettings()
        {
            // Without a preset the control counts as loaded at once, so GetSettings and
            // GetCurrentServerSettings read the GUI fields from the start.
            _loaded = true;
            Initialize();
        }

        /// <summary>
        /// Initialisiert die GUI-Elemente und Events
        /// </summary>
        private void Initialize()
        {
            InitializeComponent();
            AddValidation();
            // Leaving any connection field starts a new connection attempt. Failures are swallowed
            // in TestJtlServer.
            tbJtlServer.Leave += CheckJtlServerConnection;
            tbJtlDatabase.Leave += CheckJtlServerConnection;
            tbJtlUsername.Leave += CheckJtlServerConnection;
            tbJtlPassword.Leave += CheckJtlServerConnection;
            tbJtlServer.TextChanged  += OnDataChanged;
            tbJtlDatabase.TextChanged  += OnDataChanged;
            tbJtlUsername.TextChanged  += OnDataChanged;
            tbJtlPassword.TextChanged  += OnDataChanged;
            jtlRechnungsDokument.DataChanged  += OnDataChanged;
            jtlRechnungskorrekturDokument.DataChanged  += OnDataChanged;
            cbEcoServer.SelectedIndexChanged += CbEcoServer_SelectedIndexChanged;
        }

        private void CbEcoServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index can be -1 when nothing is selected.
            EcoSelectionChanged?.Invoke(this, cbEcoServer.SelectedIndex);
            OnDataChanged(sender, e);
        }

        private void OnDataChanged(object sender, EventArgs e)
        {
            
            // Valid is recomputed on every field, document or server change.
            this.Valid = IsValid();
        }

        /// <summary>
        /// Überprüft die Verbindung zum Jtl Server und Datenbank
        /// </summary>
        private void TestJtlServer()
        {
            var verbindung = GetCurrentServerSettings();
            // A preset without connection settings gives null, and there is nothing to test.
            if (verbindung != null && verbindung.IsValidServer())
            {
                // versuche die Verbindung zur JTL-Datenbank herzustellen
                try
                {
                    var jtlDatabase = new JtlDatabase(verbindung);
                    // Templates are loaded only when a connection succeeds; otherwise the lists
                    // stay as they were.
                    if (jtlDatabase.CanConnect())
                    {
                        // Lade nun die Vorlagen
                        var vorlagen = jtlDatabase.GetVorlagen();
                        // In die Lieferscheinvorlagen laden
                        FillJtlVorlagen(vorlagen);
                    }
                }
                catch (Exception)
                {
                    // Zwar kein existierender Server oder faulty oder so...
                }
            }
        }

        /// <summary>
        /// überprüft die Verbindung zum JTL Server, wenn die Felder verlassen werden
        /// </summary>
        private void CheckJtlServerConnection(object? sender, EventArgs e)
        {
            TestJtlServer();
        }

        /// <summary>
        /// trägt die Jtl Vorlagen in die Lieferscheinvorlagen ein
        /// </summary>
        /// <param name="vorlagen"></param>
        private void FillJtlVorlagen(Dictionary<int,string> vorlagen)
        {
            jtlRechnungsDokument.SetVorlagen(vorlagen);
            jtlRechnungskorrekturDokument.SetVorlagen(vorlagen);
        }

        /// <summary>
        /// Tritt auf, wenn sich die Verbindungseinstellungen zu einem ecoDMS-Server geändert haben
        /// </summary>
        public void UpdateEcoController(EcoDmsController _controller)
        {
            jtlRechnungsDokument.PopulateEcoDMSData(_controller, _allowLoadData);
            jtlRechnungskorrekturDokument.PopulateEcoDMSData(_controller, _allowLoadData);
            // Only the first call passes true to the document controls; every later call passes
            // false.
            _allowLoadData = false;
        }

        /// <summary>
        /// LAde die Einstellungen
        /// </summary>
        public void LoadSettings(JtlMandant mandant)
        {
            _preloadMandant = mandant;
            // The new Mandant is copied into the fields even when they were filled before.
            _loaded = false;
            LoadSettings();
        }

        public void LoadSettings()
        {
            // This runs once for a preset; LoadSettings(mandant) sets a new one and runs it again.
            if (!_loaded && _preloadMandant != null)
            {
                Loading(true);
                // This raises SelectedIndexChanged, and so EcoSelectionChanged, while _loaded is
                // still false. SetEcoServers must fill the items first, or an index outside the
                // list throws ArgumentOutOfRangeException.
                cbEcoServer.SelectedIndex = _preloadMandant.EcoServer;
                DisplayName = _preloadMandant.Name;
                if (_preloadMandant.JtlVerbindungseinstellungen != null)
                {
                    this.tbJtlServer.Text = _preloadMandant.JtlVerbindungseinstellungen.Server;
                    this.tbJtlDatabase.Text = _preloadMandant.JtlVerbindungseinstellungen.Database;
                    this.tbJtlUsername.Text = _preloadMandant.JtlVerbindungseinstellungen.Username;
                    this.tbJtlPassword.Text = _preloadMandant.JtlVerbindungseinstellungen.Password;
                }
                // _loaded is still false here, so the test uses the preset's connection settings,
                // not the text boxes. The template lists are filled before SetData runs below.
                TestJtlServer();

                // Jetzt die Dokumenttypeneinstellungen laden
                var dok = _preloadMandant.GetDokument(ExportTyp.Rechnung);
                if (dok != null)
                {
                    jtlRechnungsDokument.SetData(dok);
                }
                var kor = _preloadMandant.GetDokument(ExportTyp.Rechnungskorrektur);
                if (kor != null)
                {
                    jtlRechnungskorrekturDokument.SetData(kor);
                }

                // This flips only after every field and document is set. From then on GetSettings
                // and GetCurrentServerSettings build their results from the GUI.
                _loaded = true;
                Loading(false);
            }
        }

        /// <summary>
        /// Gibt die Einstellungen für den Mandanten in einem neuen Objekt zurück (unbernommene GUI Events gehen also verloren!)
        /// </summary>
        /// <returns></returns>
        public JtlMandant? GetSettings()
        {
            // Before loading, the preset object itself is returned, or null when there is none.
            if (!_loaded)
            {
                if (_preloadMandant == null)
                {
                    return null;
                }
                else
                {
                    return _preloadMandant;
                }
            }
            // Erstelle neue Einstellungen
            var einstellung = new JtlMandant()
            {
                Name = DisplayName,
                EcoServer = cbEcoServer.SelectedIndex,
            };
            // Setze die GUI ein
            var rechnung = jtlRechnungsDokument.GetData();
            // The type is set here so each entry carries its export type whatever the child
            // control returns.
            rechnung.Typ = ExportTyp.Rechnung;
            var korrektur = jtlRechnungskorrekturDokument.GetData();
            korrektur.Typ = ExportTyp.Rechnungskorrektur;
            // The list always holds two entries, invoice first, then the correction.
            einstellung.Dokumente = new() { rechnung, korrektur };
            einstellung.JtlVerbindungseinstellungen = GetCurrentServerSettings();

            return einstellung;
        }

        /// <summary>
        /// Gibt die aktuellen Verbindungseinstellungen zurück
        /// </summary>
        /// <returns></returns>
        private JtlServerSettings? GetCurrentServerSettings()
        {
            // Before loading, this returns empty strings when there is no preset. It returns null
            // when the preset has no connection settings.
            if (!_loaded)
            {
                if (_preloadMandant == null)
                {
                    return new()
                    {
                        Database = string.Empty,
                        Password = string.Empty,
                        Server = string.Empty,
                        Username = string.Empty
                    };
                }
                else
                {
                    return _preloadMandant.JtlVerbindungseinstellungen;
                }
            }
            return new()
            {
                Database = tbJtlDatabase.Text,
                Password = tbJtlPassword.Text,
                Server = tbJtlServer.Text,
                Username = tbJtlUsername.Text
            };
        }

        /// <summary>
        /// Fügt die Validation für die GUI-Elemente hinzu
        /// </summary>
        private void AddValidation()
        {
            // Jtl Servername
            Validation.Validation.AddValidation(tbJtlServer, () => !String.IsNullOrWhiteSpace(tbJtlServer.Text), "Es muss ein Jtl Server angegeben werden");
            // Jtl Datenbank
            Validation.Validation.AddValidation(tbJtlDatabase, () => !String.IsNullOrWhiteSpace(tbJtlDatabase.Text), "Es muss eine Jtl Datenbank angegeben werden");
            // Jtl Benutzer
            Validation.Validation.AddValidation(tbJtlUsername, () => !String.IsNullOrWhiteSpace(tbJtlUsername.Text), "Es muss ein Jtl Benutzer angegeben werden");
            // Jtl Passwort
            Validation.Validation.AddValidation(tbJtlPassword, () => !String.IsNullOrWhiteSpace(tbJtlPassword.Text), "Es muss ein Jtl Passwort angegeben werden");
            // Eco-Server
            Validation.Validation.AddValidation(cbEcoServer, () => cbEcoServer.SelectedItem != null && (cbEcoServer.SelectedIndex >= 0), "Es muss ein gültiger ecoDMS Server ausgewählt werden");
        }

        public bool IsValid()
        {
            // Fires Validating on the child controls so the rules registered in AddValidation are
            // checked before the result is read.
            this.ValidateChildren(ValidationConstraints.Enabled);
            return Validation.Validation.IsValid(this);
        }

        public override string ToString()
        {
            var neu = GetSettings();
            if (neu != null)
            {
                // The doubled braces give a literal "{index}". A list owner can replace it, as
                // SetEcoServers does with "(i+1)".
                return $"[{{index}}] {neu}";
            }
            return $"[{{index}}] {DisplayName}";
        }

        public void SetEcoServers(List<EcoDmsServerSettings> server)
        {
            cbEcoServer.Items.Clear();
            for (int i = 0; i < server.Count; i++)
            {
                var s = server[i];
                // Any "{index}" in the server text becomes its 1-based position, so a text
                // "[{index}] X" at i = 0 shows as "[1] X".
                cbEcoServer.Items.Add(s.ToString().Replace("{index}", (i+1).ToString()));
            }
        }

        public void UpdateEcoServer(List<EcoDmsServerSettings> server, int updated)
        {
            var selected = cbEcoServer.SelectedIndex;
            SetEcoServers(server);
            // Items.Clear drops the selection. The old index is put back by position, and it must
            // still be below the new item count.
            cbEcoServer.SelectedIndex = selected;
        }

        public void AddedEcoServer(List<EcoDmsServerSettings> server, int added)
        {
            var selected = cbEcoServer.SelectedIndex;
            SetEcoServers(server);
            cbEcoServer.SelectedIndex = selected;
        }

        public void RemovedEcoServer(List<EcoDmsServerSettings> server, int removed)
        {
            var selected = cbEcoServer.SelectedIndex;
            SetEcoServers(server);
            // If the removed server was the selected one, the selection stays empty (-1), and the
            // ecoDMS validation fails until a new one is chosen.
            if (selected != removed) // Wenn der nicht entfernte wieder ausgewählt ist
            {
                // A server removed before the selected one moves the selected one up a place.
                cbEcoServer.SelectedIndex = selected > removed ? selected - 1 : selected;
            }
            // A Mandant not shown yet still holds its server as the preset's index, which moves the
            // same way. A copy keeps the configuration the dialog was opened with as it is.
            if (!_loaded && _preloadMandant != null && _preloadMandant.EcoServer >= removed)
            {
                _preloadMandant = new JtlMandant() { Name = _preloadMandant.Name, EcoServer = _preloadMandant.EcoServer == removed ? -1 : _preloadMandant.EcoServer - 1, JtlVerbindungseinstellungen = _preloadMandant.JtlVerbindungseinstellungen, Dokumente = _preloadMandant.Dokumente };
            }
        }

        public void Loading(bool loading)
        {
            if (loading)
            {
                // "Loading"-Overlay erstellen
                Loading(false);
                // The nested Loading(false) above has already removed any earlier overlay, so at
                // most one exists. Hiding every child leaves only the overlay showing.
                foreach (Control ctrl in Controls)
                {
                    ctrl.Visible = false;
                }
                // Dock Fill governs the final bounds, so Size and position only apply until layout
                // runs.
                _loadingPanel = new Panel()
                {
                    Size = ClientSize,
                    BackColor = Color.FromArgb(150, Color.Gray),
                    Left = 0,
                    Top = 0,
                    Dock = DockStyle.Fill
                };
                Controls.Add(_loadingPanel);
                var label = new Label()
                {
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    TextAlign = ContentAlignment.MiddleCenter,
                    Text = "Lädt..."
                };
                _loadingPanel.Controls.Add(label);
                // Keeps the overlay above the hidden controls in z-order.
                _loadingPanel.BringToFront();
            }
            else
            {
                // Nach dem Laden den Loadingscreen ausblenden
                if (_loadingPanel != null)
                {
                    Controls.Remove(_loadingPanel);
                    _loadingPanel.Dispose();
                }
                // Every child is made visible again, whatever its visibility was before loading.
                foreach (Control ctrl in Controls)
                {
                    ctrl.Visible = true;
                }
            }
        }


    }
}
