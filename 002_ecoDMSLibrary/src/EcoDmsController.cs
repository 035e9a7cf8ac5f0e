/*
 * Wraps the document server's REST API behind one shared HttpClient that carries the base address,
 * a per-request timeout, a JSON Accept header and Basic credentials. CreateAsync builds the
 * controller and then loads the classify attributes, the detailed attributes, the folders, the
 * document types and the statuses into public properties, one after another. Some calls catch
 * failures and return false, an empty list or null. Others throw EcoDmsHttpException on a
 * non-success status and rethrow any other exception. Classifying, whether alone or after an
 * upload, checks keys against the ClassifyAttributes loaded during initialization, so it needs
 * CreateAsync to have run first.
 */
using ecoDMS.Library.Attributtypen;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Serilog;

namespace ecoDMS.Library
{
	/// <summary>
	/// Because the constructor is protected, instances come only from CreateAsync or from a
	/// subclass.
	/// </summary>
	public class EcoDmsController : IDisposable
	{
		public List<EcoSearchFilter> EcoSearchFilters { get; protected set; } = new List<EcoSearchFilter>();

		public HttpClient Client { get; }
		public Uri BasisUrl { get; }
		public string AnmeldeDaten { get; }
		public ILogger Logger { get; }
		public List<EcoDMSStatiCL> EcoDmsStatusListe { get; protected set; }
		public List<EcoDMSdocInfoCL> EcoDmsdocInfoCLs { get; protected set; }
		public List<EcoDMSDokumentenartenCL> EcoDmsDokumentenArtenListe { get; protected set; }
		public Dokumentenarten Dokumentenarten { get; protected set; }
		public Klassifizierungsattribute ClassifyAttributes { get; protected set; }
		public List<ecoDMSDetailedClassifyAttribute> DetailedClassifyAttributes { get; protected set; }
		public List<EcoDMSOrdnerCL> EcoDmsOrdnerListe { get; protected set; }

		/// <summary>
		/// Only stores the settings and sets the shared default headers; no request is made, so
		/// every catalog property stays null until InitializeAsync runs. timeout is in seconds.
		/// </summary>
		protected EcoDmsController(Uri basisUrl, string anmeldeDaten, ILogger logger, int timeout = 100)
		{
			BasisUrl = basisUrl;
			AnmeldeDaten = anmeldeDaten;
			Logger = logger;
			Client = new HttpClient
			{
				BaseAddress = BasisUrl,
				Timeout = TimeSpan.FromSeconds(timeout),
			};
			Client.DefaultRequestHeaders.Accept.Clear();

			Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
			// anmeldeDaten is sent as HTTP Basic credentials on every request, and Basic expects
			// the form user:password; for example "a:b" becomes the header value "Basic YTpi".
			Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Base64Encode(anmeldeDaten));

			Client.DefaultRequestHeaders.Add("Set-Cookie", "token=test; path=/"); ;
		}
		/// <summary>
		/// Returns the initialization task itself, so awaiting it gives a controller with its
		/// catalogs loaded; if one of the throwing catalog calls fails, the exception surfaces here
		/// instead.
		/// </summary>
		public static Task<EcoDmsController> CreateAsync(Uri basisUrl, string anmeldeDaten, ILogger logger, int timeout = 100)
		{
			var ret = new EcoDmsController(basisUrl, anmeldeDaten, logger, timeout);
			return ret.InitializeAsync();
		}

		/// <summary>
		/// ClassifyAttributes must be set here because IsValid reads it. GetStatiAsync catches its
		/// own failures, so a failed status request leaves an empty list instead of stopping
		/// creation.
		/// </summary>
		protected async Task<EcoDmsController> InitializeAsync()
		{
			var klassifizierungsAttribute = await GetClassifyAttributesAsync().ConfigureAwait(false);
			ClassifyAttributes = new Klassifizierungsattribute(klassifizierungsAttribute);

			var detailedClassifyAttributes = await GetClassifyAttributesDetailedAsync().ConfigureAwait(false);
			DetailedClassifyAttributes = detailedClassifyAttributes;

			var ordnerListe = await GetFoldersAsync().ConfigureAwait(false);
			EcoDmsOrdnerListe = ordnerListe;

			var dokumentenarten = await GetDocumentTypesAsync().ConfigureAwait(false);
			EcoDmsDokumentenArtenListe = dokumentenarten;
			Dokumentenarten = new Dokumentenarten(EcoDmsDokumentenArtenListe);

			var statiListe = await GetStatiAsync().ConfigureAwait(false);
			EcoDmsStatusListe = statiListe;

			return this;
		}

