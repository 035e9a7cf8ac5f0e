/*
 * Edits the connection and archive settings for one document-management server and turns them back
 * into an ecoDMSServer. A control starts either empty or holding a server to preload; while
 * `_loaded` is false, reads return the preloaded object unchanged, and once LoadSettings has
 * copied it into the controls, reads are rebuilt from the controls. Leaving a connection text box
 * reconnects through GetController, and CheckServer then refills the attribute, document type and
 * folder lists from the server or disables them. Every text or selection change recomputes `Valid`
 * from the validators that AddValidation registers.
 */
using ecoDMS.Library;

using IxnotorLibrary;
using RechnungsChecker.Core;
using Serilog;

using Validation;

namespace RechnungsChecker;

public partial class EcoDmsServerSettings : UserControl, IValidatingControl, INameableControl
{
    /// <summary>
    /// False while the controls do not yet hold `_preloadServer`; in that state GetSettings and
    /// GetServerSettings hand back the preloaded data instead of reading the controls.
    /// </summary>
    private bool _loaded
    {
        get;
        set;
    } = false;

    /// <summary>
    /// Server whose values LoadSettings copies into the controls; null for a control created empty.
    /// </summary>
    private ecoDMSServer? _preloadServer
    {
        get;
        set;
    } = null;

    /// <summary>
    /// Recomputed by HandleDataChanged on every text or selection change, so it reflects the last
    /// edit rather than a fresh check.
    /// </summary>
    public bool Valid { get; private set; } = true;

    public string DisplayName { get; set; } = "Neuer ecoDMS Server";

    /// <summary>
    /// Each instance builds its own console logger; GetController passes it on and logs connection
    /// failures to it.
    /// </summary>
    private ILogger _logger = new LoggerConfiguration().WriteTo.Console().CreateLogger();

    /// <summary>
    /// Fill with existing data
    /// </summary>
    /// <param name="_server"></param>
    public EcoDmsServerSettings(ecoDMSServer _server)
    {
        // `_loaded` stays false here, so the controls are empty until LoadSettings runs, and
        // GetSettings returns this object as is.
        _preloadServer = _server;
        DisplayName = _preloadServer.ToString();
        Initialize();
    }

    /// <summary>
    /// Create empty template
    /// </summary>
    public EcoDmsServerSettings()
    {
        // Nothing to preload, so reads come straight from the controls from the start.
        _loaded = true;
        Initialize();
    }

    /// <summary>
    /// InitializeComponent must run first, because the handlers and validators below attach to the
    /// controls it creates.
    /// </summary>
    private void Initialize()
    {
        InitializeComponent();

        // Enable scrolling on the combobox text
        cbBelegnummer.DropDown += FormsExtension.AutoSizeComboBoxDropDown;
        cbKontonummer.DropDown += FormsExtension.AutoSizeComboBoxDropDown;
        cbStandardDokumentenart.DropDown += FormsExtension.AutoSizeComboBoxDropDown;
        cbStandardOrdner.DropDown += FormsExtension.AutoSizeComboBoxDropDown;
        cbDokumentenart.DropDown += FormsExtension.AutoSizeComboBoxDropDown;
        cbOrdner.DropDown += FormsExtension.AutoSizeComboBoxDropDown;

        // Update the controller when focus changes on a verbindungseinstellungen
        tbServer.Leave += CheckEcoConnection;
        tbPort.Leave += CheckEcoConnection;
        tbUsername.Leave += CheckEcoConnection;
        tbPassword.Leave += CheckEcoConnection;

        // Check if valid on changes
        tbServer.TextChanged += HandleDataChanged;
        tbPort.TextChanged += HandleDataChanged;
        tbUsername.TextChanged += HandleDataChanged;
        tbPassword.TextChanged += HandleDataChanged;
        cbBelegnummer.SelectedIndexChanged += HandleDataChanged;
        cbKontonummer.SelectedIndexChanged += HandleDataChanged;
        cbStandardDokumentenart.SelectedIndexChanged += HandleDataChanged;
        cbStandardOrdner.SelectedIndexChanged += HandleDataChanged;
        cbDokumentenart.SelectedIndexChanged += HandleDataChanged;
        cbOrdner.SelectedIndexChanged += HandleDataChanged;

        AddValidation();
    }

    /// <summary>
    /// Runs on every keystroke and selection change, so validation of all enabled children runs
    /// that often.
    /// </summary>
    private void HandleDataChanged(object? sender, EventArgs e)
    {
        Valid = IsValid();
    }

