namespace RechnungsChecker
{
    partial class EcoDmsServerSettings
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gbServer;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.TextBox tbServer;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.TextBox tbUsername;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox tbPort;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.GroupBox gbEcoDefaults;
        private System.Windows.Forms.Label lblBelegnummer;
        private System.Windows.Forms.ComboBox cbBelegnummer;
        private System.Windows.Forms.GroupBox GroupBoxKlassifizierung;
        private System.Windows.Forms.Label LabelKlassifizierungOrdner;
        private System.Windows.Forms.Label LabelKlassifizierungDokumentenart;
        private System.Windows.Forms.CheckBox chkNurOhneFehler;
        private System.Windows.Forms.ComboBox cbOrdner;
        private System.Windows.Forms.ComboBox cbDokumentenart;
        private System.Windows.Forms.Label lblKontonummer;
        private System.Windows.Forms.ComboBox cbKontonummer;
        private System.Windows.Forms.GroupBox gbRechnungsCheckerStandards;
        private System.Windows.Forms.Label lblRechnungsCheckerStandards;
        private System.Windows.Forms.Label lblStandardOrdner;
        private System.Windows.Forms.ComboBox cbStandardOrdner;
        private System.Windows.Forms.Label lblStandardDokumentenart;
        private System.Windows.Forms.ComboBox cbStandardDokumentenart;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbServer = new System.Windows.Forms.GroupBox();
            this.lblServer = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.tbServer = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.tbUsername = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.tbPort = new System.Windows.Forms.TextBox();
            this.lblUsername = new System.Windows.Forms.Label();
            this.gbEcoDefaults = new System.Windows.Forms.GroupBox();
            this.lblKontonummer = new System.Windows.Forms.Label();
            this.cbKontonummer = new System.Windows.Forms.ComboBox();
            this.lblBelegnummer = new System.Windows.Forms.Label();
            this.cbBelegnummer = new System.Windows.Forms.ComboBox();
            this.GroupBoxKlassifizierung = new System.Windows.Forms.GroupBox();
            this.chkNurOhneFehler = new System.Windows.Forms.CheckBox();
            this.LabelKlassifizierungOrdner = new System.Windows.Forms.Label();
            this.LabelKlassifizierungDokumentenart = new System.Windows.Forms.Label();
            this.cbOrdner = new System.Windows.Forms.ComboBox();
            this.cbDokumentenart = new System.Windows.Forms.ComboBox();
            this.gbRechnungsCheckerStandards = new System.Windows.Forms.GroupBox();
            this.lblRechnungsCheckerStandards = new System.Windows.Forms.Label();
            this.lblStandardOrdner = new System.Windows.Forms.Label();
            this.cbStandardOrdner = new System.Windows.Forms.ComboBox();
            this.lblStandardDokumentenart = new System.Windows.Forms.Label();
            this.cbStandardDokumentenart = new System.Windows.Forms.ComboBox();
            this.gbServer.SuspendLayout();
            this.gbEcoDefaults.SuspendLayout();
            this.GroupBoxKlassifizierung.SuspendLayout();
            this.gbRechnungsCheckerStandards.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbServer
            // 
            this.gbServer.Controls.Add(this.lblServer);
            this.gbServer.Controls.Add(this.tbPassword);
            this.gbServer.Controls.Add(this.tbServer);
            this.gbServer.Controls.Add(this.lblPort);
            this.gbServer.Controls.Add(this.tbUsername);
            this.gbServer.Controls.Add(this.lblPassword);
            this.gbServer.Controls.Add(this.tbPort);
            this.gbServer.Controls.Add(this.lblUsername);
            this.gbServer.Location = new System.Drawing.Point(3, 3);
            this.gbServer.Name = "gbServer";
            this.gbServer.Size = new System.Drawing.Size(333, 144);
            this.gbServer.TabIndex = 1;
            this.gbServer.TabStop = false;
            this.gbServer.Text = "Verbindungseinstellungen";
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(57, 25);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(39, 15);
            this.lblServer.TabIndex = 2;
            this.lblServer.Text = "Server";
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(102, 109);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new System.Drawing.Size(195, 23);
            this.tbPassword.TabIndex = 9;
            this.tbPassword.UseSystemPasswordChar = true;
            // 
            // tbServer
            // 
            this.tbServer.Location = new System.Drawing.Point(102, 22);
            this.tbServer.Name = "tbServer";
            this.tbServer.Size = new System.Drawing.Size(195, 23);
            this.tbServer.TabIndex = 3;
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(67, 54);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(29, 15);
            this.lblPort.TabIndex = 4;
            this.lblPort.Text = "Port";
            // 
            // tbUsername
            // 
            this.tbUsername.Location = new System.Drawing.Point(102, 80);
            this.tbUsername.Name = "tbUsername";
            this.tbUsername.Size = new System.Drawing.Size(195, 23);
            this.tbUsername.TabIndex = 7;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(42, 112);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(54, 15);
            this.lblPassword.TabIndex = 8;
            this.lblPassword.Text = "Passwort";
            // 
            // tbPort
            // 
            this.tbPort.Location = new System.Drawing.Point(102, 51);
            this.tbPort.Name = "tbPort";
            this.tbPort.Size = new System.Drawing.Size(195, 23);
            this.tbPort.TabIndex = 5;
            // 
            // lblUsername
            // 
            this.lblUsername.AutoSize = true;
            this.lblUsername.Location = new System.Drawing.Point(13, 83);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(83, 15);
            this.lblUsername.TabIndex = 6;
            this.lblUsername.Text = "Benutzername";
            // 
            // gbEcoDefaults
            // 
            this.gbEcoDefaults.Controls.Add(this.lblKontonummer);
            this.gbEcoDefaults.Controls.Add(this.cbKontonummer);
            this.gbEcoDefaults.Controls.Add(this.lblBelegnummer);
            this.gbEcoDefaults.Controls.Add(this.cbBelegnummer);
            this.gbEcoDefaults.Location = new System.Drawing.Point(3, 173);
            this.gbEcoDefaults.Name = "gbEcoDefaults";
            this.gbEcoDefaults.Size = new System.Drawing.Size(333, 85);
            this.gbEcoDefaults.TabIndex = 10;
            this.gbEcoDefaults.TabStop = false;
            this.gbEcoDefaults.Text = "ecoDMS Attribute";
            // 
            // lblKontonummer
            // 
            this.lblKontonummer.AutoSize = true;
            this.lblKontonummer.Location = new System.Drawing.Point(6, 54);
            this.lblKontonummer.Name = "lblKontonummer";
            this.lblKontonummer.Size = new System.Drawing.Size(110, 15);
            this.lblKontonummer.TabIndex = 13;
            this.lblKontonummer.Text = "Kontonummer Feld";
            // 
            // cbKontonummer
            // 
            this.cbKontonummer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKontonummer.FormattingEnabled = true;
            this.cbKontonummer.Location = new System.Drawing.Point(125, 51);
            this.cbKontonummer.Name = "cbKontonummer";
            this.cbKontonummer.Size = new System.Drawing.Size(184, 23);
            this.cbKontonummer.TabIndex = 14;
            // 
            // lblBelegnummer
            // 
            this.lblBelegnummer.AutoSize = true;
            this.lblBelegnummer.Location = new System.Drawing.Point(6, 25);
            this.lblBelegnummer.Name = "lblBelegnummer";
            this.lblBelegnummer.Size = new System.Drawing.Size(114, 15);
            this.lblBelegnummer.TabIndex = 11;
            this.lblBelegnummer.Text = "Belegnummern Feld";
            // 
            // cbBelegnummer
            // 
            this.cbBelegnummer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBelegnummer.FormattingEnabled = true;
            this.cbBelegnummer.Location = new System.Drawing.Point(125, 22);
            this.cbBelegnummer.Name = "cbBelegnummer";
            this.cbBelegnummer.Size = new System.Drawing.Size(184, 23);
            this.cbBelegnummer.TabIndex = 12;
            // 
            // GroupBoxKlassifizierung
            // 
            this.GroupBoxKlassifizierung.Controls.Add(this.chkNurOhneFehler);
            this.GroupBoxKlassifizierung.Controls.Add(this.LabelKlassifizierungOrdner);
            this.GroupBoxKlassifizierung.Controls.Add(this.LabelKlassifizierungDokumentenart);
            this.GroupBoxKlassifizierung.Controls.Add(this.cbOrdner);
            this.GroupBoxKlassifizierung.Controls.Add(this.cbDokumentenart);
            this.GroupBoxKlassifizierung.Location = new System.Drawing.Point(3, 289);
            this.GroupBoxKlassifizierung.Name = "GroupBoxKlassifizierung";
            this.GroupBoxKlassifizierung.Size = new System.Drawing.Size(333, 104);
            this.GroupBoxKlassifizierung.TabIndex = 13;
            this.GroupBoxKlassifizierung.TabStop = false;
            this.GroupBoxKlassifizierung.Text = "Berichtsklassifizierung";
            // 
            // chkNurOhneFehler
            // 
            this.chkNurOhneFehler.AutoSize = true;
            this.chkNurOhneFehler.Location = new System.Drawing.Point(114, 80);
            this.chkNurOhneFehler.Name = "chkNurOhneFehler";
            this.chkNurOhneFehler.Size = new System.Drawing.Size(218, 19);
            this.chkNurOhneFehler.TabIndex = 18;
            this.chkNurOhneFehler.Text = "Nur Berichte ohne Fehler archivieren";
            this.chkNurOhneFehler.UseVisualStyleBackColor = true;
            // 
            // LabelKlassifizierungOrdner
            // 
            this.LabelKlassifizierungOrdner.AutoSize = true;
            this.LabelKlassifizierungOrdner.Location = new System.Drawing.Point(63, 54);
            this.LabelKlassifizierungOrdner.Name = "LabelKlassifizierungOrdner";
            this.LabelKlassifizierungOrdner.Size = new System.Drawing.Size(44, 15);
            this.LabelKlassifizierungOrdner.TabIndex = 16;
            this.LabelKlassifizierungOrdner.Text = "Ordner";
            // 
            // LabelKlassifizierungDokumentenart
            // 
            this.LabelKlassifizierungDokumentenart.AutoSize = true;
            this.LabelKlassifizierungDokumentenart.Location = new System.Drawing.Point(17, 25);
            this.LabelKlassifizierungDokumentenart.Name = "LabelKlassifizierungDokumentenart";
            this.LabelKlassifizierungDokumentenart.Size = new System.Drawing.Size(90, 15);
            this.LabelKlassifizierungDokumentenart.TabIndex = 14;
            this.LabelKlassifizierungDokumentenart.Text = "Dokumentenart";
            // 
            // cbOrdner
            // 
            this.cbOrdner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOrdner.FormattingEnabled = true;
            this.cbOrdner.Location = new System.Drawing.Point(113, 51);
            this.cbOrdner.Name = "cbOrdner";
            this.cbOrdner.Size = new System.Drawing.Size(209, 23);
            this.cbOrdner.TabIndex = 17;
            // 
            // cbDokumentenart
            // 
            this.cbDokumentenart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDokumentenart.FormattingEnabled = true;
            this.cbDokumentenart.Location = new System.Drawing.Point(113, 22);
            this.cbDokumentenart.Name = "cbDokumentenart";
            this.cbDokumentenart.Size = new System.Drawing.Size(209, 23);
            this.cbDokumentenart.TabIndex = 15;
            // 
            // gbRechnungsCheckerStandards
            // 
            this.gbRechnungsCheckerStandards.Controls.Add(this.lblRechnungsCheckerStandards);
            this.gbRechnungsCheckerStandards.Controls.Add(this.lblStandardOrdner);
            this.gbRechnungsCheckerStandards.Controls.Add(this.cbStandardOrdner);
            this.gbRechnungsCheckerStandards.Controls.Add(this.lblStandardDokumentenart);
            this.gbRechnungsCheckerStandards.Controls.Add(this.cbStandardDokumentenart);
            this.gbRechnungsCheckerStandards.Location = new System.Drawing.Point(342, 3);
            this.gbRechnungsCheckerStandards.Name = "gbRechnungsCheckerStandards";
            this.gbRechnungsCheckerStandards.Size = new System.Drawing.Size(321, 153);
            this.gbRechnungsCheckerStandards.TabIndex = 15;
            this.gbRechnungsCheckerStandards.TabStop = false;
            this.gbRechnungsCheckerStandards.Text = "RechnungsChecker Standards";
            // 
            // lblRechnungsCheckerStandards
            // 
            this.lblRechnungsCheckerStandards.Location = new System.Drawing.Point(6, 25);
            this.lblRechnungsCheckerStandards.Name = "lblRechnungsCheckerStandards";
            this.lblRechnungsCheckerStandards.Size = new System.Drawing.Size(290, 61);
            this.lblRechnungsCheckerStandards.TabIndex = 15;
            this.lblRechnungsCheckerStandards.Text = "Hier können Sie einstellen welcher Ordner und welche Dokumentenart beim manuellen prüfen im Standard ausgewählt sind.";
            // 
            // lblStandardOrdner
            // 
            this.lblStandardOrdner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblStandardOrdner.AutoSize = true;
            this.lblStandardOrdner.Location = new System.Drawing.Point(75, 122);
            this.lblStandardOrdner.Name = "lblStandardOrdner";
            this.lblStandardOrdner.Size = new System.Drawing.Size(44, 15);
            this.lblStandardOrdner.TabIndex = 13;
            this.lblStandardOrdner.Text = "Ordner";
            // 
            // cbStandardOrdner
            // 
            this.cbStandardOrdner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbStandardOrdner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStandardOrdner.FormattingEnabled = true;
            this.cbStandardOrdner.Location = new System.Drawing.Point(125, 119);
            this.cbStandardOrdner.Name = "cbStandardOrdner";
            this.cbStandardOrdner.Size = new System.Drawing.Size(184, 23);
            this.cbStandardOrdner.TabIndex = 14;
            // 
            // lblStandardDokumentenart
            // 
            this.lblStandardDokumentenart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblStandardDokumentenart.AutoSize = true;
            this.lblStandardDokumentenart.Location = new System.Drawing.Point(29, 93);
            this.lblStandardDokumentenart.Name = "lblStandardDokumentenart";
            this.lblStandardDokumentenart.Size = new System.Drawing.Size(90, 15);
            this.lblStandardDokumentenart.TabIndex = 11;
            this.lblStandardDokumentenart.Text = "Dokumentenart";
            // 
            // cbStandardDokumentenart
            // 
            this.cbStandardDokumentenart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbStandardDokumentenart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStandardDokumentenart.FormattingEnabled = true;
            this.cbStandardDokumentenart.Location = new System.Drawing.Point(125, 90);
            this.cbStandardDokumentenart.Name = "cbStandardDokumentenart";
            this.cbStandardDokumentenart.Size = new System.Drawing.Size(184, 23);
            this.cbStandardDokumentenart.TabIndex = 12;
            // 
            // EcoDmsServerSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbRechnungsCheckerStandards);
            this.Controls.Add(this.GroupBoxKlassifizierung);
            this.Controls.Add(this.gbEcoDefaults);
            this.Controls.Add(this.gbServer);
            this.Name = "EcoDmsServerSettings";
            this.Size = new System.Drawing.Size(666, 420);
            this.gbServer.ResumeLayout(false);
            this.gbServer.PerformLayout();
            this.gbEcoDefaults.ResumeLayout(false);
            this.gbEcoDefaults.PerformLayout();
            this.GroupBoxKlassifizierung.ResumeLayout(false);
            this.GroupBoxKlassifizierung.PerformLayout();
            this.gbRechnungsCheckerStandards.ResumeLayout(false);
            this.gbRechnungsCheckerStandards.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
