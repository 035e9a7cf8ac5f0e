namespace RechnungsChecker
{
    partial class JtlDokumentSettings
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Release the resources used by the component.
        /// </summary>
        /// <param name="disposing">If to be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            chkRearchivieren = new CheckBox();
            cbOrdner = new ComboBox();
            lblStatus = new Label();
            gbArchivierung = new GroupBox();
            cbStatus = new ComboBox();
            lblOrdner = new Label();
            cbDokumentenart = new ComboBox();
            lblDokumentenart = new Label();
            cbExportVorlage = new ComboBox();
            lblExportVorlage = new Label();
            tbExportPfad = new TextBox();
            lblExportPfad = new Label();
            chkArchivieren = new CheckBox();
            dgvAttributeSelection = new DataGridView();
            attributeName = new DataGridViewTextBoxColumn();
            attributeValue = new DataGridViewTextBoxColumn();
            chkKlassifizierbarFürAlle = new CheckBox();
            chkSichtbarFürAlle = new CheckBox();
            gbArchivierung.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvAttributeSelection).BeginInit();
            SuspendLayout();
            // 
            // chkRearchivieren
            // 
            chkRearchivieren.AutoSize = true;
            chkRearchivieren.Location = new Point(307, 3);
            chkRearchivieren.Name = "chkRearchivieren";
            chkRearchivieren.Size = new Size(174, 19);
            chkRearchivieren.TabIndex = 2;
            chkRearchivieren.Text = "Bearbeitete neu archivieren?";
            chkRearchivieren.UseVisualStyleBackColor = true;
            // 
            // cbOrdner
            // 
            cbOrdner.DropDownStyle = ComboBoxStyle.DropDownList;
            cbOrdner.Enabled = false;
            cbOrdner.FormattingEnabled = true;
            cbOrdner.Location = new Point(108, 90);
            cbOrdner.Name = "cbOrdner";
            cbOrdner.Size = new Size(182, 23);
            cbOrdner.TabIndex = 13;
            // 
            // lblStatus
            // 
            lblStatus.AutoSize = true;
            lblStatus.Location = new Point(63, 59);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new Size(39, 15);
            lblStatus.TabIndex = 10;
            lblStatus.Text = "Status";
            // 
            // gbArchivierung
            // 
            gbArchivierung.Controls.Add(cbStatus);
            gbArchivierung.Controls.Add(lblOrdner);
            gbArchivierung.Controls.Add(cbDokumentenart);
            gbArchivierung.Controls.Add(lblDokumentenart);
            gbArchivierung.Controls.Add(lblStatus);
            gbArchivierung.Controls.Add(cbOrdner);
            gbArchivierung.Location = new Point(3, 86);
            gbArchivierung.Name = "gbArchivierung";
            gbArchivierung.Size = new Size(294, 122);
            gbArchivierung.TabIndex = 9;
            gbArchivierung.TabStop = false;
            gbArchivierung.Text = "Archivierung";
            // 
            // cbStatus
            // 
            cbStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            cbStatus.Enabled = false;
            cbStatus.FormattingEnabled = true;
            cbStatus.Location = new Point(108, 56);
            cbStatus.Name = "cbStatus";
            cbStatus.Size = new Size(182, 23);
            cbStatus.TabIndex = 11;
            // 
            // lblOrdner
            // 
            lblOrdner.AutoSize = true;
            lblOrdner.Location = new Point(58, 93);
            lblOrdner.Name = "lblOrdner";
            lblOrdner.Size = new Size(44, 15);
            lblOrdner.TabIndex = 12;
            lblOrdner.Text = "Ordner";
            // 
            // cbDokumentenart
            // 
            cbDokumentenart.DropDownStyle = ComboBoxStyle.DropDownList;
            cbDokumentenart.Enabled = false;
            cbDokumentenart.FormattingEnabled = true;
            cbDokumentenart.Location = new Point(108, 22);
            cbDokumentenart.Name = "cbDokumentenart";
            cbDokumentenart.Size = new Size(180, 23);
            cbDokumentenart.TabIndex = 8;
            // 
            // lblDokumentenart
            // 
            lblDokumentenart.AutoSize = true;
            lblDokumentenart.Location = new Point(12, 25);
            lblDokumentenart.Name = "lblDokumentenart";
            lblDokumentenart.Size = new Size(90, 15);
            lblDokumentenart.TabIndex = 7;
            lblDokumentenart.Text = "Dokumentenart";
            // 
            // cbExportVorlage
            // 
            cbExportVorlage.DropDownStyle = ComboBoxStyle.DropDownList;
            cbExportVorlage.Enabled = false;
            cbExportVorlage.FormattingEnabled = true;
            cbExportVorlage.Location = new Point(96, 28);
            cbExportVorlage.Name = "cbExportVorlage";
            cbExportVorlage.Size = new Size(180, 23);
            cbExportVorlage.TabIndex = 4;

            // 
            // lblExportVorlage
            // 
            lblExportVorlage.AutoSize = true;
            lblExportVorlage.Location = new Point(0, 31);
            lblExportVorlage.Name = "lblExportVorlage";
            lblExportVorlage.Size = new Size(91, 15);
            lblExportVorlage.TabIndex = 3;
            lblExportVorlage.Text = "Speichervorlage";
            // 
            // tbExportPfad
            // 
            tbExportPfad.Location = new Point(96, 57);
            tbExportPfad.Name = "tbExportPfad";
            tbExportPfad.Size = new Size(180, 23);
            tbExportPfad.TabIndex = 6;

            // 
            // lblExportPfad
            // 
            lblExportPfad.AutoSize = true;
            lblExportPfad.Location = new Point(14, 60);
            lblExportPfad.Name = "lblExportPfad";
            lblExportPfad.Size = new Size(76, 15);
            lblExportPfad.TabIndex = 5;
            lblExportPfad.Text = "Speicherpfad";
            // 
            // chkArchivieren
            // 
            chkArchivieren.AutoSize = true;
            chkArchivieren.Location = new Point(3, 3);
            chkArchivieren.Name = "chkArchivieren";
            chkArchivieren.Size = new Size(202, 19);
            chkArchivieren.TabIndex = 1;
            chkArchivieren.Text = "Automatische Nacharchivierung?";
            chkArchivieren.UseVisualStyleBackColor = true;
            // 
            // dgvAttributeSelection
            // 
            dgvAttributeSelection.AllowUserToAddRows = false;
            dgvAttributeSelection.AllowUserToDeleteRows = false;
            dgvAttributeSelection.AllowUserToResizeRows = false;
            dgvAttributeSelection.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvAttributeSelection.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvAttributeSelection.Columns.AddRange(new DataGridViewColumn[] { attributeName, attributeValue });
            dgvAttributeSelection.Location = new Point(319, 86);
            dgvAttributeSelection.Name = "dgvAttributeSelection";
            dgvAttributeSelection.RowTemplate.Height = 25;
            dgvAttributeSelection.Size = new Size(315, 122);
            dgvAttributeSelection.TabIndex = 18;
            dgvAttributeSelection.MouseMove += dgvAttributeSelection_MouseMove;


            // 
            // attributeName
            // 
            attributeName.HeaderText = "Name";
            attributeName.Name = "attributeName";
            // 
            // attributeValue
            // 
            attributeValue.HeaderText = "Wert";
            attributeValue.Name = "attributeValue";
            // 
            // chkKlassifizierbarFürAlle
            // 
            chkKlassifizierbarFürAlle.AutoSize = true;
            chkKlassifizierbarFürAlle.Location = new Point(319, 61);
            chkKlassifizierbarFürAlle.Name = "chkKlassifizierbarFürAlle";
            chkKlassifizierbarFürAlle.Size = new Size(145, 19);
            chkKlassifizierbarFürAlle.TabIndex = 21;
            chkKlassifizierbarFürAlle.Text = "Klassifizierbar Für Alle?";
            chkKlassifizierbarFürAlle.UseVisualStyleBackColor = true;
            // 
            // chkSichtbarFürAlle
            // 
            chkSichtbarFürAlle.AutoSize = true;
            chkSichtbarFürAlle.Location = new Point(319, 41);
            chkSichtbarFürAlle.Name = "chkSichtbarFürAlle";
            chkSichtbarFürAlle.Size = new Size(117, 19);
            chkSichtbarFürAlle.TabIndex = 20;
            chkSichtbarFürAlle.Text = "Sichtbar Für Alle?";
            chkSichtbarFürAlle.UseVisualStyleBackColor = true;
            // 
            // JtlDokumentSettings
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(chkKlassifizierbarFürAlle);
            Controls.Add(chkSichtbarFürAlle);
            Controls.Add(dgvAttributeSelection);
            Controls.Add(chkRearchivieren);
            Controls.Add(gbArchivierung);

            Controls.Add(cbExportVorlage);
            Controls.Add(lblExportVorlage);
            Controls.Add(tbExportPfad);
            Controls.Add(lblExportPfad);
            Controls.Add(chkArchivieren);
            Name = "JtlDokumentSettings";
            Size = new Size(658, 231);
            gbArchivierung.ResumeLayout(false);
            gbArchivierung.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dgvAttributeSelection).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private CheckBox chkRearchivieren;
        private ComboBox cbOrdner;
        private Label lblStatus;
        private GroupBox gbArchivierung;
        private ComboBox cbStatus;
        private Label lblOrdner;
        private ComboBox cbDokumentenart;
        private Label lblDokumentenart;
        private ComboBox cbExportVorlage;
        private Label lblExportVorlage;
        private TextBox tbExportPfad;
        private Label lblExportPfad;
        private CheckBox chkArchivieren;
        private DataGridView dgvAttributeSelection;
        private DataGridViewTextBoxColumn attributeName;
        private DataGridViewTextBoxColumn attributeValue;
        private CheckBox chkKlassifizierbarFürAlle;
        private CheckBox chkSichtbarFürAlle;
    }
}
