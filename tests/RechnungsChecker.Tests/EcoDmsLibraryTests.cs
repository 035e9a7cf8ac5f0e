using System.Text.Json;
using ecoDMS.Library;
using ecoDMS.Library.Attributtypen;
using Xunit;

namespace RechnungsChecker.Tests
{
	public class EcoDmsLibraryTests
	{
		[Fact]
		public void Klassifizierungsattribute_and_Dokumentenarten_are_built_from_the_server_lists()
		{
			var attribute = new Klassifizierungsattribute(new Dictionary<string, string> { ["dyn_0_1"] = "Belegnummer", ["cdate"] = "Datum" });
			Assert.True(attribute.ContainsKey("dyn_0_1"));
			Assert.False(attribute.ContainsKey("dyn_9"));
			Assert.Equal("Belegnummer", attribute["dyn_0_1"]);
			Assert.Equal(new[] { "cdate", "dyn_0_1" }, attribute.Select(x => x.Key).OrderBy(x => x));

			var arten = new Dokumentenarten(new List<EcoDMSDokumentenartenCL> { new() { Id = 1, Name = "Rechnung" }, new() { Id = 2, Name = "Bericht" } });
			Assert.Equal(2, arten.Count);
			Assert.Equal("Bericht", arten.Single(x => x.Id == 2).Name);
		}

		[Fact]
		public void ApiStatistics_parses_the_counts_sent_as_strings_and_refuses_non_numbers()
		{
			var stats = JsonSerializer.Deserialize<EcoDMSApiStatistics>("{\"uploadCount\":\"55\",\"downloadCount\":\"40\",\"maxCount\":\"100\"}");
			Assert.Equal(55, stats.UploadCount);
			Assert.Equal(40, stats.DownloadCount);
			Assert.Equal(100, stats.MaxCount);
			Assert.ThrowsAny<Exception>(() => JsonSerializer.Deserialize<EcoDMSApiStatistics>("{\"uploadCount\":\"x\",\"downloadCount\":\"0\",\"maxCount\":\"1\"}"));
		}

		[Fact]
		public void SearchFilter_and_DocInfo_use_the_web_api_names()
		{
			var json = JsonSerializer.Serialize(new EcoSearchFilter { ClassifyAttribut = "cdate", SearchOperator = ">=", SearchValue = "2024-01-01" });
			Assert.Equal("{\"classifyAttribut\":\"cdate\",\"searchOperator\":\"\\u003E=\",\"searchValue\":\"2024-01-01\"}", json);
			var info = JsonSerializer.Deserialize<EcoDMSdocInfoCL>("{\"docId\":3,\"clDocId\":4,\"classifyAttributes\":{\"docart\":\"1\"},\"editRoles\":[\"a\"],\"readRoles\":[\"b\"]}");
			Assert.Equal(3, info.DocId);
			Assert.Equal(4, info.ClDocId);
			Assert.Equal("1", info.ClassifyAttributes["docart"]);
			Assert.Equal("a", info.EditRoles.Single());
			Assert.Equal("b", info.ReadRoles.Single());
		}

		[Fact]
		public void OrdnerCL_shows_its_display_name_before_its_folder_name()
		{
			var ordner = new EcoDMSOrdnerCL { Foldername = "Rechnungen" };
			Assert.Equal("Rechnungen", ordner.ToString());
			ordner.IxnotorDisplayName = "Buchhaltung/Rechnungen";
			Assert.Equal("Buchhaltung/Rechnungen", ordner.ToString());
		}
	}
}