		/// <summary>
		/// The text is converted to UTF-8 before Base64, so any non-ASCII characters in the
		/// credentials are sent as multi-byte sequences.
		/// </summary>
		private static string Base64Encode(string plainText)
		{
			var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
			return Convert.ToBase64String(plainTextBytes);
		}

		/// <summary>
		/// The HttpClient is the only resource held; once it is disposed, every request method
		/// fails.
		/// </summary>
		public void Dispose()
		{
			Client.Dispose();
			GC.SuppressFinalize(this);

		}

		/// <summary>
		/// Returns true only when the connect/1 reply contains both "successful" and "selected
		/// Archive" and the test endpoint then returns exactly the expected HTML line. A
		/// non-success status makes GetStringAsync throw; the exception is logged and the result is
		/// false.
		/// </summary>
		public async Task<bool> AnmeldenAsync()
		{
			var angemeldet = false;
			try
			{
				var retStr = await Client.GetStringAsync("connect/1").ConfigureAwait(false);

				if (retStr.Contains("successful") && retStr.Contains("selected Archive"))
				{
					angemeldet = true;
				}
				// The test call runs even after a failed connect; it can only clear the flag,
				// never set it.
				retStr = await Client.GetStringAsync("test").ConfigureAwait(false);
				if (retStr != "<h1>API TEST: OK</h1>")
				{
					angemeldet = false;
				}

			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}

			return angemeldet;
		}