    /// <summary>
    /// An async void event handler: the Leave event does not wait for the connection attempt to
    /// finish.
    /// </summary>
    private async void CheckEcoConnection(object? sender, EventArgs e)
    {
        await CheckServer();
    }

    /// <summary>
    /// Returns the verbindungseinstellungen when entirely valid
    /// </summary>
    /// <returns></returns>
    private ServerSettings? GetServerSettings()
    {
        ServerSettings? newSettings;

        // Before loading, the stored connection of the preloaded server is returned, so a control
        // that holds a server but has not loaded yet can still connect with it.
        if (!_loaded)
        {
            if (_preloadServer == null)
            {
                return null;
            }

            newSettings = _preloadServer.Verbindungseinstellungen;
        }
        else
        {
            // A port that is not an int gives null instead of partial settings, for example "81a0"
            // or an empty box.
            if(!int.TryParse(tbPort.Text, out var port))
            {
                return null;
            }
            
            newSettings = new ServerSettings()
            {
                Server = tbServer.Text,
                Port = port,
                Username = tbUsername.Text,
                Password = tbPassword.Text
            };
        }

        return newSettings;
    }

    /// <summary>
    /// Returns all ecoDMS things to configure this server, returns null when the controls aren't enough to create it
    /// </summary>
    /// <returns></returns>
    public async Task<EcoDmsController?> GetController()
    {
        EcoDmsController? controller;

        var connectionSettings = GetServerSettings();
        if (connectionSettings != null && connectionSettings.IsValid())
        {
            try
            {
                var url = $"{connectionSettings.Server}:{connectionSettings.Port}/api/";
                if (!url.StartsWith("http://") && !url.StartsWith("https://"))
                {
                    url = "http://" + url;
                }
                var uri = new UriBuilder(url);
                // Credentials are passed as one "user:password" string. Any exception while
                // connecting ends as a null controller, so callers cannot tell an unreachable
                // server from bad credentials; the cause is logged.
                controller = await EcoDmsController.CreateAsync(uri.Uri,
                    connectionSettings.Username + ":" + connectionSettings.Password, _logger, 10);
            }
            catch (Exception ex)
            {
                _logger.Error(ex.Message);
                controller = null;
            }
        }
        else
        {
            controller = null;
        }

        return controller;
    }

    private async Task CheckServer()
    {
        // A null controller covers invalid settings as well as a failed connection, and both
        // disable the lists below.
        var controller = await GetController();
        
        if (controller != null)
        {
            cbBelegnummer.Enabled = true;
            cbBelegnummer.SetComboBoxSource(controller.ClassifyAttributes.Select(x => x).ToList(), "Value",
                "Key");
            cbKontonummer.Enabled = true;
            cbKontonummer.SetComboBoxSource(controller.ClassifyAttributes.Select(x => x).ToList(), "Value",
                "Key");
            cbDokumentenart.Enabled = true;
            cbDokumentenart.SetComboBoxSource(controller.Dokumentenarten.Select(x => x).ToList(), "Name", "Id");
            cbStandardDokumentenart.Enabled = true;
            cbStandardDokumentenart.SetComboBoxSource(controller.Dokumentenarten.Select(x => x).ToList(), "Name", "Id");

            // The "Alle" entry with OId "-1" is added to the list the controller returned, before
            // the display names are built from that same list.
            var folders = controller.EcoDmsOrdnerListe;
            folders.Add(new EcoDMSOrdnerCL() { OId = "-1", Foldername = "Alle" });
            foreach (var folder in folders)
            {
                folder.IxnotorDisplayName =
                    EcoDmsPathNameGenerator.GetEcoDmsFolderPath(folder.OId, controller.EcoDmsOrdnerListe);
            }

            // OrderBy is deferred and sorts by IxnotorDisplayName, so the display names must be
            // assigned before either combobox enumerates this sequence.
            var foldersOrdered = folders.OrderBy(x => x.IxnotorDisplayName);

            cbOrdner.Enabled = true;
            cbOrdner.SetComboBoxSource(foldersOrdered, "IxnotorDisplayName", "OId");
            
            cbStandardOrdner.Enabled = true;
            cbStandardOrdner.SetComboBoxSource(foldersOrdered, "IxnotorDisplayName", "OId");
        }
        else
        {
            // Disable everything
            cbKontonummer.Enabled = false;
            cbBelegnummer.Enabled = false;
            cbDokumentenart.Enabled = false;
            cbOrdner.Enabled = false;
            cbStandardOrdner.Enabled = false;
            cbStandardDokumentenart.Enabled = false;
        }
    }

