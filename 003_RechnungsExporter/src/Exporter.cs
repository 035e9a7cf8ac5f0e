/*
 * RunAsync fixes the current month and then goes through each Mandant. It resolves the Mandant's
 * ecoDMS server by index, reuses one controller per server, and hands each valid document to
 * PruefeAsync. PruefeAsync compares the JTL numbers with ecoDMS and passes documents to archive to
 * ArchiviereAsync, which uploads them through LadeHochAsync or drops them into ScanInput. Every
 * step appends lines to Bericht and sets the two flags that decide the exit code. After all
 * Mandanten, the joined report is mailed and then archived on every server that connected.
 */
using System.Net.Mail;
using ecoDMS.Library;
using JtlWawi.Ausgabe;
using RechnungsChecker.Core;
using RechnungsChecker.Core.Jtl;
using Serilog;

namespace RechnungsExporter;

/// <summary>
/// Checks every Mandant's documents of the current month against ecoDMS as the main window does,
/// writes and archives what is missing where "Automatische Nacharchivierung?" is on, then mails and
/// archives the report.
/// </summary>
public class Exporter
{
    private readonly RechnungsCheckerConfiguration _config;
    private readonly ILogger _logger = new LoggerConfiguration().WriteTo.Console().CreateLogger();
    /// <summary>
    /// Set by every error, including a failed mail or report upload; it marks the mail subject and
    /// holds back report archiving on servers that want only error-free reports.
    /// </summary>
    private bool _fehler;
    /// <summary>
    /// Set when a check ends with documents still missing in ecoDMS after archiving.
    /// </summary>
    private bool _fehlend;

    public List<string> Bericht { get; } = new();

    public Exporter(RechnungsCheckerConfiguration config)
    {
        _config = config;
    }

    public async Task<ExitCodes> RunAsync()
    {
        // The current calendar month: on 15.03 von is 01.03 and bis is 31.03. GetJtlBelege still
        // includes all of 31.03, since it queries below the following midnight.
        var heute = DateTime.Today;
        var von = new DateTime(heute.Year, heute.Month, 1);
        var bis = von.AddMonths(1).AddDays(-1);
        Bericht.Add($"Bericht des RechnungsExporters vom {DateTime.Now:dd.MM.yyyy HH:mm:ss}");
        Bericht.Add($"Zeitraum: {von:dd.MM.yyyy} - {bis:dd.MM.yyyy}");

        // Holds only servers that connected, so Mandanten sharing a server connect once, and these
        // are exactly the servers the report is archived on. A failed connection is not stored, so
        // it is tried again for the next Mandant on that server.
        var benutzteServer = new Dictionary<ecoDMSServer, EcoDmsController>();
        foreach (var mandant in _config.Mandanten)
        {
            Bericht.Add($"Mandant: {mandant.Name}");
            // An index outside the configured list, the default -1 included, counts as no server.
            var ecoServer = mandant.EcoServer >= 0 && mandant.EcoServer < _config.EcoDmsServer.Count ? _config.EcoDmsServer[mandant.EcoServer] : null;
            var controller = ecoServer == null ? null : benutzteServer.TryGetValue(ecoServer, out var c) ? c : await ecoServer.ToEcoDmsController();
            if (controller == null)
            {
                Fehler($"Der ecoDMS Server des Mandanten {mandant.Name} konnte nicht geladen werden.");
                continue;
            }
            benutzteServer[ecoServer] = controller;
            // Documents that fail IsValid are skipped without a report line.
            foreach (var dokument in mandant.Dokumente.Where(x => x.IsValid()))
            {
                // An exception in one document's check is reported, and the Mandant's other
                // documents still run.
                try
                {
                    await PruefeAsync(mandant, dokument, ecoServer, controller, von, bis);
                }
                catch (Exception ex)
                {
                    Fehler($"{dokument.Typ}: {ex.Message}");
                }
            }
        }

        // The text is fixed here, so error lines added later by a failed mail or upload are in
        // neither the mail nor the archived report. Mailing comes first, so a mail failure already
        // blocks archiving where NurBerichteOhneFehlerArchivieren is set.
        var text = string.Join(Environment.NewLine, Bericht);
        _logger.Information(text);
        if (_config.SendMails)
            SendeBericht(text);
        foreach (var server in benutzteServer)
            await ArchiviereBerichtAsync(server.Key, server.Value, text);

        return _fehler || _fehlend ? ExitCodes.Fehler : ExitCodes.Success;
    }

    private void Fehler(string text)
    {
        _fehler = true;
        _logger.Error(text);
        Bericht.Add("Fehler: " + text);
    }

