// Stand-in for JTL-Wawi's document output (a template renderer these machines lack): reads the
// document's number and date from the JTL database and writes it as a small one-page PDF.
using System.Data.SqlClient;
using System.Text;

namespace JtlWawi.Ausgabe
{
	public static class DokumentAusgabe
	{
		/// <summary>
		/// Writes the invoice ("Rechnung") or invoice correction ("Rechnungskorrektur") with the given key
		/// in the template's layout into the folder and returns the file's path, named after its number.
		/// </summary>
		public static string Speichern(string verbindung, string belegart, int key, int vorlage, string ordner)
		{
			var (tabelle, id, nummer) = belegart == "Rechnung" ? ("dbo.tRechnung", "kRechnung", "cRechnungsNr") : ("dbo.tgutschrift", "kGutschrift", "cGutschriftNr");
			string belegnummer, vorlagenName;
			DateTime erstellt;
			using (var db = new SqlConnection(verbindung))
			{
				db.Open();
				using var befehl = new SqlCommand($"SELECT b.{nummer}, b.dErstellt, v.cName FROM {tabelle} b, dbo.tVorlage v WHERE b.{id} = @key AND v.kVorlage = @vorlage", db);
				befehl.Parameters.AddWithValue("@key", key);
				befehl.Parameters.AddWithValue("@vorlage", vorlage);
				using var reader = befehl.ExecuteReader();
				if (!reader.Read())
					throw new ArgumentException($"{belegart} {key} oder Vorlage {vorlage} gibt es nicht.");
				(belegnummer, erstellt, vorlagenName) = (reader.GetString(0), reader.GetDateTime(1), reader.GetString(2));
			}
			var pfad = Path.Combine(Directory.CreateDirectory(ordner).FullName, belegnummer + ".pdf");
			File.WriteAllBytes(pfad, Pdf($"{belegart} {belegnummer} vom {erstellt:dd.MM.yyyy} ({vorlagenName})"));
			return pfad;
		}

		private static byte[] Pdf(string text)
		{
			var inhalt = $"BT /F1 14 Tf 72 770 Td ({text.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")}) Tj ET";
			var objekte = new[]
			{
				"<< /Type /Catalog /Pages 2 0 R >>",
				"<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
				"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
				$"<< /Length {Encoding.GetEncoding(1252).GetByteCount(inhalt)} >>\nstream\n{inhalt}\nendstream",
				"<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
			};
			var pdf = new StringBuilder("%PDF-1.4\n");
			var versatz = new List<int>();
			for (var i = 0; i < objekte.Length; i++)
			{
				versatz.Add(Encoding.GetEncoding(1252).GetByteCount(pdf.ToString()));
				pdf.Append($"{i + 1} 0 obj\n{objekte[i]}\nendobj\n");
			}
			var xref = Encoding.GetEncoding(1252).GetByteCount(pdf.ToString());
			pdf.Append($"xref\n0 {objekte.Length + 1}\n0000000000 65535 f \n");
			foreach (var v in versatz)
				pdf.Append($"{v:D10} 00000 n \n");
			pdf.Append($"trailer\n<< /Size {objekte.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
			return Encoding.GetEncoding(1252).GetBytes(pdf.ToString());
		}
	}
}
