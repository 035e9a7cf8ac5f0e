using ecoDMS.Library;
using Xunit;

namespace RechnungsChecker.Tests
{
	public class EcoDmsControllerTests : IClassFixture<EcoDmsStandIn>, IDisposable
	{
		private readonly EcoDmsStandIn _eco;
		private readonly string _ordner = Path.Combine(Path.GetTempPath(), "ecotest-" + Guid.NewGuid().ToString("N"));

		public EcoDmsControllerTests(EcoDmsStandIn eco)
		{
			_eco = eco;
			Directory.CreateDirectory(_ordner);
		}

		/// <summary>
		/// Deletes recursively, so files downloaded into subfolders go too.
		/// </summary>
		public void Dispose() => Directory.Delete(_ordner, true);

		private string Datei(string name, string inhalt)
		{
			var pfad = Path.Combine(_ordner, name);
			File.WriteAllText(pfad, inhalt);
			return pfad;
		}

		[Fact]
		public async Task CreateAsync_loads_the_lookup_lists_and_signs_in_and_out()
		{
			using var c = await _eco.Controller();
			// These lists are there right after creation, with no further calls.
			Assert.Contains(c.Dokumentenarten, x => x.Name == "Rechnung");
			Assert.Equal("Belegnummer", c.ClassifyAttributes["dyn_0_1"]);
			Assert.Contains(c.EcoDmsOrdnerListe, x => x.OId == "1.1");
			Assert.Contains(c.EcoDmsStatusListe, x => x.Name == "Erledigt");
			Assert.Equal(ecoDMSClassifyAttributeTypes.type_listing, c.DetailedClassifyAttributes.Single(x => x.Id == "dyn_0_3").Type);
			// dyn_0_3 is a listing attribute, and its allowed values keep the order the server
			// gives them.
			Assert.Equal(new[] { "JTL", "Scan", "Email" }, c.DetailedClassifyAttributes.Single(x => x.Id == "dyn_0_3").ClassificationContent);
			Assert.Equal(3, (await c.GetDokumentenArtenAsync()).Count);
			Assert.Equal(4, (await c.GetOrdnerAsync()).Count);
			// Reloading replaces the dictionary with a new instance instead of refilling the old
			// one.
			var geladen = c.ClassifyAttributes;
			await c.LoadClassifyAttributesAsync();
			Assert.NotSame(geladen, c.ClassifyAttributes);
			Assert.True(await c.AnmeldenAsync());
			Assert.True(await c.AbmeldenAsync());
		}

		[Fact]
		public async Task A_wrong_password_gets_no_controller()
		{
			// A rejected sign-in comes out as an HTTP exception carrying 401, not as a controller.
			var ex = await Assert.ThrowsAsync<EcoDmsHttpException>(() => _eco.Controller("falsch"));
			Assert.Equal(System.Net.HttpStatusCode.Unauthorized, ex.StatusCode);
		}

		[Fact]
		public async Task The_quota_counts_uploads_and_downloads_against_the_maximum()
		{
			using var c = await _eco.Controller();
			var vorher = await c.VerbleibendeAPIConnects();
			var id = await c.UploadAsync(new byte[] { 1, 2, 3 }, "quota.pdf");
			await c.GetDokumentAsync(_ordner, id);
			// One upload and one download cost one connect each, so the remaining count falls by
			// 2.
			Assert.Equal(vorher - 2, await c.VerbleibendeAPIConnects());
			Assert.True(await c.APIConnectsVerfügbar());
		}

