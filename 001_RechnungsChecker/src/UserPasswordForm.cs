/*
 * Dialog that collects a user name and password for a Windows Task Scheduler task, with the name
 * prefilled from the current account. Both buttons copy the two boxes into the properties and set
 * the dialog result to OK or Abort.
 */
using System;
using System.Windows.Forms;

namespace RechnungsChecker;

public partial class UserPasswordForm : Form
{
    public string Benutzername { get; set; } = string.Empty;
    public string Passwort { get; set; } = string.Empty;

    public UserPasswordForm()
    {
        InitializeComponent();
        TextBoxBenutzername.Text = Environment.UserName;
    }

    private void ButtonÜbernehmen_Click(object sender, EventArgs e)
    {
        Benutzername = TextBoxBenutzername.Text;
        Passwort     = TextBoxPasswort.Text;
        DialogResult = DialogResult.OK;
    }

    private void ButtonAbbrechen_Click(object sender, EventArgs e)
    {
        Benutzername = TextBoxBenutzername.Text;
        Passwort     = TextBoxPasswort.Text;
        // Both properties are filled even on Abort, so the dialog result decides whether they are
        // used.
        DialogResult = DialogResult.Abort;
    }
}
