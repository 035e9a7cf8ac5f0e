using ecoDMS.Library;
using RechnungsChecker.Core;
using RechnungsChecker.Core.Jtl;

namespace RechnungsChecker
{
    partial class JtlMandantenSettings
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            tcJtlDokumente = new TabControl();
            tpRechnung = new TabPage();
            tpRechnungskorrektur = new TabPage();
            jtlRechnungskorrekturDokument = new JtlDokumentSettings();
            gbConnectionSettings = new GroupBox();
            tbJtlDatabase = new TextBox();
            lblDatabase = new Label();
            tbJtlUsername = new TextBox();
            tbJtlPassword = new TextBox();
            tbJtlServer = new TextBox();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            cbEcoServer = new ComboBox();
            lblEcoServer = new Label();
            jtlRechnungsDokument = new JtlDokumentSettings();
            tcJtlDokumente.SuspendLayout();
            tpRechnung.SuspendLayout();
            tpRechnungskorrektur.SuspendLayout();
            gbConnectionSettings.SuspendLayout();
            SuspendLayout();
            // 
            // tcJtlDokumente
            // 
            tcJtlDokumente.Controls.Add(tpRechnung);
            tcJtlDokumente.Controls.Add(tpRechnungskorrektur);
            tcJtlDokumente.Dock = DockStyle.Bottom;
            tcJtlDokumente.Location = new Point(0, 164);
            tcJtlDokumente.Name = "tcJtlDokumente";
            tcJtlDokumente.SelectedIndex = 0;
            tcJtlDokumente.Size = new Size(666, 259);
            tcJtlDokumente.TabIndex = 13;
            // 
            // tpRechnung
            // 
            tpRechnung.Controls.Add(jtlRechnungsDokument);
            tpRechnung.Location = new Point(4, 24);
            tpRechnung.Name = "tpRechnung";
            tpRechnung.Padding = new Padding(3);
            tpRechnung.Size = new Size(658, 231);
            tpRechnung.TabIndex = 0;
            tpRechnung.Text = "Rechnung";
            tpRechnung.UseVisualStyleBackColor = true;
            // 
            // tpRechnungskorrektur
            // 
            tpRechnungskorrektur.Controls.Add(jtlRechnungskorrekturDokument);
            tpRechnungskorrektur.Location = new Point(4, 24);
            tpRechnungskorrektur.Name = "tpRechnungskorrektur";
            tpRechnungskorrektur.Padding = new Padding(3);
            tpRechnungskorrektur.Size = new Size(658, 231);
            tpRechnungskorrektur.TabIndex = 1;
            tpRechnungskorrektur.Text = "Rechnungskorrektur";
            tpRechnungskorrektur.UseVisualStyleBackColor = true;
            // 
            // jtlRechnungskorrekturDokument
            // 
            jtlRechnungskorrekturDokument.Dock = DockStyle.Fill;
            jtlRechnungskorrekturDokument.Location = new Point(3, 3);
            jtlRechnungskorrekturDokument.Name = "jtlRechnungskorrekturDokument";
            jtlRechnungskorrekturDokument.Size = new Size(652, 225);
            jtlRechnungskorrekturDokument.TabIndex = 0;
            // 
            // gbConnectionSettings
            // 
            gbConnectionSettings.Controls.Add(tbJtlDatabase);
            gbConnectionSettings.Controls.Add(lblDatabase);
            gbConnectionSettings.Controls.Add(tbJtlUsername);
            gbConnectionSettings.Controls.Add(tbJtlPassword);
            gbConnectionSettings.Controls.Add(tbJtlServer);
            gbConnectionSettings.Controls.Add(label1);
            gbConnectionSettings.Controls.Add(label2);
            gbConnectionSettings.Controls.Add(label3);
            gbConnectionSettings.Location = new Point(3, 3);
            gbConnectionSettings.Name = "gbConnectionSettings";
            gbConnectionSettings.Size = new Size(340, 152);
            gbConnectionSettings.TabIndex = 2;
            gbConnectionSettings.TabStop = false;
            gbConnectionSettings.Text = "Jtl-Verbindungseinstellungen";
            // 
            // tbJtlDatabase
            // 
            tbJtlDatabase.Location = new Point(103, 57);
            tbJtlDatabase.Name = "tbJtlDatabase";
            tbJtlDatabase.Size = new Size(208, 23);
            tbJtlDatabase.TabIndex = 4;
            // 
            // lblDatabase
            // 
            lblDatabase.Location = new Point(11, 57);
            lblDatabase.Name = "lblDatabase";
            lblDatabase.Size = new Size(86, 23);
            lblDatabase.TabIndex = 3;
            lblDatabase.Text = "Datenbank";
            lblDatabase.TextAlign = ContentAlignment.BottomLeft;
            // 
            // tbJtlUsername
            // 
            tbJtlUsername.Location = new Point(103, 86);
            tbJtlUsername.Name = "tbJtlUsername";
            tbJtlUsername.Size = new Size(208, 23);
            tbJtlUsername.TabIndex = 6;
            // 
            // tbJtlPassword
            // 
            tbJtlPassword.Location = new Point(103, 115);
            tbJtlPassword.Name = "tbJtlPassword";
            tbJtlPassword.Size = new Size(208, 23);
            tbJtlPassword.TabIndex = 8;
            tbJtlPassword.UseSystemPasswordChar = true;
            // 
            // tbJtlServer
            // 
            tbJtlServer.Location = new Point(103, 28);
            tbJtlServer.Name = "tbJtlServer";
            tbJtlServer.Size = new Size(208, 23);
            tbJtlServer.TabIndex = 2;
            // 
            // label1
            // 
            label1.Location = new Point(11, 114);
            label1.Name = "label1";
            label1.Size = new Size(86, 23);
            label1.TabIndex = 7;
            label1.Text = "Passwort";
            label1.TextAlign = ContentAlignment.BottomLeft;
            // 
            // label2
            // 
            label2.Location = new Point(11, 87);
            label2.Name = "label2";
            label2.Size = new Size(86, 22);
            label2.TabIndex = 5;
            label2.Text = "Benutzername";
            label2.TextAlign = ContentAlignment.BottomLeft;
            // 
            // label3
            // 
            label3.Location = new Point(11, 28);
            label3.Name = "label3";
            label3.Size = new Size(86, 23);
            label3.TabIndex = 1;
            label3.Text = "SQL-Server";
            label3.TextAlign = ContentAlignment.BottomLeft;
            // 
            // cbEcoServer
            // 
            cbEcoServer.DropDownStyle = ComboBoxStyle.DropDownList;
            cbEcoServer.FormattingEnabled = true;
            cbEcoServer.Location = new Point(350, 22);
            cbEcoServer.Name = "cbEcoServer";
            cbEcoServer.Size = new Size(152, 23);
            cbEcoServer.TabIndex = 10;
            // 
            // lblEcoServer
            // 
            lblEcoServer.AutoSize = true;
            lblEcoServer.Location = new Point(350, 4);
            lblEcoServer.Name = "lblEcoServer";
            lblEcoServer.Size = new Size(86, 15);
            lblEcoServer.TabIndex = 9;
            lblEcoServer.Text = "ecoDMS Server";
            // 
            // jtlRechnungsDokument
            // 
            jtlRechnungsDokument.Dock = DockStyle.Fill;
            jtlRechnungsDokument.Location = new Point(3, 3);
            jtlRechnungsDokument.Name = "jtlRechnungsDokument";
            jtlRechnungsDokument.Size = new Size(652, 225);
            jtlRechnungsDokument.TabIndex = 0;
            // 
            // JtlMandantenSettings
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(lblEcoServer);
            Controls.Add(cbEcoServer);
            Controls.Add(tcJtlDokumente);
            Controls.Add(gbConnectionSettings);
            Name = "JtlMandantenSettings";
            Size = new Size(666, 423);
            tcJtlDokumente.ResumeLayout(false);
            tpRechnung.ResumeLayout(false);
            tpRechnungskorrektur.ResumeLayout(false);
            gbConnectionSettings.ResumeLayout(false);
            gbConnectionSettings.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private TabControl tcJtlDokumente;
        private TabPage tpRechnung;
        private TabPage tpRechnungskorrektur;
        private GroupBox gbConnectionSettings;
        private TextBox tbJtlDatabase;
        private Label lblDatabase;
        private TextBox tbJtlUsername;
        private TextBox tbJtlPassword;
        private TextBox tbJtlServer;
        private Label label1;
        private Label label2;
        private Label label3;
        private ComboBox cbEcoServer;
        private Label lblEcoServer;
        private JtlDokumentSettings jtlRechnungskorrekturDokument;
        private JtlDokumentSettings jtlRechnungsDokument;
    }
}
