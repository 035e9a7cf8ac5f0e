using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RechnungsChecker;

public partial class UserPasswordForm : Form
{
    #region Designed Code

    private IContainer components;
    private TextBox TextBoxBenutzername;
    private Button ButtonÜbernehmen;
    private Button ButtonAbbrechen;
    private Label LabelText;
    private Label LabelPasswort;
    private Label LabelBenutzername;
    private TextBox TextBoxPasswort;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        TextBoxBenutzername = new TextBox();
        ButtonÜbernehmen = new Button();
        ButtonAbbrechen = new Button();
        LabelText = new Label();
        LabelPasswort = new Label();
        LabelBenutzername = new Label();
        TextBoxPasswort = new TextBox();
        SuspendLayout();
        // 
        // TextBoxBenutzername
        // 
        TextBoxBenutzername.Location = new Point(93, 77);
        TextBoxBenutzername.Name = "TextBoxBenutzername";
        TextBoxBenutzername.Size = new Size(256, 23);
        TextBoxBenutzername.TabIndex = 0;
        // 
        // ButtonÜbernehmen
        // 
        ButtonÜbernehmen.Location = new Point(262, 143);
        ButtonÜbernehmen.Name = "ButtonÜbernehmen";
        ButtonÜbernehmen.Size = new Size(87, 23);
        ButtonÜbernehmen.TabIndex = 1;
        ButtonÜbernehmen.Text = "Übernehmen";
        ButtonÜbernehmen.UseVisualStyleBackColor = true;
        ButtonÜbernehmen.Click += ButtonÜbernehmen_Click;
        // 
        // ButtonAbbrechen
        // 
        ButtonAbbrechen.Location = new Point(12, 143);
        ButtonAbbrechen.Name = "ButtonAbbrechen";
        ButtonAbbrechen.Size = new Size(75, 23);
        ButtonAbbrechen.TabIndex = 2;
        ButtonAbbrechen.Text = "Abbrechen";
        ButtonAbbrechen.UseVisualStyleBackColor = true;
        ButtonAbbrechen.Click += ButtonAbbrechen_Click;
        // 
        // LabelText
        // 
        LabelText.Location = new Point(12, 8);
        LabelText.Name = "LabelText";
        LabelText.Size = new Size(337, 48);
        LabelText.TabIndex = 4;
        LabelText.Text = "Geben Sie Benutzernamen und Passwort an unter denen die Aufgabe in der Windows Aufgabenplanung ausgeführt werden soll.";
        // 
        // LabelPasswort
        // 
        LabelPasswort.AutoSize = true;
        LabelPasswort.Location = new Point(33, 109);
        LabelPasswort.Name = "LabelPasswort";
        LabelPasswort.Size = new Size(54, 15);
        LabelPasswort.TabIndex = 5;
        LabelPasswort.Text = "Passwort";
        // 
        // LabelBenutzername
        // 
        LabelBenutzername.AutoSize = true;
        LabelBenutzername.Location = new Point(4, 80);
        LabelBenutzername.Name = "LabelBenutzername";
        LabelBenutzername.Size = new Size(83, 15);
        LabelBenutzername.TabIndex = 7;
        LabelBenutzername.Text = "Benutzername";
        // 
        // TextBoxPasswort
        // 
        TextBoxPasswort.Location = new Point(93, 106);
        TextBoxPasswort.Name = "TextBoxPasswort";
        TextBoxPasswort.PasswordChar = '*';
        TextBoxPasswort.Size = new Size(256, 23);
        TextBoxPasswort.TabIndex = 6;
        // 
        // UserPasswordForm
        // 
        AcceptButton = ButtonÜbernehmen;
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(361, 178);
        Controls.Add(LabelBenutzername);
        Controls.Add(TextBoxPasswort);
        Controls.Add(LabelPasswort);
        Controls.Add(LabelText);
        Controls.Add(ButtonAbbrechen);
        Controls.Add(ButtonÜbernehmen);
        Controls.Add(TextBoxBenutzername);
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
        Name = "UserPasswordForm";
        Text = "Aufgabenplanung Benutzerdaten Eingabe";
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion
}
