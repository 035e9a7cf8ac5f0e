/*
 * Edits one Core.JtlDokument: the settings for archiving into ecoDMS, with export template, path,
 * document type, status, folder, two visibility flags and a grid of fixed attribute values.
 * SetVorlagen fills the template list, and SetData copies the settings into the controls and keeps
 * them in _settings. PopulateEcoDMSData then loads the ecoDMS lists from a controller and, when
 * load is true, preselects the stored choices and fills the attribute grid from them. GetData
 * reads everything back into a new object, ValidateAttributeSelection and the registered
 * validators check the input, and edits of the main fields raise DataChanged for the host.
 */
using ecoDMS.Library;
using RechnungsChecker.Core;
using System.ComponentModel;
using System.Drawing;
using System.Text;

namespace RechnungsChecker;

public partial class JtlDokumentSettings : UserControl
{
    /// <summary>
    /// Set by SetData; PopulateEcoDMSData and PopulateDataGridView read it to preselect stored
    /// values, so SetData must run before them for a loaded document to show its choices.
    /// </summary>
    private Core.JtlDokument _settings = null!;

    public event EventHandler? DataChanged;

    public JtlDokumentSettings()
    {
        InitializeComponent();

        cbDokumentenart.DropDown += FormsExtension.AutoSizeComboBoxDropDown;
        cbExportVorlage.DropDown += FormsExtension.AutoSizeComboBoxDropDown;
        cbOrdner.DropDown += FormsExtension.AutoSizeComboBoxDropDown;
        cbStatus.DropDown += FormsExtension.AutoSizeComboBoxDropDown;

        // Only these seven controls raise DataChanged; the two visibility checkboxes and the
        // attribute grid are not wired here.
        chkArchivieren.CheckedChanged += HandleDataChanged;
        chkRearchivieren.CheckedChanged += HandleDataChanged;
        cbDokumentenart.SelectedIndexChanged += HandleDataChanged;
        cbExportVorlage.SelectedIndexChanged += HandleDataChanged;
        cbStatus.SelectedIndexChanged += HandleDataChanged;
        cbOrdner.SelectedIndexChanged += HandleDataChanged;
        tbExportPfad.TextChanged += HandleDataChanged;

        // Runs after InitializeComponent because the validators capture the controls it creates.
        AddValidation();
    }

    /// <summary>
    /// Shared handler for CheckedChanged, SelectedIndexChanged and TextChanged, forwarding each one
    /// as a single DataChanged event raised by this control.
    /// </summary>
    private void HandleDataChanged(object? sender, EventArgs e)
    {
        OnDataChanged(e);
    }