		/// <summary>
		/// Returns true only when the disconnect reply contains both substrings; errors are logged
		/// and give false.
		/// </summary>
		public async Task<bool> AbmeldenAsync()
		{
			var abgemeldet = false;
			try
			{
				var retStr = await Client.GetStringAsync("disconnect").ConfigureAwait(false);

				if (retStr.Contains("successfull") && retStr.Contains("Logoff"))
				{
					abgemeldet = true;
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}

			return abgemeldet;
		}

		/// <summary>
		/// Returns null on a non-success status or on any exception, including a FormatException
		/// from the count setters when a count is not numeric; nothing is logged.
		/// </summary>
		public async Task<EcoDMSApiStatistics> GetApiStatistics()
		{
			try
			{
				var resp = await Client.GetAsync("apiStatistics").ConfigureAwait(false);
				if (resp.IsSuccessStatusCode)
				{
					var json = await resp.Content.ReadAsStringAsync().ConfigureAwait(false);
					var options = new JsonSerializerOptions();
					var res = JsonSerializer.Deserialize<EcoDMSApiStatistics>(json, options);
					return res;
				}

				return null;

			}
			catch (Exception)
			{

				return null;
			}
		}

		public async Task<bool> APIConnectsVerfügbar()
		{
			var api = await GetApiStatistics().ConfigureAwait(false);

			if (api == null)
				return false;

			// Downloads and uploads share one quota: 40 downloads and 55 uploads against a maximum
			// of 100 gives 95 < 100, so true; with 100 used the result is false.
			return api.DownloadCount + api.UploadCount < api.MaxCount;
		}

		public async Task<int> VerbleibendeAPIConnects()
		{
			var api = await GetApiStatistics().ConfigureAwait(false);

			if (api == null)
				return 0;

			// The result is not clamped: a maximum of 100 with 95 used gives 5, and 110 used gives
			// -10; missing statistics give 0.
			return (int)(api.MaxCount - (api.DownloadCount + api.UploadCount));
		}

		/// <summary>
		/// Expects a JSON array of plain strings. A JSON null body raises an exception that is
		/// logged, and the fallback below then turns it into an empty list.
		/// </summary>
		public async Task<List<string>> GetRolesAsync()
		{
			var ecoRoles = new List<string>();

			try
			{
				using var responseStream = await Client.GetStreamAsync("roles").ConfigureAwait(false);
				ecoRoles = await JsonSerializer.DeserializeAsync<List<string>>(responseStream);


				if (ecoRoles == null)
					throw new ArgumentNullException(nameof(ecoRoles));

				return ecoRoles;
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}

			return ecoRoles ?? new List<string>();
		}

		/// <summary>
		/// Every exception is caught and gives an empty list, so a failing status request never
		/// stops InitializeAsync.
		/// </summary>
		public async Task<List<EcoDMSStatiCL>> GetStatiAsync()
		{
			try
			{
				using var responseStream = await Client.GetStreamAsync("status").ConfigureAwait(false);
				var ecoStati = await JsonSerializer.DeserializeAsync<List<EcoDMSStatiCL>>(responseStream);

				if (ecoStati == null)
					throw new ArgumentNullException(nameof(ecoStati));

				return ecoStati;
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}

			return new List<EcoDMSStatiCL>();
		}

		/// <summary>
		/// Uses userRoles when NurUserRollen is true and roles otherwise. Each entry is read as an
		/// object with a name field, whereas the parameterless overload reads roles as plain
		/// strings.
		/// </summary>
		public async Task<List<EcoDMSRollenCL>> GetRolesAsync(bool NurUserRollen)
		{
			try
			{
				var nutze = NurUserRollen ? "userRoles" : "roles";

				using var responseStream = await Client.GetStreamAsync(nutze).ConfigureAwait(false);
				var rollen = await JsonSerializer.DeserializeAsync<List<EcoDMSRollenCL>>(responseStream).ConfigureAwait(false);

				if (rollen == null)
					throw new ArgumentNullException(nameof(rollen));

				return rollen;
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}

			return new List<EcoDMSRollenCL>();
		}

		/// <summary>
		/// Besides returning the list, it rebuilds the Dokumentenarten property but leaves
		/// EcoDmsDokumentenArtenListe as it was. On failure both stay unchanged.
		/// </summary>
		public async Task<List<EcoDMSDokumentenartenCL>> GetDokumentenArtenAsync()
		{
			List<EcoDMSDokumentenartenCL> ecoDokumentenarten = null;
			try
			{
				using var responseStream = await Client.GetStreamAsync("types").ConfigureAwait(false);
				ecoDokumentenarten = await JsonSerializer.DeserializeAsync<List<EcoDMSDokumentenartenCL>>(responseStream);

				if (ecoDokumentenarten == null)
					throw new ArgumentNullException(nameof(ecoDokumentenarten));

				Dokumentenarten = new Dokumentenarten(ecoDokumentenarten);

				return ecoDokumentenarten;
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}

			return new List<EcoDMSDokumentenartenCL>();
		}

		/// <summary>
		/// Reads the same endpoint as GetFoldersAsync, but logs failures and returns an empty list
		/// instead of throwing.
		/// </summary>
		public async Task<List<EcoDMSOrdnerCL>> GetOrdnerAsync()
		{
			try
			{
				using var responseStream = await Client.GetStreamAsync("folders").ConfigureAwait(false);
				var ecoOrdner = await JsonSerializer.DeserializeAsync<List<EcoDMSOrdnerCL>>(responseStream);

				if (ecoOrdner == null)
					throw new ArgumentNullException(nameof(ecoOrdner));

				return ecoOrdner;
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}

			return new List<EcoDMSOrdnerCL>();
		}

		/// <summary>
		/// Replaces the catalog that IsValid checks against; on any failure the previous
		/// ClassifyAttributes stays in place.
		/// </summary>
		public async Task LoadClassifyAttributesAsync()
		{
			try
			{
				var response = await Client.GetStringAsync("classifyAttributes").ConfigureAwait(false);
				var classifyAttributes = JsonSerializer.Deserialize<Dictionary<string, string>>(response);

				if (classifyAttributes == null)
					throw new ArgumentNullException(nameof(classifyAttributes));

				ClassifyAttributes = new Klassifizierungsattribute(classifyAttributes);
				Console.WriteLine(response);
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}
		}

		/// <summary>
		/// Writes the document into zielpfad and returns the full path. The 10 second token covers
		/// the body as well as the headers, because SendAsync buffers the content by default.
		/// </summary>
		public async Task<string> GetDokumentAsync(string zielpfad, int docId, int docVersion = 0)
		{
			using var cts = new CancellationTokenSource();
			cts.CancelAfter(10000);
			var token = cts.Token;

			var ruecktask = $"document/{docId}";
			// A docVersion of 0 or below uses the plain path; docId 42 with version 3 gives
			// document/42/version/3.
			if (docVersion > 0)
				ruecktask += "/version/" + docVersion.ToString();
			// The PDF type is added to the client's accepted types for this request alone, so the
			// shared headers neither grow nor change while other requests use them.
			using var request = new HttpRequestMessage(HttpMethod.Get, ruecktask);
			foreach (var typ in Client.DefaultRequestHeaders.Accept)
				request.Headers.Accept.Add(typ);
			request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/pdf"));
			var response = await Client.SendAsync(request, token).ConfigureAwait(false);

			// The file name comes from Content-Disposition, and GetValues throws
			// InvalidOperationException when that header is absent. The prefix and any directory
			// part are removed: "attachment; filename=sub/brief.pdf" gives brief.pdf.
			var dateiName = Path.GetFileName(response.Content.Headers.GetValues("Content-Disposition").ToArray()[0].Replace("attachment; filename=", ""));
			// Together with GetFileName, this keeps the file inside zielpfad; an empty name, "."
			// or ".." would point to the folder itself or to its parent.
			if (string.IsNullOrWhiteSpace(dateiName) || dateiName == "." || dateiName == "..")
				throw new InvalidDataException($"Ungültiger Dateiname für Dokument {docId}.");


			// An earlier download of the same document is replaced, not appended to.
			using (var fs = new FileStream(Path.Combine(zielpfad, dateiName), FileMode.Create))
			{
				await response.Content.CopyToAsync(fs).ConfigureAwait(false);
			}
			return Path.Combine(zielpfad, dateiName);
		}

		/// <summary>
		/// Posts the filters as JSON, with the query capping the result at 1000 hits. A non-success
		/// status, an exception or the 10 second cancellation all give an empty list; only
		/// exceptions are logged.
		/// </summary>
		public async Task<List<EcoDMSdocInfoCL>> EcoSucheDoksAsync(List<EcoSearchFilter> ecoSearchFilters)
		{
			var suchergebnisse = new List<EcoDMSdocInfoCL>();
            {
				using var cts = new CancellationTokenSource();
				cts.CancelAfter(10000);
				var token = cts.Token;

				try
				{
					var json = JsonSerializer.Serialize(ecoSearchFilters);
                    Logger.Information("SucheDoksAsync");
                    Logger.Information(json);
					var body = new StringContent(JsonSerializer.Serialize(ecoSearchFilters), Encoding.UTF8, "application/json");
					var response = await Client.PostAsync("searchDocumentsExt?maxDocumentCount=1000", body, token).ConfigureAwait(false);
					if (response.IsSuccessStatusCode)
					{
						var json2 = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

						// A JSON null body also becomes an empty list.
						suchergebnisse = JsonSerializer.Deserialize<List<EcoDMSdocInfoCL>>(json2) ?? new();
					}
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex.Message);
					Logger.Error(ex.Message);
				}

				return suchergebnisse;
			}
		}


