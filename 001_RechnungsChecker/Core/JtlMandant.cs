using System.Globalization;
using System.Text.RegularExpressions;
using RechnungsChecker.Core.Jtl;

namespace RechnungsChecker.Core
{
	public enum ExportTyp
	{
		Rechnung,
		Rechnungskorrektur
	}

	/// <summary>
	/// A JTL-Wawi Mandant: its database, the ecoDMS server (index into the configured list) and its two documents.
	/// </summary>
	public class JtlMandant
	{
		public string Name { get; set; } = string.Empty;
		public int EcoServer { get; set; } = -1;
		public JtlServerSettings JtlVerbindungseinstellungen { get; set; }
		public List<JtlDokument> Dokumente { get; set; } = new List<JtlDokument>();

		public JtlDokument GetDokument(ExportTyp typ)
		{
			return Dokumente?.FirstOrDefault(x => x.Typ == typ);
		}

		public override string ToString()
		{
			return Name;
		}
	}

	public class StaticEcoDMSAttribut
	{
		public string Key { get; set; } = string.Empty;
		public string Value { get; set; } = string.Empty;
	}

	/// <summary>
	/// How one kind of JTL document is written and archived in ecoDMS. -1 or an empty folder means unset.
	/// </summary>
	public class JtlDokument
	{
		private static readonly Regex _datumsPlatzhalter = new Regex(@"\{(y+|M+|d+)\}");

		public ExportTyp Typ { get; set; }
		public bool Archivieren { get; set; }
		public bool BearbeiteteArchivieren { get; set; }
		public int Dokumentenart { get; set; } = -1;
		public string ExportPfad { get; set; } = string.Empty;
		public int ExportVorlage { get; set; } = -1;
		public int Status { get; set; } = -1;
		public string OrdnerOid { get; set; } = string.Empty;
		public bool SichtbarFürAlle { get; set; }
		public bool KlassifizierbarFürAlle { get; set; }
		public List<StaticEcoDMSAttribut> StaticEcoDMSAttributes { get; set; } = new List<StaticEcoDMSAttribut>();

		public bool IsValid()
		{
			return !string.IsNullOrWhiteSpace(ExportPfad) && ExportVorlage != -1 && Dokumentenart != -1 && Status != -1 && !string.IsNullOrWhiteSpace(OrdnerOid);
		}

		/// <summary>
		/// Fills the date placeholders {yyyy}, {yy}, {MM}, {dd} (any run of y, M or d) with today's values,
		/// e.g. "RE{yyyy}-" becomes "RE2024-"; all other text stays as it is.
		/// </summary>
		public static string ApplyTemplate(string text)
		{
			if (string.IsNullOrEmpty(text))
				return text;
			var heute = DateTime.Now;
			return _datumsPlatzhalter.Replace(text, m => heute.ToString(m.Groups[1].Value.Length == 1 ? "%" + m.Groups[1].Value : m.Groups[1].Value, CultureInfo.InvariantCulture));
		}
	}
}
