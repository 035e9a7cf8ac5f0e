using System.Text.RegularExpressions;
using ecoDMS.Library;

namespace RechnungsChecker.Core
{
	/// <summary>
	/// What to look for in ecoDMS. Dokumentenart -1 means any type, OrdnerOid "-1" or empty any folder,
	/// Von/Bis unset any date.
	/// </summary>
	public class ecoDMSFilter
	{
		public DateTime? Von { get; set; }
		public DateTime? Bis { get; set; }
		public int Dokumentenart { get; set; } = -1;
		public string OrdnerOid { get; set; } = string.Empty;
		public string Belegnummernfeld { get; set; } = string.Empty;
		public List<string> BelegnummernSuchen { get; set; } = new List<string>();
	}

	public class ecoDMSConnector
	{
		public const string AlleOrdnerOid = "-1";

		private readonly EcoDmsController _controller;

		public ecoDMSConnector(EcoDmsController controller)
		{
			_controller = controller;
		}

		/// <summary>
		/// The documents that meet every part of the filter. A search term matches where the number field
		/// contains it without cutting a number apart, so "RE-100" does not match "RE-1001".
		/// </summary>
		public async Task<List<EcoDMSdocInfoCL>> GetBelege(ecoDMSFilter filter)
		{
			var suche = new List<EcoSearchFilter>();
			if (filter.Von.HasValue)
				suche.Add(new EcoSearchFilter { ClassifyAttribut = "cdate", SearchOperator = ">=", SearchValue = filter.Von.Value.ToString("yyyy-MM-dd") });
			if (filter.Bis.HasValue)
				suche.Add(new EcoSearchFilter { ClassifyAttribut = "cdate", SearchOperator = "<=", SearchValue = filter.Bis.Value.ToString("yyyy-MM-dd") });
			if (filter.Dokumentenart != -1)
				suche.Add(new EcoSearchFilter { ClassifyAttribut = "docart", SearchOperator = "=", SearchValue = filter.Dokumentenart.ToString() });
			if (!string.IsNullOrWhiteSpace(filter.OrdnerOid) && filter.OrdnerOid != AlleOrdnerOid)
				suche.Add(new EcoSearchFilter { ClassifyAttribut = "folder", SearchOperator = "=", SearchValue = filter.OrdnerOid });
			foreach (var begriff in filter.BelegnummernSuchen.Where(x => !string.IsNullOrWhiteSpace(x)))
				suche.Add(new EcoSearchFilter { ClassifyAttribut = filter.Belegnummernfeld, SearchOperator = "ilike", SearchValue = $"%{begriff}%" });

			var dokumente = await _controller.EcoSucheDoksAsync(suche).ConfigureAwait(false);
			return dokumente.Where(d => filter.BelegnummernSuchen.All(b => string.IsNullOrWhiteSpace(b) || (d.ClassifyAttributes.TryGetValue(filter.Belegnummernfeld, out var wert) && Regex.IsMatch(wert ?? string.Empty, Ganz(b), RegexOptions.IgnoreCase)))).ToList();
		}

		private static string Ganz(string begriff)
		{
			return (char.IsDigit(begriff[0]) ? @"(?<!\d)" : string.Empty) + Regex.Escape(begriff) + (char.IsDigit(begriff[begriff.Length - 1]) ? @"(?!\d)" : string.Empty);
		}

		/// <summary>
		/// Reads the number between prefix and suffix (date placeholders filled in) from each document's
		/// number field and returns the numbers missing between the lowest and the highest found.
		/// </summary>
		public List<int> ParseBelege(List<EcoDMSdocInfoCL> dokumente, string prefix, string suffix, string belegnummernfeld)
		{
			prefix = JtlDokument.ApplyTemplate(prefix) ?? string.Empty;
			suffix = JtlDokument.ApplyTemplate(suffix) ?? string.Empty;
			var gefunden = new HashSet<int>();
			foreach (var dokument in dokumente)
			{
				if (!dokument.ClassifyAttributes.TryGetValue(belegnummernfeld, out var wert) || wert == null)
					continue;
				wert = wert.Trim();
				if (!wert.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) || !wert.EndsWith(suffix, StringComparison.OrdinalIgnoreCase) || wert.Length < prefix.Length + suffix.Length)
					continue;
				if (int.TryParse(wert.Substring(prefix.Length, wert.Length - prefix.Length - suffix.Length).Trim(), out var nummer))
					gefunden.Add(nummer);
			}
			if (gefunden.Count == 0)
				return new List<int>();
			return Enumerable.Range(gefunden.Min(), gefunden.Max() - gefunden.Min() + 1).Where(x => !gefunden.Contains(x)).ToList();
		}
	}

	public class MissingBeleg
	{
		public int Id { get; set; }
		public string Belegnummer { get; set; } = string.Empty;
	}

	/// <summary>
	/// One line of a check's result; Description may hold {missing.count}, {total} and {percentage}.
	/// </summary>
	public class ExportResult
	{
		public List<MissingBeleg> Missing { get; set; } = new List<MissingBeleg>();
		public int Total { get; set; }
		public string Description { get; set; } = string.Empty;

		public override string ToString()
		{
			var anteil = Total > 0 ? (double)Missing.Count / Total : 0;
			return (Description ?? string.Empty)
				.Replace("{missing.count}", Missing.Count.ToString())
				.Replace("{total}", Total.ToString())
				.Replace("{percentage}", anteil.ToString("P1"));
		}
	}

	public static class EcoDmsPathNameGenerator
	{
		/// <summary>
		/// The folder's path from its parents' names, e.g. "1.2" under "1" gives "Buchhaltung/Rechnungen".
		/// A folder not in the list gives its oId.
		/// </summary>
		public static string GetEcoDmsFolderPath(string oid, List<EcoDMSOrdnerCL> folders)
		{
			var ordner = folders.FirstOrDefault(x => x.OId == oid);
			if (ordner == null)
				return oid;
			var trenner = oid.LastIndexOf('.');
			return trenner > 0 ? GetEcoDmsFolderPath(oid.Substring(0, trenner), folders) + "/" + ordner.Foldername : ordner.Foldername;
		}
	}
}