		/// <summary>
		/// Uploads the file and fetches its documentInfo. It overwrites only the entries of
		/// klassifizierung whose keys that info already has, ignoring the rest, sets both role
		/// lists and classifies. Returns the classifyDocument id, or 0 when the info deserializes
		/// to null. Exceptions are logged and rethrown.
		/// </summary>
		public async Task<int> UploadFileAsync(string pdfDatei, Dictionary<string, string> klassifizierung, List<string> readRoles, List<string> editRoles, bool versionControlled = false)
		{
			var docId = 0;
			try
			{
				using (var httpContent = new MultipartFormDataContent())
				{
					// The whole file is read into memory and sent as the multipart field "file"
					// under its bare file name.
					var fileContent = new ByteArrayContent(File.ReadAllBytes(pdfDatei));
					httpContent.Add(fileContent, "file", new FileInfo(pdfDatei).Name);

					var response = await Client.PostAsync($" uploadFile/{versionControlled}", httpContent).ConfigureAwait(false);
					if (response.IsSuccessStatusCode)
					{
						var responseStream = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
						// The upload reply is a bare JSON number holding the new document id.
						var id = JsonSerializer.Deserialize<int>(responseStream);

						var response2 = await Client.GetAsync($"documentInfo/{id}").ConfigureAwait(false);
						responseStream = await response2.Content.ReadAsStringAsync().ConfigureAwait(false);
						var info = JsonSerializer.Deserialize<List<EcoDMSdocInfoCL>>(responseStream);
						if (info != null)
						{
							foreach (var item in klassifizierung)
							{
								if (info[0].ClassifyAttributes.ContainsKey(item.Key))
									info[0].ClassifyAttributes[item.Key] = item.Value;
							}

							info[0].EditRoles = editRoles;
							info[0].ReadRoles = readRoles;

							// ClassifyAsync throws EcoDmsInvalidObject for a key that
							// ClassifyAttributes does not know; the catch below logs the exception
							// and rethrows it.
							docId = await ClassifyAsync(info[0]).ConfigureAwait(false);
						}
					}
					else
					{
						throw new EcoDmsHttpException($"Fehler beim hochladen des Dokuments \"{pdfDatei}\" in ecoDMS.", response.StatusCode);
					}
				}

			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				Logger.Error(ex.Message);
				throw;
			}

			return docId;
		}