		[Fact]
		public async Task Upload_with_classification_and_roles_is_found_by_search_and_downloaded()
		{
			using var c = await _eco.Controller();
			// "unbekannt" is not a known attribute, and the test expects it to be dropped from the
			// stored classification.
			var klassifizierung = new Dictionary<string, string> { ["docart"] = "1", ["folder"] = "1.1", ["dyn_0_1"] = "RE-4711", ["unbekannt"] = "x" };
			// Gives read role Buchhaltung and edit role ecoSIMSADMON.
			var clId = await c.UploadFileAsync(Datei("RE-4711.pdf", "%PDF-4711"), klassifizierung, new List<string> { "Buchhaltung" }, new List<string> { "ecoSIMSADMON" });
			Assert.True(clId > 0);

			// cdate filters take yyyy-MM-dd dates, and >= and <= today together limit the search
			// to documents dated today.
			var heute = DateTime.Today.ToString("yyyy-MM-dd");
			// All four filters apply together, and like with % matches any number that starts with
			// RE-47.
			var treffer = await c.EcoSucheDoksAsync(new List<EcoSearchFilter>
			{
				new() { ClassifyAttribut = "dyn_0_1", SearchOperator = "like", SearchValue = "RE-47%" },
				new() { ClassifyAttribut = "folder", SearchOperator = "=", SearchValue = "1.1" },
				new() { ClassifyAttribut = "cdate", SearchOperator = ">=", SearchValue = heute },
				new() { ClassifyAttribut = "cdate", SearchOperator = "<=", SearchValue = heute },
			});
			// Single relies on no other test in this class storing a dyn_0_1 that begins with
			// RE-47.
			var dok = Assert.Single(treffer);
			Assert.Equal("1", dok.ClassifyAttributes["docart"]);
			Assert.False(dok.ClassifyAttributes.ContainsKey("unbekannt"));
			Assert.Equal("Buchhaltung", dok.ReadRoles.Single());
			Assert.Equal("ecoSIMSADMON", (await c.GetInfoAsync(dok.DocId)).EditRoles.Single());

			// A cdate before today excludes the document uploaded just now, so the search is
			// empty.
			Assert.Empty(await c.EcoSucheDoksAsync(new List<EcoSearchFilter> { new() { ClassifyAttribut = "dyn_0_1", SearchOperator = "=", SearchValue = "RE-4711" }, new() { ClassifyAttribut = "cdate", SearchOperator = "<", SearchValue = heute } }));

			var pfad = await c.GetDokumentAsync(Directory.CreateDirectory(Path.Combine(_ordner, "dl")).FullName, dok.DocId, 1);
			// A second download into the same folder replaces the file and leaves the shared headers as they were.
			Assert.Equal(pfad, await c.GetDokumentAsync(Path.Combine(_ordner, "dl"), dok.DocId, 1));
			Assert.Equal("%PDF-4711", File.ReadAllText(pfad));
			Assert.Equal("application/json", c.Client.DefaultRequestHeaders.Accept.Single().MediaType);
			// The downloaded file keeps the name it was uploaded with.
			Assert.Equal("RE-4711.pdf", Path.GetFileName(pfad));
			// An unknown document id makes the preview throw, while GetInfoAsync further down
			// gives null for one.
			await Assert.ThrowsAsync<EcoDmsHttpException>(() => c.GetDokumentenVorschauAsync(99999, 1));
		}

		[Fact]
		public async Task Classify_changes_the_date_and_refuses_unknown_keys()
		{
			using var c = await _eco.Controller();
			var id = await c.UploadAsync(new byte[] { 9 }, "klass.pdf");
			var info = await c.GetInfoAsync(id);
			// cdate is moved to an earlier date and bemerkung is set; the server accepts both and
			// returns a positive result.
			info.ClassifyAttributes["cdate"] = "2020-05-01";
			info.ClassifyAttributes["bemerkung"] = "umdatiert";
			Assert.True(await c.ClassifyAsync(info) > 0);
			Assert.Equal("2020-05-01", (await c.GetInfoAsync(id)).ClassifyAttributes["cdate"]);

			// The same info plus an unknown key is refused as a whole with EcoDmsInvalidObject.
			info.ClassifyAttributes["gibtsnicht"] = "1";
			await Assert.ThrowsAsync<EcoDmsInvalidObject>(() => c.ClassifyAsync(info));
			Assert.Null(await c.GetInfoAsync(99999));
		}
	}
}