    /// <summary>
    /// Replaces the preloaded server and reloads the controls from it.
    /// </summary>
    public Task LoadSettings(ecoDMSServer server)
    {
        _preloadServer = server;
        // The new server is copied into the controls even when they were filled before.
        _loaded = false;
        
        return LoadSettings();
    }

    /// <summary>
    /// Overlay created by Loading(true) and removed by Loading(false).
    /// </summary>
    private Panel _loadingPanel;
    
    public async Task LoadSettings()
    {
        // Runs only once per preloaded server; later calls after `_loaded` is set do nothing until
        // LoadSettings(server) resets the flag.
        if (!_loaded && _preloadServer != null)
        {
            DisplayName = _preloadServer.Name;
            Loading(true);

            // Fill verbindungseinstellungen
            if (_preloadServer.Verbindungseinstellungen != null)
            {
                tbServer.Text = _preloadServer.Verbindungseinstellungen.Server;
                tbPort.Text = _preloadServer.Verbindungseinstellungen.Port.ToString();
                tbUsername.Text = _preloadServer.Verbindungseinstellungen.Username;
                tbPassword.Text = _preloadServer.Verbindungseinstellungen.Password;
            }

            chkNurOhneFehler.Checked = _preloadServer.NurBerichteOhneFehlerArchivieren;

            // While `_loaded` is still false, the connection comes from the preloaded settings and
            // not from the text boxes. The lists must be filled before the saved selections below
            // can be matched against their items.
            await CheckServer();

            // Each selection looks up the saved key or id in the freshly filled items; when
            // nothing matches, FirstOrDefault gives no item to select.
            cbBelegnummer.SelectedItem =
                cbBelegnummer.Items.Cast<KeyValuePair<string, string>>()
                    .Where(x => x.Key == _preloadServer.Belegnummernfeld)
                    .FirstOrDefault();
            cbKontonummer.SelectedItem =
                cbBelegnummer.Items.Cast<KeyValuePair<string, string>>()
                    .Where(x => x.Key == _preloadServer.KontonummernFeld)
                    .FirstOrDefault();
            cbDokumentenart.SelectedItem =
                cbDokumentenart.Items.Cast<EcoDMSDokumentenartenCL>()
                    .Where(x => x.Id == _preloadServer.ArchivierungDokumentenart)
                    .FirstOrDefault();
            cbOrdner.SelectedItem = cbOrdner.Items.Cast<EcoDMSOrdnerCL>()
                .Where(x => x.OId == _preloadServer.ArchivierungOrdnerOid).FirstOrDefault();

            cbStandardDokumentenart.SelectedItem =
                cbStandardDokumentenart.Items.Cast<EcoDMSDokumentenartenCL>()
                    .Where(x => x.Id == _preloadServer.StandardDokumentenart)
                    .FirstOrDefault();
            cbStandardOrdner.SelectedItem = cbStandardOrdner.Items.Cast<EcoDMSOrdnerCL>()
                .Where(x => x.OId == _preloadServer.StandardOrdnerOid).FirstOrDefault();

            // From here on, GetSettings builds its result from the controls instead of returning
            // the preloaded object.
            _loaded = true;
            Loading(false);
        }
    }

    /// <summary>
    /// Returns the complete settings for this archive step when every control is valid
    /// </summary>
    /// <returns></returns>
    public ecoDMSServer? GetSettings()
    {
        ecoDMSServer? server;
        
        // The early return means a control that has not loaded yet returns the preloaded server
        // itself, including its stored connection.
        if (!_loaded)
        {
            if (_preloadServer == null)
            {
                return null;
            }

            return _preloadServer;
        }
        else
        {
            server = new ecoDMSServer();
            server.Name = DisplayName;

            // An empty selection is stored as an empty field name, 0 for document types and the
            // folder OId of `Program._alleOrdner`.
            server.Belegnummernfeld = cbBelegnummer.SelectedItem == null
                ? string.Empty
                : ((KeyValuePair<string, string>)cbBelegnummer.SelectedItem).Key;
            server.KontonummernFeld = cbKontonummer.SelectedItem == null
                ? string.Empty
                : ((KeyValuePair<string, string>)cbKontonummer.SelectedItem).Key;
            server.NurBerichteOhneFehlerArchivieren = chkNurOhneFehler.Checked;
            server.ArchivierungDokumentenart = cbDokumentenart.SelectedItem == null
                ? 0
                : ((EcoDMSDokumentenartenCL)cbDokumentenart.SelectedItem).Id;
            server.ArchivierungOrdnerOid = cbOrdner.SelectedItem == null
                ? Program._alleOrdner.OId
                : ((EcoDMSOrdnerCL)cbOrdner.SelectedItem).OId;

            server.StandardDokumentenart = cbStandardDokumentenart.SelectedItem == null
                ? 0
                : ((EcoDMSDokumentenartenCL)cbStandardDokumentenart.SelectedItem).Id;
            server.StandardOrdnerOid = cbStandardOrdner.SelectedItem == null
                ? Program._alleOrdner.OId
                : ((EcoDMSOrdnerCL)cbStandardOrdner.SelectedItem).OId;
        }

        // Fill verbindungseinstellungen when valid
        var verbindungseinstellungen = GetServerSettings();
        // Only the path that builds the server from the controls gets here. When the port does not
        // parse, the new server keeps whatever default connection ecoDMSServer gives it.
        if(verbindungseinstellungen != null)
        {
            server.Verbindungseinstellungen = verbindungseinstellungen;
        }

        return server;
    }