		/// <summary>
		/// Uploads without classifying and returns the new id; a non-success status throws
		/// EcoDmsHttpException.
		/// </summary>
		public async Task<int> UploadAsync(byte[] data, string filename, bool versionControlled = false)
		{
			try
			{
				using (var content = new MultipartFormDataContent())
				{
					var fileContent = new ByteArrayContent(data);
					content.Add(fileContent, "file", filename);

					// A bool formats as True or False, so the default path is uploadFile/False.
					var response = await Client.PostAsync($"uploadFile/{versionControlled}", content).ConfigureAwait(false);
					if (response.IsSuccessStatusCode)
					{
						var responseStream = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

						return JsonSerializer.Deserialize<int>(responseStream);
					}
					throw new EcoDmsHttpException($"Fehler beim hochladen der Datei", response.StatusCode);
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Returns the first entry of the documentInfo array, or null for a JSON null body or an
		/// empty array.
		/// </summary>
		public async Task<EcoDMSdocInfoCL> GetInfoAsync(int docid)
		{

			try
			{
				var response = await Client.GetAsync($"documentInfo/{docid}").ConfigureAwait(false);
				if (response.IsSuccessStatusCode)
				{
					var responseStream = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					var info = JsonSerializer.Deserialize<List<EcoDMSdocInfoCL>>(responseStream);
					if (info == null)
						return null;
					return info.Count > 0 ? info[0] : null;

				}
				throw new EcoDmsHttpException($"Fehler beim abfragen der Dokumenten Informationen", response.StatusCode);
			}
			catch (Exception)
			{

				throw;
			}
		}

		/// <summary>
		/// Passes only when every key of info.ClassifyAttributes exists in the loaded catalog; a
		/// single unknown key fails the check, and an empty set passes.
		/// </summary>
		private bool IsValid(EcoDMSdocInfoCL info)
		{
			foreach (var item in info.ClassifyAttributes)
			{
				if (!ClassifyAttributes.ContainsKey(item.Key))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Validation happens before any request is sent; the whole info object is then posted as
		/// JSON, and the number in the reply is returned.
		/// </summary>
		public async Task<int> ClassifyAsync(EcoDMSdocInfoCL info)
		{

			if (!IsValid(info))
				throw new EcoDmsInvalidObject("Die Klassifizierungsinformationen sind invalide");
			try
			{
				var body = new StringContent(JsonSerializer.Serialize(info), Encoding.UTF8, "application/json");

				var response = await Client.PostAsync("classifyDocument", body).ConfigureAwait(false);

				if (response.IsSuccessStatusCode)
				{
					var responseStream = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					var id = JsonSerializer.Deserialize<int>(responseStream);
					return id;
				}
				throw new EcoDmsHttpException($"Fehler beim klassifizieren des Dokument", response.StatusCode);

			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Because InitializeAsync uses this throwing variant, a folder failure stops creation.
		/// </summary>
		public async Task<List<EcoDMSOrdnerCL>> GetFoldersAsync()
		{
			try
			{
				var response = await Client.GetAsync("folders").ConfigureAwait(false);
				if (response.IsSuccessStatusCode)
				{
					var responseStream = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					var folder = JsonSerializer.Deserialize<List<EcoDMSOrdnerCL>>(responseStream);
					return folder ?? new();
				}
				throw new EcoDmsHttpException($"Fehler beim abfragen der Ordner", response.StatusCode);

			}
			catch (Exception)
			{

				throw;
			}
		}

		/// <summary>
		/// Returns a flat map from string to string; its keys are the ones IsValid accepts.
		/// </summary>
		public async Task<Dictionary<string, string>> GetClassifyAttributesAsync()
		{

			try
			{
				var response = await Client.GetAsync("classifyAttributes").ConfigureAwait(false);
				if (response.IsSuccessStatusCode)
				{
					var responseStream = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					var classify = JsonSerializer.Deserialize<Dictionary<string, string>>(responseStream);

					return classify ?? new Dictionary<string, string>();
				}
				throw new EcoDmsHttpException($"Fehler beim abfragen der Klassifizierungs Attribute", response.StatusCode);
			}
			catch (Exception)
			{

				throw;
			}
		}

		/// <summary>
		/// The reply is a JSON object whose values are attribute objects; only the values are kept.
		/// The converter accepts fieldType as a camel-case enum name or, since integer values are
		/// allowed, as a number.
		/// </summary>
		public async Task<List<ecoDMSDetailedClassifyAttribute>> GetClassifyAttributesDetailedAsync()
		{
			try
			{
				var response = await Client.GetAsync("classifyAttributes/detailInformation").ConfigureAwait(false);
				if (response.IsSuccessStatusCode)
				{
					var responseStream = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

					var options = new JsonSerializerOptions
					{
						Converters = { new JsonStringEnumConverter(JsonNamingPolicy.CamelCase, true) }
					};
					var classify = JsonSerializer.Deserialize<Dictionary<string, ecoDMSDetailedClassifyAttribute>>(responseStream, options);

					return classify?.Select(x => x.Value).ToList() ?? new List<ecoDMSDetailedClassifyAttribute>();
				}
				throw new EcoDmsHttpException($"Fehler beim abfragen der detaillierten Klassifizierungs Attribute", response.StatusCode);
			}
			catch (Exception)
			{

				throw;
			}
		}

		/// <summary>
		/// Unlike GetDokumentenArtenAsync, this does not touch Dokumentenarten; InitializeAsync
		/// builds that property itself.
		/// </summary>
		public async Task<List<EcoDMSDokumentenartenCL>> GetDocumentTypesAsync()
		{

			try
			{
				var response = await Client.GetAsync("types").ConfigureAwait(false);
				if (response.IsSuccessStatusCode)
				{
					var responseStream = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					var documentTypes = JsonSerializer.Deserialize<List<EcoDMSDokumentenartenCL>>(responseStream);
					return documentTypes ?? new List<EcoDMSDokumentenartenCL>();
				}
				throw new EcoDmsHttpException($"Fehler beim abfragen der Dokumententypen", response.StatusCode);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Reads user roles as plain strings, while GetRolesAsync(true) reads the same endpoint as
		/// objects.
		/// </summary>
		public async Task<List<string>> GetUserRolesAsync()
		{

			try
			{
				var response = await Client.GetAsync("userRoles").ConfigureAwait(false);
				if (response.IsSuccessStatusCode)
				{
					var responseStream = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					var userRoles = JsonSerializer.Deserialize<List<string>>(responseStream);
					return userRoles ?? new List<string>();
				}
				throw new EcoDmsHttpException($"Fehler beim abfragen der User Rollen", response.StatusCode);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Returns the raw thumbnail bytes of one page, scaled to height pixels.
		/// </summary>
		public async Task<byte[]> GetDokumentenVorschauAsync(int docId, int page, int height = 1080 /* Auflösung Full HD*/ )
		{

			try
			{
				var response = await Client.GetAsync($"thumbnail/{docId}/page/{page}/height/{height}").ConfigureAwait(false);
				if (response.IsSuccessStatusCode)
				{
					return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				}

				throw new EcoDmsHttpException($"Fehler beim abfragen der User Rollen", response.StatusCode);
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
