// Stand-in for the ecoDMS server (a host these machines lack): a small HTTP server on 127.0.0.1 that
// keeps an archive (types, folders, status, roles, classify attributes from archiv.json, and the
// documents uploaded to it) and answers the web API calls under /api/ that ecoDMS.Library makes.
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace EcoDmsServer
{
	/// <summary>
	/// Loads the archive metadata from a JSON file once, in the constructor, and keeps uploaded
	/// documents only in memory, numbered from 1 in upload order, so every restart begins with no
	/// documents. Start accepts requests in a background loop and hands each one to its own task.
	/// Bearbeite checks the Basic credentials and the /api/ prefix, then dispatches on the first
	/// path segment while holding one lock, so uploads, classification, downloads and searches
	/// never interleave. Any exception raised there becomes a 400 response carrying its message.
	/// Search filters must all match, a document lacking the filtered attribute never matches, and
	/// like/ilike treat % and _ as wildcards.
	/// </summary>
	public class Archiv
	{
		[JsonPropertyName("maxCount")] public long MaxCount { get; set; }
		[JsonPropertyName("roles")] public List<string> Roles { get; set; } = new();
		[JsonPropertyName("userRoles")] public List<string> UserRoles { get; set; } = new();
		[JsonPropertyName("status")] public List<JsonElement> Status { get; set; } = new();
		[JsonPropertyName("types")] public List<JsonElement> Types { get; set; } = new();
		[JsonPropertyName("folders")] public List<JsonElement> Folders { get; set; } = new();
		[JsonPropertyName("attributes")] public List<Attribut> Attributes { get; set; } = new();
	}

	public class Attribut
	{
		[JsonPropertyName("fieldID")] public string Id { get; set; }
		[JsonPropertyName("fieldName")] public string Name { get; set; }
		[JsonPropertyName("fieldValue")] public string Value { get; set; } = "";
		[JsonPropertyName("fieldType")] public string Type { get; set; }
		[JsonPropertyName("classificationContent")] public string[] ClassificationContent { get; set; }
	}

	public class Dokument
	{
		[JsonPropertyName("docId")] public int DocId { get; set; }
		[JsonPropertyName("clDocId")] public int ClDocId { get; set; }
		[JsonPropertyName("classifyAttributes")] public Dictionary<string, string> ClassifyAttributes { get; set; } = new();
		[JsonPropertyName("editRoles")] public List<string> EditRoles { get; set; } = new();
		[JsonPropertyName("readRoles")] public List<string> ReadRoles { get; set; } = new();
		[JsonIgnore] public List<(string Name, byte[] Daten)> Versionen { get; } = new();
	}

	public class Suchfilter
	{
		[JsonPropertyName("classifyAttribut")] public string Attribut { get; set; }
		[JsonPropertyName("searchOperator")] public string Operator { get; set; }
		[JsonPropertyName("searchValue")] public string Wert { get; set; }
	}

	public class EcoDmsStubServer : IDisposable
	{
		private readonly HttpListener _listener = new HttpListener();
		private readonly string _anmeldung;
		private readonly Archiv _archiv;
		private readonly List<Dokument> _dokumente = new();
		private readonly object _lock = new();
		private long _uploads, _downloads;

		public int Port { get; }

		public EcoDmsStubServer(int port, string benutzer, string passwort, string archivDatei = null)
		{
			Port = port;
			_anmeldung = Convert.ToBase64String(Encoding.UTF8.GetBytes(benutzer + ":" + passwort));
			archivDatei ??= Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "archiv.json");
			_archiv = JsonSerializer.Deserialize<Archiv>(File.ReadAllText(archivDatei));
			_listener.Prefixes.Add($"http://127.0.0.1:{port}/");
		}

		public static void Main(string[] args)
		{
			if (args.Length < 3)
			{
				Console.Error.WriteLine("Aufruf: EcoDmsServer.exe PORT BENUTZER PASSWORT [archiv.json]");
				Environment.Exit(2);
			}
			using var server = new EcoDmsStubServer(int.Parse(args[0]), args[1], args[2], args.Length > 3 ? args[3] : null);
			server.Start();
			Console.WriteLine($"ecoDMS Stand-in hört auf http://127.0.0.1:{server.Port}/api/");
			Thread.Sleep(Timeout.Infinite);
		}

		public void Start()
		{
			_listener.Start();
			Task.Run(async () =>
			{
				while (_listener.IsListening)
				{
					HttpListenerContext ctx;
					try { ctx = await _listener.GetContextAsync(); }
					catch (Exception) { return; }
					_ = Task.Run(() => Bearbeite(ctx));
				}
			});
		}

		public void Dispose()
		{
			if (_listener.IsListening)
				_listener.Stop();
			_listener.Close();
		}

		private void Bearbeite(HttpListenerContext ctx)
		{
			var antwort = ctx.Response;
			try
			{
				if (ctx.Request.Headers["Authorization"] != "Basic " + _anmeldung)
				{
					Sende(antwort, 401, "text/plain", Encoding.UTF8.GetBytes("Unauthorized"));
					return;
				}
				var pfad = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).Trim();
				if (!pfad.StartsWith("/api/"))
				{
					Sende(antwort, 404, "text/plain", Encoding.UTF8.GetBytes("Not found"));
					return;
				}
				var teile = pfad.Substring(5).Trim('/').Split('/');
				lock (_lock)
					Verteile(ctx, teile);
			}
			catch (Exception ex)
			{
				Sende(antwort, 400, "text/plain", Encoding.UTF8.GetBytes(ex.Message));
			}
		}

		private void Verteile(HttpListenerContext ctx, string[] t)
		{
			var r = ctx.Response;
			switch (t[0])
			{
				case "connect": Text(r, $"Connection successful. selected Archive: {t.ElementAtOrDefault(1)}"); break;
				case "test": Text(r, "<h1>API TEST: OK</h1>"); break;
				case "disconnect": Text(r, "Logoff successfull"); break;
				case "apiStatistics":
					Json(r, new Dictionary<string, string> { ["uploadCount"] = _uploads.ToString(), ["downloadCount"] = _downloads.ToString(), ["maxCount"] = _archiv.MaxCount.ToString() });
					break;
				case "roles": Json(r, _archiv.Roles); break;
				case "userRoles": Json(r, _archiv.UserRoles); break;
				case "status": Json(r, _archiv.Status); break;
				case "types": Json(r, _archiv.Types); break;
				case "folders": Json(r, _archiv.Folders); break;
				case "classifyAttributes" when t.Length > 1 && t[1] == "detailInformation":
					Json(r, _archiv.Attributes.ToDictionary(a => a.Id));
					break;
				case "classifyAttributes": Json(r, _archiv.Attributes.ToDictionary(a => a.Id, a => a.Name)); break;
				case "uploadFile": Json(r, Hochladen(ctx.Request)); break;
				case "documentInfo":
					var info = _dokumente.FirstOrDefault(d => d.DocId == int.Parse(t[1]));
					Json(r, info == null ? new List<Dokument>() : new List<Dokument> { info });
					break;
				case "classifyDocument": Json(r, Klassifiziere(Lies<Dokument>(ctx.Request))); break;
				case "document": Herunterladen(r, int.Parse(t[1]), t.Length > 3 ? int.Parse(t[3]) : 0); break;
				case "thumbnail": Vorschau(r, int.Parse(t[1]), int.Parse(t[5])); break;
				case "searchDocumentsExt":
					var max = int.TryParse(ctx.Request.QueryString["maxDocumentCount"], out var m) ? m : 100;
					Json(r, Suche(Lies<List<Suchfilter>>(ctx.Request) ?? new()).Take(max).ToList());
					break;
				default: Sende(r, 404, "text/plain", Encoding.UTF8.GetBytes("Unbekannter Aufruf")); break;
			}
		}

		private int Hochladen(HttpListenerRequest anfrage)
		{
			var (name, daten) = LiesDatei(anfrage);
			var dok = new Dokument { DocId = _dokumente.Count + 1, ClDocId = _dokumente.Count + 1 };
			foreach (var attribut in _archiv.Attributes)
				dok.ClassifyAttributes[attribut.Id] = string.Empty;
			dok.ClassifyAttributes["docid"] = dok.DocId.ToString();
			dok.ClassifyAttributes["cdate"] = DateTime.Today.ToString("yyyy-MM-dd");
			dok.ClassifyAttributes["revision"] = "1.0";
			dok.Versionen.Add((name, daten));
			_dokumente.Add(dok);
			_uploads++;
			return dok.DocId;
		}

		private int Klassifiziere(Dokument neu)
		{
			var dok = _dokumente.FirstOrDefault(d => d.DocId == neu.DocId) ?? throw new ArgumentException($"Dokument {neu.DocId} existiert nicht");
			var unbekannt = neu.ClassifyAttributes.Keys.Where(k => _archiv.Attributes.All(a => a.Id != k)).ToList();
			if (unbekannt.Count > 0)
				throw new ArgumentException("Unbekannte Attribute: " + string.Join(", ", unbekannt));
			foreach (var attribut in neu.ClassifyAttributes.Where(a => a.Key != "docid"))
				dok.ClassifyAttributes[attribut.Key] = attribut.Value ?? string.Empty;
			dok.ReadRoles = neu.ReadRoles ?? new();
			dok.EditRoles = neu.EditRoles ?? new();
			return dok.ClDocId;
		}

		private void Herunterladen(HttpListenerResponse r, int docId, int version)
		{
			var dok = _dokumente.FirstOrDefault(d => d.DocId == docId);
			if (dok == null || version > dok.Versionen.Count)
			{
				Sende(r, 404, "text/plain", Encoding.UTF8.GetBytes("Dokument nicht gefunden"));
				return;
			}
			var (name, daten) = dok.Versionen[(version > 0 ? version : dok.Versionen.Count) - 1];
			_downloads++;
			r.AddHeader("Content-Disposition", "attachment; filename=" + name);
			Sende(r, 200, "application/octet-stream", daten);
		}

		private void Vorschau(HttpListenerResponse r, int docId, int hoehe)
		{
			if (_dokumente.All(d => d.DocId != docId))
			{
				Sende(r, 404, "text/plain", Encoding.UTF8.GetBytes("Dokument nicht gefunden"));
				return;
			}
			// A renderer is out of scope: the preview is a blank page of the asked height.
			using var bild = new Bitmap(Math.Max(1, hoehe * 210 / 297), Math.Max(1, hoehe));
			using (var g = Graphics.FromImage(bild))
				g.Clear(Color.White);
			using var ms = new MemoryStream();
			bild.Save(ms, ImageFormat.Png);
			Sende(r, 200, "image/png", ms.ToArray());
		}

		private IEnumerable<Dokument> Suche(List<Suchfilter> filter)
		{
			return _dokumente.Where(d => filter.All(f => Passt(d.ClassifyAttributes.TryGetValue(f.Attribut ?? "", out var w) ? w : null, f)));
		}

		private static bool Passt(string wert, Suchfilter f)
		{
			if (wert == null)
				return false;
			var suche = f.Wert ?? string.Empty;
			switch (f.Operator?.Trim().ToLowerInvariant())
			{
				case "=": return wert == suche;
				case "!=": return wert != suche;
				case "like": return Wie(wert, suche, RegexOptions.None);
				case "ilike": return Wie(wert, suche, RegexOptions.IgnoreCase);
				case ">": return Vergleiche(wert, suche) > 0;
				case ">=": return Vergleiche(wert, suche) >= 0;
				case "<": return Vergleiche(wert, suche) < 0;
				case "<=": return Vergleiche(wert, suche) <= 0;
				default: throw new ArgumentException($"Unbekannter Suchoperator \"{f.Operator}\"");
			}
		}

		private static bool Wie(string wert, string muster, RegexOptions optionen)
		{
			var regex = "^" + Regex.Escape(muster).Replace("%", ".*").Replace("_", ".") + "$";
			return Regex.IsMatch(wert, regex, optionen | RegexOptions.Singleline);
		}

		private static int Vergleiche(string a, string b)
		{
			if (decimal.TryParse(a, NumberStyles.Number, CultureInfo.InvariantCulture, out var x) && decimal.TryParse(b, NumberStyles.Number, CultureInfo.InvariantCulture, out var y))
				return x.CompareTo(y);
			return string.CompareOrdinal(a, b);
		}

		private static (string Name, byte[] Daten) LiesDatei(HttpListenerRequest anfrage)
		{
			var grenze = Regex.Match(anfrage.ContentType ?? "", "boundary=\"?([^\";]+)\"?").Groups[1].Value;
			if (string.IsNullOrEmpty(grenze))
				throw new ArgumentException("Kein multipart Inhalt");
			using var ms = new MemoryStream();
			anfrage.InputStream.CopyTo(ms);
			var body = ms.ToArray();
			var latin = Encoding.GetEncoding("ISO-8859-1").GetString(body);
			foreach (var teil in latin.Split(new[] { "--" + grenze }, StringSplitOptions.None))
			{
				var kopfEnde = teil.IndexOf("\r\n\r\n", StringComparison.Ordinal);
				if (kopfEnde < 0)
					continue;
				var kopf = teil.Substring(0, kopfEnde);
				if (!Regex.IsMatch(kopf, "name=\"?file\"?[;\r\n]|name=\"?file\"?$", RegexOptions.IgnoreCase))
					continue;
				var name = Regex.Match(kopf, "filename=\"?([^\";\r\n]+)\"?").Groups[1].Value;
				var inhalt = teil.Substring(kopfEnde + 4);
				if (inhalt.EndsWith("\r\n"))
					inhalt = inhalt.Substring(0, inhalt.Length - 2);
				return (Path.GetFileName(name), Encoding.GetEncoding("ISO-8859-1").GetBytes(inhalt));
			}
			throw new ArgumentException("Kein Teil \"file\" im Upload");
		}

		private static T Lies<T>(HttpListenerRequest anfrage)
		{
			using var reader = new StreamReader(anfrage.InputStream, Encoding.UTF8);
			return JsonSerializer.Deserialize<T>(reader.ReadToEnd());
		}

		private static void Text(HttpListenerResponse r, string text) => Sende(r, 200, "text/html", Encoding.UTF8.GetBytes(text));

		private static void Json(HttpListenerResponse r, object daten) => Sende(r, 200, "application/json", JsonSerializer.SerializeToUtf8Bytes(daten));

		private static void Sende(HttpListenerResponse r, int status, string typ, byte[] daten)
		{
			r.StatusCode = status;
			r.ContentType = typ;
			r.ContentLength64 = daten.Length;
			r.OutputStream.Write(daten, 0, daten.Length);
			r.OutputStream.Close();
		}
	}
}