    private async Task PruefeAsync(JtlMandant mandant, JtlDokument dokument, ecoDMSServer ecoServer, EcoDmsController controller, DateTime von, DateTime bis)
    {
        var datenbank = new JtlDatabase(mandant.JtlVerbindungseinstellungen);
        var connector = new ecoDMSConnector(controller);
        var belege = datenbank.GetJtlBelege(dokument.Typ, new JtlFilter { Von = von, Bis = bis });
        var ergebnisse = new List<ExportResult>();
        var fehlend = new List<JtlBeleg>();
        var falsch = new List<MissingBeleg>();

        if (belege.Count > 0)
        {
            var nummern = belege.Select(x => x.ParsedBelegnummer).ToList();
            // Gaps in JTL's own numbering: parsed numbers 5, 6 and 8 give Range(5, 4) = 5..8,
            // minus the found numbers, which leaves 7.
            var luecken = Enumerable.Range(nummern.Min(), nummern.Max() - nummern.Min() + 1).Except(nummern).Select(x => new MissingBeleg { Id = x }).ToList();
            ergebnisse.Add(new ExportResult { Missing = luecken, Total = luecken.Count, Description = luecken.Count > 0 ? "Fehlen in Jtl: {missing.count}" : "Keine Fehlenden in Jtl" });

            foreach (var beleg in belege)
            {
                // First searched by number alone within type and folder; no hit means the document
                // is missing. A hit is searched again, limited to the month's cdate; no hit then
                // means it lies in ecoDMS with a date outside the month.
                var filter = new ecoDMSFilter { Dokumentenart = dokument.Dokumentenart, OrdnerOid = dokument.OrdnerOid, Belegnummernfeld = ecoServer.Belegnummernfeld, BelegnummernSuchen = [beleg.Belegnummer] };
                if ((await connector.GetBelege(filter)).Count == 0)
                    fehlend.Add(beleg);
                else
                {
                    filter.Von = von;
                    filter.Bis = bis;
                    if ((await connector.GetBelege(filter)).Count == 0)
                        falsch.Add(new MissingBeleg { Id = beleg.ParsedBelegnummer, Belegnummer = beleg.Belegnummer });
                }
            }
        }
        else
            ergebnisse.Add(new ExportResult { Description = "Keine Belege in Jtl" });

        var archiviert = new List<MissingBeleg>();
        // Missing documents are queued only with Archivieren. BearbeiteteArchivieren adds those
        // edited after creation within the month, and skips ids already queued so each is written
        // once.
        var zuArchivieren = dokument.Archivieren ? fehlend.ToList() : new List<JtlBeleg>();
        if (dokument.BearbeiteteArchivieren)
            zuArchivieren.AddRange(datenbank.GetJtlBelege(dokument.Typ, new JtlFilter { Von = von, Bis = bis, Bearbeitete = true }).Where(x => zuArchivieren.All(y => y.Id != x.Id)));
        foreach (var beleg in zuArchivieren)
        {
            try
            {
                await ArchiviereAsync(datenbank, dokument, ecoServer, controller, beleg);
                // Only a successful upload takes a document off the missing list; after a failure
                // it stays missing and _fehler is set.
                fehlend.RemoveAll(x => x.Id == beleg.Id);
                archiviert.Add(new MissingBeleg { Id = beleg.ParsedBelegnummer, Belegnummer = beleg.Belegnummer });
            }
            catch (Exception ex)
            {
                Fehler($"{beleg.Belegnummer} konnte nicht archiviert werden: {ex.Message}");
            }
        }

        _fehlend |= fehlend.Count > 0;
        // Percentages relate to all JTL documents of the month: 3 missing of 120 shows "3/120" and
        // 2.5 percent, formatted by the current culture's P1.
        ergebnisse.Add(new ExportResult { Missing = fehlend.Select(x => new MissingBeleg { Id = x.ParsedBelegnummer, Belegnummer = x.Belegnummer }).ToList(), Total = belege.Count, Description = fehlend.Count > 0 ? "Fehlen in ecoDMS: {missing.count}/{total} ({percentage})" : "Keine Fehlenden in ecoDMS" });
        ergebnisse.Add(new ExportResult { Missing = falsch, Total = belege.Count, Description = falsch.Count > 0 ? "In ecoDMS falsch klassifiziert: {missing.count}/{total} ({percentage})" : "Keine falsch klassifizierten in ecoDMS" });
        if (archiviert.Count > 0)
            ergebnisse.Add(new ExportResult { Missing = archiviert, Total = belege.Count, Description = "Nacharchiviert: {missing.count}" });

        foreach (var ergebnis in ergebnisse)
        {
            Bericht.Add($"{dokument.Typ}: {ergebnis}");
            // Each listed document goes on its own indented line, e.g. "  815 (RE2024-0815)". JTL
            // gaps have no number text, so they show only the parsed number.
            Bericht.AddRange(ergebnis.Missing.Select(x => $"  {x.Id}{(string.IsNullOrWhiteSpace(x.Belegnummer) ? string.Empty : $" ({x.Belegnummer})")}"));
        }
    }

