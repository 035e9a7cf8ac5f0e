using RechnungsChecker.Core;

namespace RechnungsExporter;



/// <summary>
/// Process exit status; zero means success, any nonzero value signals failure.
/// </summary>
public enum ExitCodes
{
    Success = 0,
    Fehler = 1,
}

/// <summary>
/// The scheduled run: loads the configuration the desktop program saves and runs the export.
/// </summary>
public static class Program
{
    public static async Task<int> Main()
    {
        return (int)await new Exporter(RechnungsCheckerConfiguration.Load()).RunAsync();
    }
}
