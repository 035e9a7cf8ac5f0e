using ecoDMS.Library;
using RechnungsChecker.Core;

namespace RechnungsChecker;

public static class Program
{
    /// <summary>
    /// The entry for "all folders"; its OId "-1" means no folder filter.
    /// </summary>
    public static readonly EcoDMSOrdnerCL _alleOrdner = new() { OId = ecoDMSConnector.AlleOrdnerOid, Foldername = "Alle", IxnotorDisplayName = "Alle" };

    [STAThread]
    public static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new CheckNumbersForm(RechnungsCheckerConfiguration.Load()));
    }
}