    protected virtual void OnDataChanged(EventArgs e)
    {
        DataChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Builds a fresh object from the controls on each call, with -1 for an unselected template,
    /// document type or status and an empty string for an unselected folder.
    /// </summary>
    public Core.JtlDokument GetData()
    {
        var jtlDokument = new Core.JtlDokument
        {
            Archivieren = chkArchivieren.Checked,
            BearbeiteteArchivieren = chkRearchivieren.Checked,
            Dokumentenart = cbDokumentenart.SelectedItem == null ? -1 : ((EcoDMSDokumentenartenCL)cbDokumentenart.SelectedItem).Id,
            ExportPfad = tbExportPfad.Text,
            ExportVorlage = cbExportVorlage.SelectedItem == null ? -1 : ((KeyValuePair<int, string>)cbExportVorlage.SelectedItem).Key,
            Status = cbStatus.SelectedItem == null ? -1 : ((EcoDMSStatiCL)cbStatus.SelectedItem).Id,
            OrdnerOid = cbOrdner.SelectedItem == null ? string.Empty : ((EcoDMSOrdnerCL)cbOrdner.SelectedItem).OId,
            SichtbarFürAlle = chkSichtbarFürAlle.Checked,
            KlassifizierbarFürAlle = chkKlassifizierbarFürAlle.Checked
        };

        // Each grid row holds the attribute object in its name cell, as placed there by
        // PopulateDataGridView, so the cast below relies on rows coming only from that method.
        foreach (DataGridViewRow attributSelect in dgvAttributeSelection.Rows)
        {
            //get data
            var attribute = (ecoDMSDetailedClassifyAttribute)attributSelect.Cells["attributeName"].Value;
            var attributeData = string.Empty;
            var cell = attributSelect.Cells["attributeValue"];

            switch (attribute.Type)
            {
                case ecoDMSClassifyAttributeTypes.type_boolean:
                {
                    // Checked is stored as "2" and unchecked as "0", the same code
                    // PopulateDataGridView reads back; a null cell gives an empty value.
                    attributeData = cell.Value != null ? (bool)cell.Value ? "2" : "0" : string.Empty;
                    break;
                }

                case ecoDMSClassifyAttributeTypes.type_text:
                case ecoDMSClassifyAttributeTypes.type_listing:
                case ecoDMSClassifyAttributeTypes.type_decimalnumber:
                case ecoDMSClassifyAttributeTypes.type_date:
                case ecoDMSClassifyAttributeTypes.type_timestamp:
                {
                    // These types keep the cell text as entered; for a listing the text is the
                    // chosen entry, which may be the empty first item.
                    attributeData = cell.Value != null ? cell.Value.ToString() ?? string.Empty : string.Empty;
                    break;
                }
                case ecoDMSClassifyAttributeTypes.type_none:
                default:
                    // Skips the Add below, so attributes of type_none or unknown types never reach
                    // StaticEcoDMSAttributes.
                    continue;
            }
            
            jtlDokument.StaticEcoDMSAttributes.Add(new StaticEcoDMSAttribut()
            {
                Key = attribute.Id,
                Value = attributeData
            });
        }
        return jtlDokument;
    }

    /// <summary>
    /// Checks every grid row and returns true with an empty message when nothing failed; otherwise
    /// the message holds one or two lines per bad cell.
    /// </summary>
    public (bool isValid, string validateString) ValidateAttributeSelection()
    {
        StringBuilder validateStringBuilder = new StringBuilder();
        foreach (DataGridViewRow attributSelect in dgvAttributeSelection.Rows)
        {
            var attribute = (ecoDMSDetailedClassifyAttribute)attributSelect.Cells["attributeName"].Value;
            _ = string.Empty;
            DataGridViewCell cell = attributSelect.Cells["attributeValue"];
            // Reset first so a cell that was marked red on an earlier pass turns white again once
            // its value is valid.
            cell.Style.BackColor = Color.White;

            switch (attribute.Type)
            {
                case ecoDMSClassifyAttributeTypes.type_listing:
                {
                    if (cell.Value != null)
                    {
                        var attributeData = cell.Value.ToString();
                        // Blank text passes, and so does any value when the attribute has no list
                        // of allowed entries.
                        if (!string.IsNullOrWhiteSpace(attributeData) && attribute.ClassificationContent != null && !attribute.ClassificationContent.Contains(attributeData))
                        {
                            validateStringBuilder.AppendLine($"Der ausgewählte Wert des Attributs \"{attribute.Name}\" ist nicht Teil der erlaubten Werte!");
                            validateStringBuilder.AppendLine($"Erlaubte Werte: {string.Join(",", attribute.ClassificationContent)}");
                            cell.Style.BackColor = Color.Red;
                        }
                    }
                    break;
                }

                case ecoDMSClassifyAttributeTypes.type_date:
                case ecoDMSClassifyAttributeTypes.type_timestamp:
                {
                    if (cell.Value != null)
                    {
                        var attributeData = cell.Value.ToString();
                        // DateTime.TryParse with no culture argument uses the current culture, so
                        // what counts as a date follows the machine's regional settings.
                        if (!string.IsNullOrWhiteSpace(attributeData) && !DateTime.TryParse(attributeData, out DateTime _))
                        {
                            validateStringBuilder.AppendLine($"Das Datum des Attribut \"{attribute.Name}\" ist kein korrektes Datum!");
                            cell.Style.BackColor = Color.Red;
                        }
                    }
                    break;
                }
                case ecoDMSClassifyAttributeTypes.type_decimalnumber:
                {
                    if (cell.Value != null)
                    {
                        var attributeData = cell.Value.ToString();
                        // Only whole numbers pass: "42" is accepted, while "12,5" or "12.5" fails
                        // int.TryParse and marks the cell red.
                        if (!string.IsNullOrWhiteSpace(attributeData) && !int.TryParse(attributeData, out int _))
                        {
                            validateStringBuilder.AppendLine($"Das Datum des Attribut \"{attribute.Name}\" ist keine Zahl!");
                            cell.Style.BackColor = Color.Red;
                        }
                    }

                    break;
                }
            }
        }
        var result = validateStringBuilder.ToString();
        // Validity comes from the text alone: any appended line makes isValid false.
        return (string.IsNullOrWhiteSpace(result), result);
    }

    /// <summary>
    /// With a controller, fills the type, status and folder lists and the attribute grid; with
    /// null, empties and disables them. Pass load true only after SetData so the stored choices are
    /// selected; otherwise the selections are cleared.
    /// </summary>
    public void PopulateEcoDMSData(EcoDmsController? controller, bool load = false)
    {
        if (controller != null)
        {
            cbDokumentenart.SetComboBoxSource(controller.Dokumentenarten.Select(x => x).ToList(), "Name", "Id");
            // The list stays disabled when the controller has no document types, so the user
            // cannot pick from an empty list.
            cbDokumentenart.Enabled = controller.Dokumentenarten.Count > 0;
            if (controller.EcoDmsStatusListe != null)
            {
                cbStatus.SetComboBoxSource(controller.EcoDmsStatusListe, "Name", "Id");
                cbStatus.Enabled = controller.EcoDmsStatusListe.Count > 0;
            }
            else
            {
                cbStatus.Enabled = false;
            }

            cbOrdner.DisplayMember = "IxnotorDisplayName";
            // Cleared first, so a second call after reconnecting does not list the folders twice.
            cbOrdner.Items.Clear();
            // The all-folders entry always comes first, before the folders sorted by OId.
            cbOrdner.Items.Add(Program._alleOrdner);
            foreach (var ordner in controller.EcoDmsOrdnerListe.OrderBy(x => x.OId))
            {
                // The display path is built from the full folder list, so each name can take its
                // parents into account whatever the sort order.
                ordner.IxnotorDisplayName = EcoDmsPathNameGenerator.GetEcoDmsFolderPath(ordner.OId, controller.EcoDmsOrdnerListe);
                cbOrdner.Items.Add(ordner);
            }

            cbOrdner.Enabled = controller.EcoDmsOrdnerListe.Count > 0;

            // With load false, or no settings yet, all three selections are cleared so nothing is
            // chosen by default.
            if (_settings != null && load)
            {
                // FirstOrDefault gives null when the stored Id is no longer in the list, which
                // leaves the box unselected.
                cbDokumentenart.SelectedItem = cbDokumentenart.Items.Cast<EcoDMSDokumentenartenCL>().Where(x => x.Id == _settings.Dokumentenart).FirstOrDefault();
                cbStatus.SelectedItem = cbStatus.Items.Cast<EcoDMSStatiCL>().Where(x => x.Id == _settings.Status).FirstOrDefault();
                // Cast<EcoDMSOrdnerCL> requires every item, including the all-folders entry, to be
                // an EcoDMSOrdnerCL, or the cast throws.
                cbOrdner.SelectedItem = cbOrdner.Items.Cast<EcoDMSOrdnerCL>().Where(x => x.OId == _settings.OrdnerOid).FirstOrDefault();
            }
            else
            {
                cbDokumentenart.SelectedItem = null;
                cbStatus.SelectedItem = null;
                cbOrdner.SelectedItem = null;
            }

            dgvAttributeSelection.Enabled = true;
            PopulateDataGridView(controller);
        }
        else
        {
            cbDokumentenart.Enabled = false;
            cbDokumentenart.DataSource = null;
            cbStatus.Enabled = false;
            cbStatus.DataSource = null;
            cbOrdner.Enabled = false;
            cbOrdner.DataSource = null;
            dgvAttributeSelection.Enabled = false;
            dgvAttributeSelection.Rows.Clear();
        }
    }


    /// <summary>
    /// Rebuilds the grid from the controller's attributes, one row per editable attribute, with a
    /// cell type matching the attribute type and the stored value from _settings filled in.
    /// </summary>
    private void PopulateDataGridView(EcoDmsController controller)
    {
        dgvAttributeSelection.Rows.Clear();
        // Attributes with these Ids are left out of the grid, so GetData never produces fixed
        // values for them.
        List<string> blockedAttributes =
        [
            "docart", "docid", "revision", "rechte", "cdate", "ctimestamp", "mainfolder", "folder"
        ];
        foreach (var attribute in controller.DetailedClassifyAttributes)
        {
            if (blockedAttributes.Contains(attribute.Id))
            {
                continue;
            }
            //nameCell
            var newRow = new DataGridViewRow();
            DataGridViewTextBoxCell nameCell = new DataGridViewTextBoxCell
            {
                Value = attribute
            };
            // The name cell holds the attribute object itself; GetData and
            // ValidateAttributeSelection cast it back to read Id, Type and Name.
            newRow.Cells.Add(nameCell);
            //valueCell
            string? staticValue = null;
            if (_settings != null)
            {
                // Takes the first stored entry whose Key equals the attribute Id, skipping entries
                // with a blank key or value; with no match staticValue stays null.
                staticValue = _settings.StaticEcoDMSAttributes.Where(x => !string.IsNullOrWhiteSpace(x.Key) && !string.IsNullOrWhiteSpace(x.Value)).Where(x => x.Key.Equals(attribute.Id)).Select(x => x.Value).FirstOrDefault();
            }
            switch (attribute.Type)
            {
                case ecoDMSClassifyAttributeTypes.type_none:
                    // continue drops the half-built row, so no row appears for type_none.
                    continue;
                case ecoDMSClassifyAttributeTypes.type_text:
                case ecoDMSClassifyAttributeTypes.type_date:
                case ecoDMSClassifyAttributeTypes.type_timestamp:
                case ecoDMSClassifyAttributeTypes.type_decimalnumber: // only int no float suppored
                    DataGridViewTextBoxCell valueCell = new DataGridViewTextBoxCell();
                    if (!string.IsNullOrWhiteSpace(staticValue))
                    {
                        valueCell.Value = staticValue;
                    }
                    else{
                        valueCell.Value = string.Empty;
                    }
                    newRow.Cells.Add(valueCell);
                    valueCell.ReadOnly = false;
                    break;
                case ecoDMSClassifyAttributeTypes.type_listing:
                    DataGridViewComboBoxCell comboBoxCell = new DataGridViewComboBoxCell();
                    // The empty first entry lets the user clear a listing value; GetData then
                    // stores an empty string.
                    comboBoxCell.Items.Add(string.Empty);
                    if (attribute.ClassificationContent == null)
                    {
                        // A listing with no allowed entries gets no row at all.
                        continue;
                    }
                    foreach (var listingValue in attribute.ClassificationContent)
                    {
                        comboBoxCell.Items.Add(listingValue);
                    }
                    // A stored value that is no longer an allowed entry is not restored, so the
                    // cell starts empty.
                    if (!string.IsNullOrWhiteSpace(staticValue) && attribute.ClassificationContent.Contains(staticValue))
                    {
                        comboBoxCell.Value = staticValue;
                    }
                    newRow.Cells.Add(comboBoxCell);
                    comboBoxCell.ReadOnly = false;
                    break;
                case ecoDMSClassifyAttributeTypes.type_boolean:
                    DataGridViewCheckBoxCell checkboxCell = new DataGridViewCheckBoxCell();
                    if (!string.IsNullOrWhiteSpace(staticValue))
                    {
                        // Only the stored code "2" checks the box; "0" or any other text leaves it
                        // unchecked.
                        checkboxCell.Value = staticValue.Equals("2");
                    }
                    else{
                        checkboxCell.Value = false;
                    }
                    newRow.Cells.Add(checkboxCell);
                    checkboxCell.ReadOnly = false;
                    break;
                default:
                    continue;
            }
            dgvAttributeSelection.Rows.Add(newRow);
        }
    }

    /// <summary>
    /// Sets only the checkboxes, the path and the template here; document type, status and folder
    /// are selected later by PopulateEcoDMSData with load true, from the stored _settings.
    /// </summary>
    public void SetData(Core.JtlDokument settings)
    {
        _settings = settings;
        chkArchivieren.Checked = settings.Archivieren;
        chkRearchivieren.Checked = settings.BearbeiteteArchivieren;
        tbExportPfad.Text = settings.ExportPfad;
        chkSichtbarFürAlle.Checked = settings.SichtbarFürAlle;
        chkKlassifizierbarFürAlle.Checked = settings.KlassifizierbarFürAlle;
        // The template is selected only when SetVorlagen has already filled the list, so call
        // SetVorlagen first.
        if (cbExportVorlage.Items.Count > 0)
        {
            cbExportVorlage.SelectedItem = cbExportVorlage.Items.Cast<KeyValuePair<int, string>>().Where(x => x.Key == settings.ExportVorlage).FirstOrDefault();
        }
    }

    public void SetVorlagen(Dictionary<int, string> vorlagen)
    {
        cbExportVorlage.SetComboBoxSource(vorlagen, "Value", "Key");
        cbExportVorlage.Enabled = vorlagen.Count > 0;
    }

    private void AddValidation()
    {
        // Each rule counts as met while archiving is off or the control is hidden, so the fields
        // are required only when automatic archiving is on and the control is shown.
        Validation.Validation.AddValidation(tbExportPfad, () => !chkArchivieren.Checked || !Visible || !string.IsNullOrWhiteSpace(tbExportPfad.Text), "Es muss ein Speicherpfad angegeben werden");
        Validation.Validation.AddValidation(cbExportVorlage, () => !chkArchivieren.Checked || !Visible || cbExportVorlage.SelectedItem != null, "Es muss eine Speichervorlage ausgewählt werden");
        Validation.Validation.AddValidation(cbDokumentenart, () => !chkArchivieren.Checked || !Visible || cbDokumentenart.SelectedItem != null, "Es muss eine Dokumentenart ausgewählt werden");
        Validation.Validation.AddValidation(cbStatus, () => !chkArchivieren.Checked || !Visible || cbStatus.SelectedItem != null, "Es muss ein Status ausgewählt werden");
        Validation.Validation.AddValidation(cbOrdner, () => !chkArchivieren.Checked || !Visible || cbOrdner.SelectedItem != null, "Es muss ein Ordner ausgewählt werden");

        //Attribute
        Validation.Validation.AddValidation(dgvAttributeSelection, () => ValidateAttributeSelection());
    }

    /// <summary>
    /// Unlike the registered validators, checks all five fields whether or not archiving is
    /// switched on.
    /// </summary>
    public bool IsValid()
    {
        return !string.IsNullOrWhiteSpace(tbExportPfad.Text) && cbExportVorlage.SelectedItem != null && cbDokumentenart.SelectedItem != null && cbStatus.SelectedItem != null && cbOrdner.SelectedItem != null;
    }

    /// <summary>
    /// Hovering over a combo box cell makes it current and starts editing, so the drop-down list is
    /// already active when the user clicks it.
    /// </summary>
    private void dgvAttributeSelection_MouseMove(object sender, MouseEventArgs e)
    {
        DataGridView.HitTestInfo chit = dgvAttributeSelection.HitTest(e.X, e.Y); //determine if the mouse cursor is over a specified column header
        if (chit != DataGridView.HitTestInfo.Nowhere //is not instance of nowhere
            && chit.ColumnIndex >= 0                       //is greater than or equal to 0, which is the starting column index for a System.Windows.Forms.DataGridView
            && chit.ColumnIndex < dgvAttributeSelection.Columns.Count             //is less than the number of columns in the System.Windows.Forms.DataGridView
            && chit.RowIndex != this.dgvAttributeSelection.NewRowIndex     //is not the row for new records
            && chit.RowIndex >= 0                          //is greater than or equal to 0, which is the starting row index for a System.Windows.Forms.DataGridView
            && chit.RowIndex < dgvAttributeSelection.RowCount)                //is less than the number of rows in the System.Windows.Forms.DataGridView
        {
            DataGridViewCell newSelectedCell = dgvAttributeSelection.Rows[chit.RowIndex].Cells[chit.ColumnIndex];
            if (newSelectedCell is DataGridViewComboBoxCell)
            {
                dgvAttributeSelection.CurrentCell = newSelectedCell;
                dgvAttributeSelection.BeginEdit(true);
            }
        }
    }
}