    /// <summary>
    /// JTL-Wawi writes the document with the chosen template into the Speicherpfad; the file is then
    /// archived through the API with its classification and roles, or copied into the ScanInput folder.
    /// </summary>
    private async Task ArchiviereAsync(JtlDatabase datenbank, JtlDokument dokument, ecoDMSServer ecoServer, EcoDmsController controller, JtlBeleg beleg)
    {
        // Date placeholders in the export path are filled in first; the returned file path is what
        // is copied or uploaded below.
        var datei = DokumentAusgabe.Speichern(datenbank.ConnectionString, dokument.Typ.ToString(), beleg.Id, dokument.ExportVorlage, JtlDokument.ApplyTemplate(dokument.ExportPfad));
        if (_config.JtlArchivierungsMethode == ArchivierungsMethode.Scaninput)
        {
            // ScanInput takes the file without classification; a file of the same name there is
            // overwritten.
            File.Copy(datei, Path.Combine(_config.ScanInputPath, Path.GetFileName(datei)), true);
            return;
        }

        // Static attributes with an empty key or value are dropped, and for a repeated key the
        // first wins. The fixed fields set next overwrite any static attribute of the same key.
        var klassifizierung = dokument.StaticEcoDMSAttributes.Where(x => !string.IsNullOrWhiteSpace(x.Key) && !string.IsNullOrWhiteSpace(x.Value)).GroupBy(x => x.Key).ToDictionary(x => x.Key, x => x.First().Value);
        klassifizierung["docart"] = dokument.Dokumentenart.ToString();
        klassifizierung["status"] = dokument.Status.ToString();
        klassifizierung["cdate"] = beleg.Erstellt.ToString("yyyy-MM-dd");
        klassifizierung[ecoServer.Belegnummernfeld] = beleg.Belegnummer;
        if (dokument.OrdnerOid != ecoDMSConnector.AlleOrdnerOid)
            klassifizierung["folder"] = dokument.OrdnerOid;
        await LadeHochAsync(controller, datei, klassifizierung, dokument.SichtbarFürAlle, dokument.KlassifizierbarFürAlle);
    }

    private static async Task LadeHochAsync(EcoDmsController controller, string datei, Dictionary<string, string> klassifizierung, bool sichtbarFürAlle, bool klassifizierbarFürAlle)
    {
        // Checked before any upload; the exception stops this upload only, and the caller reports
        // it.
        if (!await controller.APIConnectsVerfügbar())
            throw new EcoDmsAPIConnectsException("Es sind keine API-Zugriffe auf ecoDMS mehr verfügbar.");
        // All roles are fetched only when needed. Read and edit roles are each either all roles or
        // only the user's own.
        var alle = sichtbarFürAlle || klassifizierbarFürAlle ? await controller.GetRolesAsync() : null;
        var eigene = await controller.GetUserRolesAsync();
        await controller.UploadFileAsync(datei, klassifizierung, sichtbarFürAlle ? alle : eigene, klassifizierbarFürAlle ? alle : eigene);
    }

    private void SendeBericht(string text)
    {
        var smtp = _config.MailServerSettings;
        try
        {
            using var client = new SmtpClient(smtp.Server, smtp.Port) { Credentials = new System.Net.NetworkCredential(smtp.Username, smtp.Password), EnableSsl = smtp.SSL };
            client.Send(smtp.Email, smtp.Recipient, $"RechnungsExporter Bericht vom {DateTime.Now:dd.MM.yyyy}" + (_fehler ? " (mit Fehlern)" : string.Empty), text);
        }
        catch (Exception ex)
        {
            Fehler($"Der Bericht konnte nicht per Email versendet werden: {ex.Message}");
        }
    }

    /// <summary>
    /// Files the report with the server's Berichtsklassifizierung, unless it has errors and the server
    /// archives only reports without errors.
    /// </summary>
    private async Task ArchiviereBerichtAsync(ecoDMSServer ecoServer, EcoDmsController controller, string text)
    {
        // Since _fehler is checked per server, an upload failure on an earlier server also stops
        // archiving on later ones that want error-free reports.
        if (_fehler && ecoServer.NurBerichteOhneFehlerArchivieren)
            return;
        try
        {
            // Placed in the temp folder's RechnungsExporter folder, created when absent, under a
            // name stamped to the second.
            var datei = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "RechnungsExporter")).FullName, $"Bericht-{DateTime.Now:yyyyMMdd-HHmmss}.txt");
            File.WriteAllText(datei, text);
            // The report gets only a document type, today's date and, when set, a folder: no
            // status and no number field.
            var klassifizierung = new Dictionary<string, string> { ["docart"] = ecoServer.ArchivierungDokumentenart.ToString(), ["cdate"] = DateTime.Today.ToString("yyyy-MM-dd") };
            if (!string.IsNullOrWhiteSpace(ecoServer.ArchivierungOrdnerOid) && ecoServer.ArchivierungOrdnerOid != ecoDMSConnector.AlleOrdnerOid)
                klassifizierung["folder"] = ecoServer.ArchivierungOrdnerOid;
            await LadeHochAsync(controller, datei, klassifizierung, false, false);
        }
        catch (Exception ex)
        {
            // Set directly rather than through Fehler, so the exit code turns to Fehler without
            // adding a report line.
            _fehler = true;
            _logger.Error($"Der Bericht konnte nicht in ecoDMS archiviert werden: {ex.Message}");
        }
    }
}