    /// <summary>
    /// Add IsValid check for all controls (or create a not empty where it doesnt make sense)
    /// </summary>
    private void AddValidation()
    {
        // Each field gets its own check and message. Whether a check counts depends on IsValid,
        // which validates only enabled children.
        tbServer.AddValidation(() => !string.IsNullOrWhiteSpace(tbServer.Text),
            "Es muss ein Server angegeben werden");
        tbPort.AddValidation(() => !string.IsNullOrWhiteSpace(tbPort.Text),
            "Es muss ein Port angegeben werden");
        // Only checks that the port is an int. No range is enforced, so 0 or 99999 pass, and an
        // empty port fails validation.
        tbPort.AddValidation(() => int.TryParse(tbPort.Text, out _), "Der Port muss eine Zahl sein");
        tbUsername.AddValidation(() => !string.IsNullOrWhiteSpace(tbUsername.Text),
            "Es muss ein Benutzer angegeben werden");
        tbPassword.AddValidation(() => !string.IsNullOrWhiteSpace(tbPassword.Text),
            "Es muss ein Passwort angegeben werden");

        // Only these two lists are required; the attribute fields and the default lists may stay
        // unselected.
        cbDokumentenart.AddValidation(() => cbDokumentenart.SelectedItem != null && cbDokumentenart.SelectedIndex >= 0,
            "Es muss eine Archivierungs Dokumentenart ausgewählt werden");
        cbOrdner.AddValidation(() => cbOrdner.SelectedItem != null && cbOrdner.SelectedIndex >= 0,
            "Es muss ein Archivierungs Ordner ausgewählt werden");
    }

    /// <summary>
    /// Validiert das EcoDmsServerSetting
    /// </summary>
    /// <returns></returns>
    public bool IsValid()
    {
        // Validate all enabled child controls
        ValidateChildren(ValidationConstraints.Enabled);

        // Returns false wenn es unvalide Felder gibt
        return Validation.Validation.IsValid(this);
    }

    public override string ToString()
    {
        // The doubled braces give the literal text "{index}". For example, "Server A" becomes
        // "[{index}] Server A"; when GetSettings returns a server, its own ToString replaces the
        // name.
        var result = $"[{{index}}] {DisplayName}";
        
        var settings = GetSettings();
        if (settings != null)
        {
            result = $"[{{index}}] {settings.ToString()}";
        }

        return result;
    }

    public void Loading(bool loading)
    {
        if (loading)
        {
            // Removes any earlier overlay first, so repeated calls do not stack panels.
            Loading(false);
            _loadingPanel = new Panel();
            _loadingPanel.Size = ClientSize;
            // Gray at alpha 150 of 255 keeps the settings partly visible behind the overlay.
            _loadingPanel.BackColor = Color.FromArgb(150, Color.Gray);
            _loadingPanel.Left = 0;
            _loadingPanel.Top = 0;
            _loadingPanel.Dock = DockStyle.Fill;
            Controls.Add(_loadingPanel);

            var loadingLabel = new Label();
            loadingLabel.AutoSize = false;
            loadingLabel.Dock = DockStyle.Fill;
            loadingLabel.TextAlign = ContentAlignment.MiddleCenter;
            loadingLabel.Text = "Lädt...";
            _loadingPanel.Controls.Add(loadingLabel);

            _loadingPanel.BringToFront();
        }
        else if(_loadingPanel != null)
        {
            // The overlay is detached and disposed, but the field still refers to it afterwards.
            Controls.Remove(_loadingPanel);
            _loadingPanel.Dispose();
        }
    }
}
