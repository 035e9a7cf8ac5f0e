namespace RechnungsExporter;



/// <summary>
/// Process exit status; zero means success, any nonzero value signals failure.
/// </summary>
public enum ExitCodes
{
    Success = 0,
    Fehler = 1,
}
