namespace RechnungsChecker
{
    partial class SettingsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            ButtonSpeichern = new Button();
            ButtonAddToTaskScheduler = new Button();
            ButtonSpeichernSchließen = new Button();
            tpEcoDms = new TabPage();
            pnlEcoDms = new Panel();
            lbEcoDms = new ListBox();
            btnRemoveEcoDms = new Button();
            btnAddEcoDms = new Button();
            tpJtl = new TabPage();
            lblRemainingJtl = new Label();
            gbArchivierung = new GroupBox();
            lblPathScaninput = new Label();
            btnSelectScaninput = new Button();
            rbtnArchivierungApi = new RadioButton();
            rbtnArchivierungScaninput = new RadioButton();
            pnlJtlMandant = new Panel();
            lbMandanten = new ListBox();
            btnRemoveMandant = new Button();
            btnAddMandant = new Button();
            tpSmtp = new TabPage();
            TextBoxSmtpUser = new TextBox();
            label1 = new Label();
            chkSendMails = new CheckBox();
            TextBoxSmtpEmpfänger = new TextBox();
            TextBoxSmtpServer = new TextBox();
            TextBoxSmtpEmail = new TextBox();
            LabelSmtpEmpfänger = new Label();
            ButtonTestSmtp = new Button();
            PanelSmtpEinstellungen = new Panel();
            RichTextBoxSmtpHilfe = new RichTextBox();
            CheckboxSslVerwenden = new CheckBox();
            LabelSmtpUser = new Label();
            LabelSmtpPort = new Label();
            LabelSmtpPasswort = new Label();
            LabelSmtpServer = new Label();
            NumericSmtpPort = new NumericUpDown();
            TextBoxSmtpPasswort = new TextBox();
            tcTabs = new TabControl();
            tpEcoDms.SuspendLayout();
            tpJtl.SuspendLayout();
            gbArchivierung.SuspendLayout();
            tpSmtp.SuspendLayout();
            PanelSmtpEinstellungen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)NumericSmtpPort).BeginInit();
            tcTabs.SuspendLayout();
            SuspendLayout();
            // 
            // ButtonSpeichern
            // 
            ButtonSpeichern.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ButtonSpeichern.Location = new Point(574, 453);
            ButtonSpeichern.Name = "ButtonSpeichern";
            ButtonSpeichern.Size = new Size(88, 27);
            ButtonSpeichern.TabIndex = 10;
            ButtonSpeichern.Text = "&Speichern";
            ButtonSpeichern.UseVisualStyleBackColor = true;
            ButtonSpeichern.Click += ButtonSpeichern_Click;
            // 
            // ButtonAddToTaskScheduler
            // 
            ButtonAddToTaskScheduler.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            ButtonAddToTaskScheduler.Location = new Point(113, 453);
            ButtonAddToTaskScheduler.Name = "ButtonAddToTaskScheduler";
            ButtonAddToTaskScheduler.Size = new Size(191, 27);
            ButtonAddToTaskScheduler.TabIndex = 12;
            ButtonAddToTaskScheduler.Text = "JTL Prüfung automatisch planen";
            ButtonAddToTaskScheduler.UseVisualStyleBackColor = true;
            ButtonAddToTaskScheduler.Click += ButtonAddToTaskScheduler_Click;
            // 
            // ButtonSpeichernSchließen
            // 
            ButtonSpeichernSchließen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ButtonSpeichernSchließen.Location = new Point(668, 453);
            ButtonSpeichernSchließen.Name = "ButtonSpeichernSchließen";
            ButtonSpeichernSchließen.Size = new Size(139, 27);
            ButtonSpeichernSchließen.TabIndex = 13;
            ButtonSpeichernSchließen.Text = "Speichern & Schließen";
            ButtonSpeichernSchließen.UseMnemonic = false;
            ButtonSpeichernSchließen.UseVisualStyleBackColor = true;
            ButtonSpeichernSchließen.Click += ButtonSpeichernSchließen_Click;
            // 
            // tpEcoDms
            // 
            tpEcoDms.Controls.Add(pnlEcoDms);
            tpEcoDms.Controls.Add(lbEcoDms);
            tpEcoDms.Controls.Add(btnRemoveEcoDms);
            tpEcoDms.Controls.Add(btnAddEcoDms);
            tpEcoDms.Location = new Point(4, 24);
            tpEcoDms.Name = "tpEcoDms";
            tpEcoDms.Padding = new Padding(3);
            tpEcoDms.Size = new Size(811, 419);
            tpEcoDms.TabIndex = 7;
            tpEcoDms.Text = "ecoDMS";
            tpEcoDms.UseVisualStyleBackColor = true;
            // 
            // pnlEcoDms
            // 
            pnlEcoDms.Dock = DockStyle.Right;
            pnlEcoDms.Location = new Point(142, 3);
            pnlEcoDms.Name = "pnlEcoDms";
            pnlEcoDms.Size = new Size(666, 413);
            pnlEcoDms.TabIndex = 10;
            // 
            // lbEcoDms
            // 
            lbEcoDms.FormattingEnabled = true;
            lbEcoDms.ItemHeight = 15;
            lbEcoDms.Location = new Point(3, 3);
            lbEcoDms.Name = "lbEcoDms";
            lbEcoDms.Size = new Size(136, 259);
            lbEcoDms.TabIndex = 7;
            // 
            // btnRemoveEcoDms
            // 
            btnRemoveEcoDms.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnRemoveEcoDms.Location = new Point(3, 268);
            btnRemoveEcoDms.Name = "btnRemoveEcoDms";
            btnRemoveEcoDms.Size = new Size(28, 23);
            btnRemoveEcoDms.TabIndex = 9;
            btnRemoveEcoDms.Text = "-";
            btnRemoveEcoDms.UseVisualStyleBackColor = true;
            // 
            // btnAddEcoDms
            // 
            btnAddEcoDms.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnAddEcoDms.Location = new Point(111, 268);
            btnAddEcoDms.Name = "btnAddEcoDms";
            btnAddEcoDms.Size = new Size(28, 23);
            btnAddEcoDms.TabIndex = 8;
            btnAddEcoDms.Text = "+";
            btnAddEcoDms.UseVisualStyleBackColor = true;
            // 
            // tpJtl
            // 
            tpJtl.Controls.Add(lblRemainingJtl);
            tpJtl.Controls.Add(gbArchivierung);
            tpJtl.Controls.Add(pnlJtlMandant);
            tpJtl.Controls.Add(lbMandanten);
            tpJtl.Controls.Add(btnRemoveMandant);
            tpJtl.Controls.Add(btnAddMandant);
            tpJtl.Location = new Point(4, 24);
            tpJtl.Name = "tpJtl";
            tpJtl.Size = new Size(811, 419);
            tpJtl.TabIndex = 6;
            tpJtl.Text = "JTL";
            tpJtl.UseVisualStyleBackColor = true;
            // 
            // lblRemainingJtl
            // 
            lblRemainingJtl.AutoSize = true;
            lblRemainingJtl.Location = new Point(54, 272);
            lblRemainingJtl.Name = "lblRemainingJtl";
            lblRemainingJtl.Size = new Size(24, 15);
            lblRemainingJtl.TabIndex = 10;
            lblRemainingJtl.Text = "x/x";
            // 
            // gbArchivierung
            // 
            gbArchivierung.Controls.Add(lblPathScaninput);
            gbArchivierung.Controls.Add(btnSelectScaninput);
            gbArchivierung.Controls.Add(rbtnArchivierungApi);
            gbArchivierung.Controls.Add(rbtnArchivierungScaninput);
            gbArchivierung.Location = new Point(8, 319);
            gbArchivierung.Name = "gbArchivierung";
            gbArchivierung.Size = new Size(131, 97);
            gbArchivierung.TabIndex = 9;
            gbArchivierung.TabStop = false;
            gbArchivierung.Text = "Archivierung";
            // 
            // lblPathScaninput
            // 
            lblPathScaninput.Location = new Point(7, 73);
            lblPathScaninput.Name = "lblPathScaninput";
            lblPathScaninput.Size = new Size(118, 23);
            lblPathScaninput.TabIndex = 10;
            lblPathScaninput.Text = "lblPathScaninput";
            // 
            // btnSelectScaninput
            // 
            btnSelectScaninput.Location = new Point(91, 47);
            btnSelectScaninput.Name = "btnSelectScaninput";
            btnSelectScaninput.Size = new Size(34, 23);
            btnSelectScaninput.TabIndex = 9;
            btnSelectScaninput.Text = "...";
            btnSelectScaninput.UseVisualStyleBackColor = true;
            btnSelectScaninput.Click += btnSelectScaninput_Click;
            // 
            // rbtnArchivierungApi
            // 
            rbtnArchivierungApi.AutoSize = true;
            rbtnArchivierungApi.Location = new Point(6, 22);
            rbtnArchivierungApi.Name = "rbtnArchivierungApi";
            rbtnArchivierungApi.Size = new Size(43, 19);
            rbtnArchivierungApi.TabIndex = 7;
            rbtnArchivierungApi.TabStop = true;
            rbtnArchivierungApi.Text = "API";
            rbtnArchivierungApi.UseVisualStyleBackColor = true;
            // 
            // rbtnArchivierungScaninput
            // 
            rbtnArchivierungScaninput.AutoSize = true;
            rbtnArchivierungScaninput.Location = new Point(6, 47);
            rbtnArchivierungScaninput.Name = "rbtnArchivierungScaninput";
            rbtnArchivierungScaninput.Size = new Size(78, 19);
            rbtnArchivierungScaninput.TabIndex = 8;
            rbtnArchivierungScaninput.TabStop = true;
            rbtnArchivierungScaninput.Text = "ScanInput";
            rbtnArchivierungScaninput.UseVisualStyleBackColor = true;
            // 
            // pnlJtlMandant
            // 
            pnlJtlMandant.Dock = DockStyle.Right;
            pnlJtlMandant.Location = new Point(145, 0);
            pnlJtlMandant.Name = "pnlJtlMandant";
            pnlJtlMandant.Size = new Size(666, 419);
            pnlJtlMandant.TabIndex = 6;
            // 
            // lbMandanten
            // 
            lbMandanten.FormattingEnabled = true;
            lbMandanten.ItemHeight = 15;
            lbMandanten.Location = new Point(3, 3);
            lbMandanten.Name = "lbMandanten";
            lbMandanten.Size = new Size(136, 259);
            lbMandanten.TabIndex = 3;
            // 
            // btnRemoveMandant
            // 
            btnRemoveMandant.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnRemoveMandant.Location = new Point(3, 268);
            btnRemoveMandant.Name = "btnRemoveMandant";
            btnRemoveMandant.Size = new Size(28, 23);
            btnRemoveMandant.TabIndex = 5;
            btnRemoveMandant.Text = "-";
            btnRemoveMandant.UseVisualStyleBackColor = true;
            // 
            // btnAddMandant
            // 
            btnAddMandant.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnAddMandant.Location = new Point(111, 268);
            btnAddMandant.Name = "btnAddMandant";
            btnAddMandant.Size = new Size(28, 23);
            btnAddMandant.TabIndex = 4;
            btnAddMandant.Text = "+";
            btnAddMandant.UseVisualStyleBackColor = true;
            // 
            // tpSmtp
            // 
            tpSmtp.Controls.Add(TextBoxSmtpUser);
            tpSmtp.Controls.Add(label1);
            tpSmtp.Controls.Add(chkSendMails);
            tpSmtp.Controls.Add(TextBoxSmtpEmpfänger);
            tpSmtp.Controls.Add(TextBoxSmtpServer);
            tpSmtp.Controls.Add(TextBoxSmtpEmail);
            tpSmtp.Controls.Add(LabelSmtpEmpfänger);
            tpSmtp.Controls.Add(ButtonTestSmtp);
            tpSmtp.Controls.Add(PanelSmtpEinstellungen);
            tpSmtp.Controls.Add(CheckboxSslVerwenden);
            tpSmtp.Controls.Add(LabelSmtpUser);
            tpSmtp.Controls.Add(LabelSmtpPort);
            tpSmtp.Controls.Add(LabelSmtpPasswort);
            tpSmtp.Controls.Add(LabelSmtpServer);
            tpSmtp.Controls.Add(NumericSmtpPort);
            tpSmtp.Controls.Add(TextBoxSmtpPasswort);
            tpSmtp.Location = new Point(4, 24);
            tpSmtp.Name = "tpSmtp";
            tpSmtp.Padding = new Padding(3);
            tpSmtp.Size = new Size(811, 419);
            tpSmtp.TabIndex = 4;
            tpSmtp.Text = "SMTP-Einstellungen";
            tpSmtp.UseVisualStyleBackColor = true;
            // 
            // TextBoxSmtpUser
            // 
            TextBoxSmtpUser.Location = new Point(109, 101);
            TextBoxSmtpUser.Name = "TextBoxSmtpUser";
            TextBoxSmtpUser.Size = new Size(196, 23);
            TextBoxSmtpUser.TabIndex = 38;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(33, 104);
            label1.Name = "label1";
            label1.Size = new Size(65, 15);
            label1.TabIndex = 39;
            label1.Text = "SMTP-User";
            // 
            // chkSendMails
            // 
            chkSendMails.AutoSize = true;
            chkSendMails.Location = new Point(6, 7);
            chkSendMails.Name = "chkSendMails";
            chkSendMails.Size = new Size(122, 19);
            chkSendMails.TabIndex = 37;
            chkSendMails.Text = "Emails versenden?";
            chkSendMails.UseVisualStyleBackColor = true;
            // 
            // TextBoxSmtpEmpfänger
            // 
            TextBoxSmtpEmpfänger.Location = new Point(109, 188);
            TextBoxSmtpEmpfänger.Name = "TextBoxSmtpEmpfänger";
            TextBoxSmtpEmpfänger.Size = new Size(196, 23);
            TextBoxSmtpEmpfänger.TabIndex = 5;
            // 
            // TextBoxSmtpServer
            // 
            TextBoxSmtpServer.Location = new Point(109, 48);
            TextBoxSmtpServer.Name = "TextBoxSmtpServer";
            TextBoxSmtpServer.Size = new Size(196, 23);
            TextBoxSmtpServer.TabIndex = 1;
            // 
            // TextBoxSmtpEmail
            // 
            TextBoxSmtpEmail.Location = new Point(109, 130);
            TextBoxSmtpEmail.Name = "TextBoxSmtpEmail";
            TextBoxSmtpEmail.Size = new Size(196, 23);
            TextBoxSmtpEmail.TabIndex = 3;
            // 
            // LabelSmtpEmpfänger
            // 
            LabelSmtpEmpfänger.AutoSize = true;
            LabelSmtpEmpfänger.Location = new Point(34, 191);
            LabelSmtpEmpfänger.Name = "LabelSmtpEmpfänger";
            LabelSmtpEmpfänger.Size = new Size(65, 15);
            LabelSmtpEmpfänger.TabIndex = 36;
            LabelSmtpEmpfänger.Text = "Empfänger";
            // 
            // ButtonTestSmtp
            // 
            ButtonTestSmtp.Location = new Point(130, 242);
            ButtonTestSmtp.Name = "ButtonTestSmtp";
            ButtonTestSmtp.Size = new Size(170, 28);
            ButtonTestSmtp.TabIndex = 7;
            ButtonTestSmtp.Text = "SMTP-Einstellungen testen";
            ButtonTestSmtp.UseVisualStyleBackColor = true;
            ButtonTestSmtp.Click += ButtonTestSmtp_Click;
            // 
            // PanelSmtpEinstellungen
            // 
            PanelSmtpEinstellungen.BorderStyle = BorderStyle.FixedSingle;
            PanelSmtpEinstellungen.Controls.Add(RichTextBoxSmtpHilfe);
            PanelSmtpEinstellungen.Location = new Point(340, 6);
            PanelSmtpEinstellungen.Name = "PanelSmtpEinstellungen";
            PanelSmtpEinstellungen.Size = new Size(279, 372);
            PanelSmtpEinstellungen.TabIndex = 34;
            // 
            // RichTextBoxSmtpHilfe
            // 
            RichTextBoxSmtpHilfe.BorderStyle = BorderStyle.None;
            RichTextBoxSmtpHilfe.Dock = DockStyle.Fill;
            RichTextBoxSmtpHilfe.Location = new Point(0, 0);
            RichTextBoxSmtpHilfe.Name = "RichTextBoxSmtpHilfe";
            RichTextBoxSmtpHilfe.ReadOnly = true;
            RichTextBoxSmtpHilfe.Size = new Size(277, 370);
            RichTextBoxSmtpHilfe.TabIndex = 6;
            RichTextBoxSmtpHilfe.Text = "";
            // 
            // CheckboxSslVerwenden
            // 
            CheckboxSslVerwenden.AutoSize = true;
            CheckboxSslVerwenden.Location = new Point(104, 217);
            CheckboxSslVerwenden.Name = "CheckboxSslVerwenden";
            CheckboxSslVerwenden.Size = new Size(105, 19);
            CheckboxSslVerwenden.TabIndex = 6;
            CheckboxSslVerwenden.Text = "SSL verwenden";
            CheckboxSslVerwenden.UseVisualStyleBackColor = true;
            // 
            // LabelSmtpUser
            // 
            LabelSmtpUser.AutoSize = true;
            LabelSmtpUser.Location = new Point(0, 133);
            LabelSmtpUser.Name = "LabelSmtpUser";
            LabelSmtpUser.Size = new Size(107, 15);
            LabelSmtpUser.TabIndex = 13;
            LabelSmtpUser.Text = "SMTP-SenderEmail";
            // 
            // LabelSmtpPort
            // 
            LabelSmtpPort.AutoSize = true;
            LabelSmtpPort.Location = new Point(34, 79);
            LabelSmtpPort.Name = "LabelSmtpPort";
            LabelSmtpPort.Size = new Size(64, 15);
            LabelSmtpPort.TabIndex = 12;
            LabelSmtpPort.Text = "SMTP-Port";
            // 
            // LabelSmtpPasswort
            // 
            LabelSmtpPasswort.AutoSize = true;
            LabelSmtpPasswort.Location = new Point(9, 162);
            LabelSmtpPasswort.Name = "LabelSmtpPasswort";
            LabelSmtpPasswort.Size = new Size(89, 15);
            LabelSmtpPasswort.TabIndex = 10;
            LabelSmtpPasswort.Text = "SMTP-Passwort";
            // 
            // LabelSmtpServer
            // 
            LabelSmtpServer.AutoSize = true;
            LabelSmtpServer.Location = new Point(24, 51);
            LabelSmtpServer.Name = "LabelSmtpServer";
            LabelSmtpServer.Size = new Size(74, 15);
            LabelSmtpServer.TabIndex = 7;
            LabelSmtpServer.Text = "SMTP-Server";
            // 
            // NumericSmtpPort
            // 
            NumericSmtpPort.Location = new Point(109, 77);
            NumericSmtpPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            NumericSmtpPort.Name = "NumericSmtpPort";
            NumericSmtpPort.Size = new Size(196, 23);
            NumericSmtpPort.TabIndex = 2;
            // 
            // TextBoxSmtpPasswort
            // 
            TextBoxSmtpPasswort.Location = new Point(109, 159);
            TextBoxSmtpPasswort.Name = "TextBoxSmtpPasswort";
            TextBoxSmtpPasswort.Size = new Size(196, 23);
            TextBoxSmtpPasswort.TabIndex = 4;
            TextBoxSmtpPasswort.UseSystemPasswordChar = true;
            // 
            // tcTabs
            // 
            tcTabs.Controls.Add(tpEcoDms);
            tcTabs.Controls.Add(tpJtl);
            tcTabs.Controls.Add(tpSmtp);
            tcTabs.Dock = DockStyle.Top;
            tcTabs.Location = new Point(0, 0);
            tcTabs.Name = "tcTabs";
            tcTabs.SelectedIndex = 0;
            tcTabs.Size = new Size(819, 447);
            tcTabs.TabIndex = 9;
            // 
            // SettingsForm
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(819, 492);
            Controls.Add(ButtonSpeichernSchließen);
            Controls.Add(ButtonAddToTaskScheduler);
            Controls.Add(ButtonSpeichern);
            Controls.Add(tcTabs);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "SettingsForm";
            Text = "Einstellungen";
            Load += SettingsForm_Load;
            tpEcoDms.ResumeLayout(false);
            tpJtl.ResumeLayout(false);
            tpJtl.PerformLayout();
            gbArchivierung.ResumeLayout(false);
            gbArchivierung.PerformLayout();
            tpSmtp.ResumeLayout(false);
            tpSmtp.PerformLayout();
            PanelSmtpEinstellungen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)NumericSmtpPort).EndInit();
            tcTabs.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private Button ButtonSpeichern;
        private Button ButtonAddToTaskScheduler;
        private Button ButtonSpeichernSchließen;
        private TabPage tpEcoDms;
        private Panel pnlEcoDms;
        private ListBox lbEcoDms;
        private Button btnRemoveEcoDms;
        private Button btnAddEcoDms;
        private TabPage tpJtl;
        private GroupBox gbArchivierung;
        private Label lblPathScaninput;
        private Button btnSelectScaninput;
        private RadioButton rbtnArchivierungApi;
        private RadioButton rbtnArchivierungScaninput;
        private Panel pnlJtlMandant;
        private ListBox lbMandanten;
        private Button btnRemoveMandant;
        private Button btnAddMandant;
        private TabPage tpSmtp;
        private CheckBox chkSendMails;
        private TextBox TextBoxSmtpEmpfänger;
        private TextBox TextBoxSmtpServer;
        private TextBox TextBoxSmtpEmail;
        private Label LabelSmtpEmpfänger;
        private Button ButtonTestSmtp;
        private Panel PanelSmtpEinstellungen;
        private RichTextBox RichTextBoxSmtpHilfe;
        private CheckBox CheckboxSslVerwenden;
        private Label LabelSmtpUser;
        private Label LabelSmtpPort;
        private Label LabelSmtpPasswort;
        private Label LabelSmtpServer;
        private NumericUpDown NumericSmtpPort;
        private TextBox TextBoxSmtpPasswort;
        private Label lblRemainingJtl;
        private TabControl tcTabs;
        private TextBox TextBoxSmtpUser;
        private Label label1;
    }
}
