// Beispiel für ecoDMS.Library: lädt eine Datei mit Klassifizierung hoch, sucht sie wieder und lädt sie herunter.
// Aufruf: mono EcoDmsBeispiel.exe http://127.0.0.1:8180/api/ benutzer:passwort datei.pdf
using ecoDMS.Library;
using Serilog;

// Signs in with the URL and user:password arguments and uploads the third argument's file. The
// upload is classified with the first document type and the file's base name as remark, and it
// gives the user's own roles read and edit rights. It then searches by that remark, downloads each
// hit into a folder named by its id under the temp directory, and signs out.
var logger = new LoggerConfiguration().WriteTo.Console().CreateLogger();
using var controller = await EcoDmsController.CreateAsync(new Uri(args[0]), args[1], logger);
Console.WriteLine($"Angemeldet: {await controller.AnmeldenAsync()}, verbleibende API-Zugriffe: {await controller.VerbleibendeAPIConnects()}");

var belegnummer = Path.GetFileNameWithoutExtension(args[2]);
var klassifizierung = new Dictionary<string, string> { ["docart"] = controller.Dokumentenarten.First().Id.ToString(), ["bemerkung"] = belegnummer };
var rollen = await controller.GetUserRolesAsync();
await controller.UploadFileAsync(args[2], klassifizierung, rollen, rollen);

// An exact match on the remark also returns earlier uploads that had the same file name.
var treffer = await controller.EcoSucheDoksAsync([new EcoSearchFilter { ClassifyAttribut = "bemerkung", SearchOperator = "=", SearchValue = belegnummer }]);
foreach (var dokument in treffer)
{
	var ziel = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ecoDMS-Beispiel", dokument.DocId.ToString())).FullName;
	Console.WriteLine($"Gefunden: Dokument {dokument.DocId} vom {dokument.ClassifyAttributes["cdate"]}, heruntergeladen nach {await controller.GetDokumentAsync(ziel, dokument.DocId)}");
}
await controller.AbmeldenAsync();
