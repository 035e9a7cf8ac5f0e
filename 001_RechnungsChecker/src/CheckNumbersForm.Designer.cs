namespace RechnungsChecker
{
    partial class CheckNumbersForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckNumbersForm));
            ButtonCheckNummern = new Button();
            LabelDokumentenart = new Label();
            ComboBoxDokumentenArt = new ComboBox();
            PickerZeitraumVon = new DateTimePicker();
            PickerZeitraumBis = new DateTimePicker();
            LabelZeitraumVon = new Label();
            LabelZeitraumBis = new Label();
            TextBoxPrefix = new TextBox();
            LabelPrefix = new Label();
            Statusleiste = new StatusStrip();
            statusGeneral = new ToolStripStatusLabel();
            ListBoxFehlendeBelege = new ListBox();
            GroupBoxFehlendeBelegnummern = new GroupBox();
            MainMenu = new MenuStrip();
            ToolsMenuItem = new ToolStripMenuItem();
            EinstellungenMenuItem = new ToolStripMenuItem();
            HilfeMenuItem = new ToolStripMenuItem();
            HandbuchMenuItem = new ToolStripMenuItem();
            toolStripSeparator5 = new ToolStripSeparator();
            MenuAboutButton = new ToolStripMenuItem();
            lizenzToolStripMenuItem = new ToolStripMenuItem();
            lizenzAktivierenToolStripMenuItem = new ToolStripMenuItem();
            lizenzinformationenToolStripMenuItem = new ToolStripMenuItem();
            lizenzAktualisierenToolStripMenuItem = new ToolStripMenuItem();
            tableLayoutPanel1 = new TableLayoutPanel();
            GroupBoxJTLFehlende = new GroupBox();
            ListBoxJtlFehlende = new ListBox();
            BerichtPrintDialog = new PrintDialog();
            ComboBoxOrdner = new ComboBox();
            LabelOrdner = new Label();
            CheckBoxJTLPrüfen = new CheckBox();
            GroupBoxJTLEinstellungen = new GroupBox();
            cbJtlMandant = new ComboBox();
            RadioJtlBelegartRechnungskorrektur = new RadioButton();
            RadioJtlBelegartRechnung = new RadioButton();
            LabelJtlBis = new Label();
            LabelJtlVon = new Label();
            PickerJtlZeitraumVon = new DateTimePicker();
            PickerJtlZeitraumBis = new DateTimePicker();
            GroupBoxEinstellungen = new GroupBox();
            lblEcoServer = new Label();
            cbEcoServers = new ComboBox();
            TextBoxSuffix = new TextBox();
            LabelSuffix = new Label();
            Statusleiste.SuspendLayout();
            GroupBoxFehlendeBelegnummern.SuspendLayout();
            MainMenu.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            GroupBoxJTLFehlende.SuspendLayout();
            GroupBoxJTLEinstellungen.SuspendLayout();
            GroupBoxEinstellungen.SuspendLayout();
            SuspendLayout();
            // 
            // ButtonCheckNummern
            // 
            ButtonCheckNummern.Enabled = false;
            ButtonCheckNummern.Location = new Point(641, 209);
            ButtonCheckNummern.Name = "ButtonCheckNummern";
            ButtonCheckNummern.Size = new Size(99, 38);
            ButtonCheckNummern.TabIndex = 8;
            ButtonCheckNummern.Text = "Prüfen";
            ButtonCheckNummern.UseVisualStyleBackColor = true;
            ButtonCheckNummern.Click += ButtonCheckNummern_Click;
            // 
            // LabelDokumentenart
            // 
            LabelDokumentenart.AutoSize = true;
            LabelDokumentenart.Location = new Point(43, 50);
            LabelDokumentenart.Name = "LabelDokumentenart";
            LabelDokumentenart.Size = new Size(90, 15);
            LabelDokumentenart.TabIndex = 7;
            LabelDokumentenart.Text = "Dokumentenart";
            // 
            // ComboBoxDokumentenArt
            // 
            ComboBoxDokumentenArt.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBoxDokumentenArt.FormattingEnabled = true;
            ComboBoxDokumentenArt.Location = new Point(139, 47);
            ComboBoxDokumentenArt.Name = "ComboBoxDokumentenArt";
            ComboBoxDokumentenArt.Size = new Size(274, 23);
            ComboBoxDokumentenArt.TabIndex = 2;
            ComboBoxDokumentenArt.SelectedIndexChanged += ValidationControl_ValueChanged;
            // 
            // PickerZeitraumVon
            // 
            PickerZeitraumVon.Location = new Point(139, 165);
            PickerZeitraumVon.Name = "PickerZeitraumVon";
            PickerZeitraumVon.Size = new Size(274, 23);
            PickerZeitraumVon.TabIndex = 6;
            PickerZeitraumVon.ValueChanged += ValidationControl_ValueChanged;
            // 
            // PickerZeitraumBis
            // 
            PickerZeitraumBis.Location = new Point(139, 194);
            PickerZeitraumBis.Name = "PickerZeitraumBis";
            PickerZeitraumBis.Size = new Size(274, 23);
            PickerZeitraumBis.TabIndex = 6;
            PickerZeitraumBis.ValueChanged += ValidationControl_ValueChanged;
            // 
            // LabelZeitraumVon
            // 
            LabelZeitraumVon.AutoSize = true;
            LabelZeitraumVon.Location = new Point(106, 171);
            LabelZeitraumVon.Name = "LabelZeitraumVon";
            LabelZeitraumVon.Size = new Size(27, 15);
            LabelZeitraumVon.TabIndex = 13;
            LabelZeitraumVon.Text = "Von";
            // 
            // LabelZeitraumBis
            // 
            LabelZeitraumBis.AutoSize = true;
            LabelZeitraumBis.Location = new Point(111, 200);
            LabelZeitraumBis.Name = "LabelZeitraumBis";
            LabelZeitraumBis.Size = new Size(22, 15);
            LabelZeitraumBis.TabIndex = 14;
            LabelZeitraumBis.Text = "Bis";
            // 
            // TextBoxPrefix
            // 
            TextBoxPrefix.Location = new Point(139, 107);
            TextBoxPrefix.Name = "TextBoxPrefix";
            TextBoxPrefix.Size = new Size(274, 23);
            TextBoxPrefix.TabIndex = 5;
            // 
            // LabelPrefix
            // 
            LabelPrefix.AutoSize = true;
            LabelPrefix.Location = new Point(96, 110);
            LabelPrefix.Name = "LabelPrefix";
            LabelPrefix.Size = new Size(37, 15);
            LabelPrefix.TabIndex = 16;
            LabelPrefix.Text = "Präfix";
            // 
            // Statusleiste
            // 
            Statusleiste.Items.AddRange(new ToolStripItem[] { statusGeneral });
            Statusleiste.Location = new Point(0, 489);
            Statusleiste.Name = "Statusleiste";
            Statusleiste.Size = new Size(752, 22);
            Statusleiste.TabIndex = 20;
            // 
            // statusGeneral
            // 
            statusGeneral.Name = "statusGeneral";
            statusGeneral.Size = new Size(0, 17);
            // 
            // ListBoxFehlendeBelege
            // 
            ListBoxFehlendeBelege.Dock = DockStyle.Fill;
            ListBoxFehlendeBelege.FormattingEnabled = true;
            ListBoxFehlendeBelege.ItemHeight = 15;
            ListBoxFehlendeBelege.Location = new Point(3, 19);
            ListBoxFehlendeBelege.Name = "ListBoxFehlendeBelege";
            ListBoxFehlendeBelege.Size = new Size(352, 200);
            ListBoxFehlendeBelege.TabIndex = 7;
            // 
            // GroupBoxFehlendeBelegnummern
            // 
            GroupBoxFehlendeBelegnummern.Controls.Add(ListBoxFehlendeBelege);
            GroupBoxFehlendeBelegnummern.Location = new Point(3, 3);
            GroupBoxFehlendeBelegnummern.Name = "GroupBoxFehlendeBelegnummern";
            GroupBoxFehlendeBelegnummern.Size = new Size(358, 222);
            GroupBoxFehlendeBelegnummern.TabIndex = 22;
            GroupBoxFehlendeBelegnummern.TabStop = false;
            GroupBoxFehlendeBelegnummern.Text = "Fehlende Belege in ecoDMS";
            // 
            // MainMenu
            // 
            MainMenu.Items.AddRange(new ToolStripItem[] { ToolsMenuItem, HilfeMenuItem, lizenzToolStripMenuItem });
            MainMenu.Location = new Point(0, 0);
            MainMenu.Name = "MainMenu";
            MainMenu.Size = new Size(752, 24);
            MainMenu.TabIndex = 23;
            MainMenu.Text = "menuStrip1";
            // 
            // ToolsMenuItem
            // 
            ToolsMenuItem.DropDownItems.AddRange(new ToolStripItem[] { EinstellungenMenuItem });
            ToolsMenuItem.Name = "ToolsMenuItem";
            ToolsMenuItem.Size = new Size(46, 20);
            ToolsMenuItem.Text = "&Tools";
            // 
            // EinstellungenMenuItem
            // 
            EinstellungenMenuItem.Name = "EinstellungenMenuItem";
            EinstellungenMenuItem.Size = new Size(145, 22);
            EinstellungenMenuItem.Text = "&Einstellungen";
            EinstellungenMenuItem.Click += OptionsToolStripMenuItem_Click;
            // 
            // HilfeMenuItem
            // 
            HilfeMenuItem.DropDownItems.AddRange(new ToolStripItem[] { HandbuchMenuItem, toolStripSeparator5, MenuAboutButton });
            HilfeMenuItem.Name = "HilfeMenuItem";
            HilfeMenuItem.Size = new Size(44, 20);
            HilfeMenuItem.Text = "&Hilfe";
            // 
            // HandbuchMenuItem
            // 
            HandbuchMenuItem.Name = "HandbuchMenuItem";
            HandbuchMenuItem.Size = new Size(126, 22);
            HandbuchMenuItem.Text = "&Anleitung";
            HandbuchMenuItem.Click += HandbuchMenuItem_Click;
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new Size(123, 6);
            // 
            // MenuAboutButton
            // 
            MenuAboutButton.Name = "MenuAboutButton";
            MenuAboutButton.Size = new Size(126, 22);
            MenuAboutButton.Text = "&Info...";
            MenuAboutButton.Click += MenuAboutButton_Click;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Controls.Add(GroupBoxFehlendeBelegnummern, 0, 0);
            tableLayoutPanel1.Controls.Add(GroupBoxJTLFehlende, 1, 0);
            tableLayoutPanel1.Location = new Point(12, 253);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Size = new Size(728, 229);
            tableLayoutPanel1.TabIndex = 25;
            // 
            // GroupBoxJTLFehlende
            // 
            GroupBoxJTLFehlende.Controls.Add(ListBoxJtlFehlende);
            GroupBoxJTLFehlende.Dock = DockStyle.Fill;
            GroupBoxJTLFehlende.Location = new Point(367, 3);
            GroupBoxJTLFehlende.Name = "GroupBoxJTLFehlende";
            GroupBoxJTLFehlende.Size = new Size(358, 223);
            GroupBoxJTLFehlende.TabIndex = 23;
            GroupBoxJTLFehlende.TabStop = false;
            GroupBoxJTLFehlende.Text = "Fehlende Belege in JTL";
            // 
            // ListBoxJtlFehlende
            // 
            ListBoxJtlFehlende.Dock = DockStyle.Fill;
            ListBoxJtlFehlende.FormattingEnabled = true;
            ListBoxJtlFehlende.ItemHeight = 15;
            ListBoxJtlFehlende.Location = new Point(3, 19);
            ListBoxJtlFehlende.Name = "ListBoxJtlFehlende";
            ListBoxJtlFehlende.Size = new Size(352, 201);
            ListBoxJtlFehlende.TabIndex = 7;
            // 
            // BerichtPrintDialog
            // 
            BerichtPrintDialog.UseEXDialog = true;
            // 
            // ComboBoxOrdner
            // 
            ComboBoxOrdner.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBoxOrdner.FormattingEnabled = true;
            ComboBoxOrdner.Location = new Point(139, 76);
            ComboBoxOrdner.Name = "ComboBoxOrdner";
            ComboBoxOrdner.Size = new Size(274, 23);
            ComboBoxOrdner.TabIndex = 4;
            // 
            // LabelOrdner
            // 
            LabelOrdner.AutoSize = true;
            LabelOrdner.Location = new Point(89, 79);
            LabelOrdner.Name = "LabelOrdner";
            LabelOrdner.Size = new Size(44, 15);
            LabelOrdner.TabIndex = 28;
            LabelOrdner.Text = "Ordner";
            // 
            // CheckBoxJTLPrüfen
            // 
            CheckBoxJTLPrüfen.AutoSize = true;
            CheckBoxJTLPrüfen.Location = new Point(504, 184);
            CheckBoxJTLPrüfen.Name = "CheckBoxJTLPrüfen";
            CheckBoxJTLPrüfen.Size = new Size(118, 19);
            CheckBoxJTLPrüfen.TabIndex = 29;
            CheckBoxJTLPrüfen.Text = "JTL Belege prüfen";
            CheckBoxJTLPrüfen.UseVisualStyleBackColor = true;
            CheckBoxJTLPrüfen.CheckedChanged += CheckBoxJTLPrüfen_CheckedChanged;
            // 
            // GroupBoxJTLEinstellungen
            // 
            GroupBoxJTLEinstellungen.Controls.Add(cbJtlMandant);
            GroupBoxJTLEinstellungen.Controls.Add(RadioJtlBelegartRechnungskorrektur);
            GroupBoxJTLEinstellungen.Controls.Add(RadioJtlBelegartRechnung);
            GroupBoxJTLEinstellungen.Controls.Add(LabelJtlBis);
            GroupBoxJTLEinstellungen.Controls.Add(LabelJtlVon);
            GroupBoxJTLEinstellungen.Controls.Add(PickerJtlZeitraumVon);
            GroupBoxJTLEinstellungen.Controls.Add(PickerJtlZeitraumBis);
            GroupBoxJTLEinstellungen.Location = new Point(437, 24);
            GroupBoxJTLEinstellungen.Name = "GroupBoxJTLEinstellungen";
            GroupBoxJTLEinstellungen.Size = new Size(303, 154);
            GroupBoxJTLEinstellungen.TabIndex = 32;
            GroupBoxJTLEinstellungen.TabStop = false;
            GroupBoxJTLEinstellungen.Text = "JTL Einstellungen";
            // 
            // cbJtlMandant
            // 
            cbJtlMandant.DropDownStyle = ComboBoxStyle.DropDownList;
            cbJtlMandant.FormattingEnabled = true;
            cbJtlMandant.Location = new Point(29, 25);
            cbJtlMandant.Name = "cbJtlMandant";
            cbJtlMandant.Size = new Size(247, 23);
            cbJtlMandant.TabIndex = 38;
            cbJtlMandant.SelectedIndexChanged += cbJtlMandant_SelectedIndexChanged;
            // 
            // RadioJtlBelegartRechnungskorrektur
            // 
            RadioJtlBelegartRechnungskorrektur.AutoSize = true;
            RadioJtlBelegartRechnungskorrektur.Location = new Point(131, 69);
            RadioJtlBelegartRechnungskorrektur.Name = "RadioJtlBelegartRechnungskorrektur";
            RadioJtlBelegartRechnungskorrektur.Size = new Size(145, 19);
            RadioJtlBelegartRechnungskorrektur.TabIndex = 37;
            RadioJtlBelegartRechnungskorrektur.TabStop = true;
            RadioJtlBelegartRechnungskorrektur.Text = "Rechnungskorrekturen";
            RadioJtlBelegartRechnungskorrektur.UseVisualStyleBackColor = true;
            RadioJtlBelegartRechnungskorrektur.CheckedChanged += ValidationControl_ValueChanged;
            // 
            // RadioJtlBelegartRechnung
            // 
            RadioJtlBelegartRechnung.AutoSize = true;
            RadioJtlBelegartRechnung.Location = new Point(29, 69);
            RadioJtlBelegartRechnung.Name = "RadioJtlBelegartRechnung";
            RadioJtlBelegartRechnung.Size = new Size(92, 19);
            RadioJtlBelegartRechnung.TabIndex = 36;
            RadioJtlBelegartRechnung.TabStop = true;
            RadioJtlBelegartRechnung.Text = "Rechnungen";
            RadioJtlBelegartRechnung.UseVisualStyleBackColor = true;
            RadioJtlBelegartRechnung.CheckedChanged += ValidationControl_ValueChanged;
            // 
            // LabelJtlBis
            // 
            LabelJtlBis.AutoSize = true;
            LabelJtlBis.Location = new Point(34, 131);
            LabelJtlBis.Name = "LabelJtlBis";
            LabelJtlBis.Size = new Size(22, 15);
            LabelJtlBis.TabIndex = 35;
            LabelJtlBis.Text = "Bis";
            // 
            // LabelJtlVon
            // 
            LabelJtlVon.AutoSize = true;
            LabelJtlVon.Location = new Point(29, 100);
            LabelJtlVon.Name = "LabelJtlVon";
            LabelJtlVon.Size = new Size(27, 15);
            LabelJtlVon.TabIndex = 34;
            LabelJtlVon.Text = "Von";
            // 
            // PickerJtlZeitraumVon
            // 
            PickerJtlZeitraumVon.Location = new Point(62, 94);
            PickerJtlZeitraumVon.Name = "PickerJtlZeitraumVon";
            PickerJtlZeitraumVon.Size = new Size(214, 23);
            PickerJtlZeitraumVon.TabIndex = 32;
            PickerJtlZeitraumVon.ValueChanged += ValidationControl_ValueChanged;
            // 
            // PickerJtlZeitraumBis
            // 
            PickerJtlZeitraumBis.Location = new Point(62, 125);
            PickerJtlZeitraumBis.Name = "PickerJtlZeitraumBis";
            PickerJtlZeitraumBis.Size = new Size(214, 23);
            PickerJtlZeitraumBis.TabIndex = 33;
            PickerJtlZeitraumBis.ValueChanged += ValidationControl_ValueChanged;
            // 
            // GroupBoxEinstellungen
            // 
            GroupBoxEinstellungen.Controls.Add(lblEcoServer);
            GroupBoxEinstellungen.Controls.Add(cbEcoServers);
            GroupBoxEinstellungen.Controls.Add(TextBoxSuffix);
            GroupBoxEinstellungen.Controls.Add(LabelSuffix);
            GroupBoxEinstellungen.Controls.Add(ComboBoxDokumentenArt);
            GroupBoxEinstellungen.Controls.Add(LabelZeitraumBis);
            GroupBoxEinstellungen.Controls.Add(LabelZeitraumVon);
            GroupBoxEinstellungen.Controls.Add(PickerZeitraumVon);
            GroupBoxEinstellungen.Controls.Add(LabelOrdner);
            GroupBoxEinstellungen.Controls.Add(PickerZeitraumBis);
            GroupBoxEinstellungen.Controls.Add(LabelDokumentenart);
            GroupBoxEinstellungen.Controls.Add(ComboBoxOrdner);
            GroupBoxEinstellungen.Controls.Add(TextBoxPrefix);
            GroupBoxEinstellungen.Controls.Add(LabelPrefix);
            GroupBoxEinstellungen.Location = new Point(12, 24);
            GroupBoxEinstellungen.Name = "GroupBoxEinstellungen";
            GroupBoxEinstellungen.Size = new Size(419, 223);
            GroupBoxEinstellungen.TabIndex = 33;
            GroupBoxEinstellungen.TabStop = false;
            GroupBoxEinstellungen.Text = "Manuelle Einstellungen";
            // 
            // lblEcoServer
            // 
            lblEcoServer.AutoSize = true;
            lblEcoServer.Location = new Point(47, 21);
            lblEcoServer.Name = "lblEcoServer";
            lblEcoServer.Size = new Size(86, 15);
            lblEcoServer.TabIndex = 32;
            lblEcoServer.Text = "ecoDMS Server";
            // 
            // cbEcoServers
            // 
            cbEcoServers.DropDownStyle = ComboBoxStyle.DropDownList;
            cbEcoServers.FormattingEnabled = true;
            cbEcoServers.Location = new Point(139, 18);
            cbEcoServers.Name = "cbEcoServers";
            cbEcoServers.Size = new Size(274, 23);
            cbEcoServers.TabIndex = 31;
            cbEcoServers.SelectedIndexChanged += cbEcoServers_SelectedIndexChanged;
            // 
            // TextBoxSuffix
            // 
            TextBoxSuffix.Location = new Point(139, 136);
            TextBoxSuffix.Name = "TextBoxSuffix";
            TextBoxSuffix.Size = new Size(274, 23);
            TextBoxSuffix.TabIndex = 29;
            // 
            // LabelSuffix
            // 
            LabelSuffix.AutoSize = true;
            LabelSuffix.Location = new Point(96, 139);
            LabelSuffix.Name = "LabelSuffix";
            LabelSuffix.Size = new Size(37, 15);
            LabelSuffix.TabIndex = 30;
            LabelSuffix.Text = "Suffix";
            // 
            // CheckNumbersForm
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(752, 511);
            Controls.Add(GroupBoxEinstellungen);
            Controls.Add(GroupBoxJTLEinstellungen);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(Statusleiste);
            Controls.Add(CheckBoxJTLPrüfen);
            Controls.Add(MainMenu);
            Controls.Add(ButtonCheckNummern);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MainMenuStrip = MainMenu;
            Name = "CheckNumbersForm";
            Text = "Rechnungs-Checker";
            FormClosed += CheckNumbersForm_FormClosed;
            Load += CheckNumbersForm_Load;
            Statusleiste.ResumeLayout(false);
            Statusleiste.PerformLayout();
            GroupBoxFehlendeBelegnummern.ResumeLayout(false);
            MainMenu.ResumeLayout(false);
            MainMenu.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            GroupBoxJTLFehlende.ResumeLayout(false);
            GroupBoxJTLEinstellungen.ResumeLayout(false);
            GroupBoxJTLEinstellungen.PerformLayout();
            GroupBoxEinstellungen.ResumeLayout(false);
            GroupBoxEinstellungen.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private Button ButtonCheckNummern;
        private Label LabelDokumentenart;
        private ComboBox ComboBoxDokumentenArt;
        private DateTimePicker PickerZeitraumVon;
        private DateTimePicker PickerZeitraumBis;
        private Label LabelZeitraumVon;
        private Label LabelZeitraumBis;
        private TextBox TextBoxPrefix;
        private Label LabelPrefix;
        private StatusStrip Statusleiste;
        private ListBox ListBoxFehlendeBelege;
        private GroupBox GroupBoxFehlendeBelegnummern;
        private MenuStrip MainMenu;
        private ToolStripMenuItem ToolsMenuItem;
        private ToolStripMenuItem EinstellungenMenuItem;
        private ToolStripMenuItem HilfeMenuItem;
        private ToolStripMenuItem HandbuchMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem MenuAboutButton;
        private TableLayoutPanel tableLayoutPanel1;
        private PrintDialog BerichtPrintDialog;
        private ComboBox ComboBoxOrdner;
        private Label LabelOrdner;
        private GroupBox GroupBoxJTLFehlende;
        private ListBox ListBoxJtlFehlende;
        private CheckBox CheckBoxJTLPrüfen;
        private GroupBox GroupBoxJTLEinstellungen;
        private Label LabelJtlBis;
        private Label LabelJtlVon;
        private DateTimePicker PickerJtlZeitraumVon;
        private DateTimePicker PickerJtlZeitraumBis;
        private GroupBox GroupBoxEinstellungen;
        private RadioButton RadioJtlBelegartRechnung;
        private RadioButton RadioJtlBelegartRechnungskorrektur;
        private TextBox TextBoxSuffix;
        private Label LabelSuffix;
        private ComboBox cbJtlMandant;
        private ToolStripStatusLabel statusGeneral;
        private ToolStripMenuItem lizenzToolStripMenuItem;
        private ToolStripMenuItem lizenzAktivierenToolStripMenuItem;
        private ToolStripMenuItem lizenzinformationenToolStripMenuItem;
        private Label lblEcoServer;
        private ComboBox cbEcoServers;
        private ToolStripMenuItem lizenzAktualisierenToolStripMenuItem;
    }
}
