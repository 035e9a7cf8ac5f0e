using System.Reflection;

namespace RechnungsChecker;

/// <summary>
/// Shows product, version, company, copyright and description of the program's assembly.
/// </summary>
public class AboutBox : Form
{
    public AboutBox()
    {
        var assembly = typeof(AboutBox).Assembly;
        // Reads one attribute of that assembly through the given selector; when the assembly lacks
        // the attribute, the result is an empty string, so the row stays blank instead of failing.
        string Attribut<T>(Func<T, string> wert) where T : Attribute => assembly.GetCustomAttribute<T>() is T a ? wert(a) : string.Empty;

        var produkt = Attribut<AssemblyProductAttribute>(a => a.Product);
        Text = $"Info über {produkt}";
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new Size(420, 230);

        var tabelle = new TableLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(9), ColumnCount = 1 };
        foreach (var zeile in new[] { produkt, $"Version {assembly.GetName().Version}", Attribut<AssemblyCompanyAttribute>(a => a.Company), Attribut<AssemblyCopyrightAttribute>(a => a.Copyright) })
            tabelle.Controls.Add(new Label { Text = zeile, AutoSize = true, Margin = new Padding(6, 0, 3, 6) });
        tabelle.Controls.Add(new TextBox { Text = Attribut<AssemblyDescriptionAttribute>(a => a.Description), Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, Height = 70 });
        var ok = new Button { Text = "&OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right };
        tabelle.Controls.Add(ok);
        Controls.Add(tabelle);
        // OK serves as both the accept and the cancel button, so Enter and Escape both close the
        // dialog with DialogResult.OK.
        AcceptButton = ok;
        CancelButton = ok;
    }
}
