using System.Data.SqlClient;

namespace RechnungsChecker.Core.Jtl
{
	public class JtlServerSettings
	{
		public string Server { get; set; } = string.Empty;
		public string Database { get; set; } = string.Empty;
		public string Username { get; set; } = string.Empty;
		public string Password { get; set; } = string.Empty;

		public bool IsValidServer()
		{
			return !string.IsNullOrWhiteSpace(Server) && !string.IsNullOrWhiteSpace(Database) && !string.IsNullOrWhiteSpace(Username) && !string.IsNullOrWhiteSpace(Password);
		}
	}

	/// <summary>
	/// The period of a JTL check; Bearbeitete selects the documents edited in the period instead of
	/// those created in it.
	/// </summary>
	public class JtlFilter
	{
		public DateTime Von { get; set; }
		public DateTime Bis { get; set; }
		public bool Bearbeitete { get; set; }
	}

	public class JtlBeleg
	{
		public int Id { get; set; }
		public string Belegnummer { get; set; } = string.Empty;
		public int ParsedBelegnummer { get; set; }
		public DateTime Erstellt { get; set; }
	}

	/// <summary>
	/// Reads JTL-Wawi's SQL Server database: the print templates and the invoices and invoice corrections.
	/// </summary>
	public class JtlDatabase
	{
		private readonly JtlServerSettings _settings;

		public JtlDatabase(JtlServerSettings settings)
		{
			_settings = settings;
		}

		public string ConnectionString => new SqlConnectionStringBuilder
		{
			DataSource = _settings.Server,
			InitialCatalog = _settings.Database,
			UserID = _settings.Username,
			Password = _settings.Password,
			ConnectTimeout = 5,
			Encrypt = false,
			Pooling = false
		}.ConnectionString;

		private SqlConnection Verbinde()
		{
			var verbindung = new SqlConnection(ConnectionString);
			verbindung.Open();
			return verbindung;
		}

		public bool CanConnect()
		{
			try
			{
				using var verbindung = Verbinde();
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// The print templates, id to name.
		/// </summary>
		public Dictionary<int, string> GetVorlagen()
		{
			var vorlagen = new Dictionary<int, string>();
			using var verbindung = Verbinde();
			using var befehl = new SqlCommand("SELECT kVorlage, cName FROM dbo.tVorlage ORDER BY cName", verbindung);
			using var reader = befehl.ExecuteReader();
			while (reader.Read())
				vorlagen[reader.GetInt32(0)] = reader.GetString(1);
			return vorlagen;
		}

		/// <summary>
		/// The invoices (tRechnung) or invoice corrections (tgutschrift) of the period, both days included.
		/// </summary>
		public List<JtlBeleg> GetJtlBelege(ExportTyp typ, JtlFilter filter)
		{
			var (tabelle, id, nummer) = typ == ExportTyp.Rechnung ? ("dbo.tRechnung", "kRechnung", "cRechnungsNr") : ("dbo.tgutschrift", "kGutschrift", "cGutschriftNr");
			var datum = filter.Bearbeitete ? "dGeaendert" : "dErstellt";
			var sql = $"SELECT {id}, {nummer}, dErstellt FROM {tabelle} WHERE {datum} >= @von AND {datum} < @bis" + (filter.Bearbeitete ? " AND dGeaendert > dErstellt" : string.Empty) + $" ORDER BY {nummer}";

			var belege = new List<JtlBeleg>();
			using var verbindung = Verbinde();
			using var befehl = new SqlCommand(sql, verbindung);
			befehl.Parameters.AddWithValue("@von", filter.Von.Date);
			befehl.Parameters.AddWithValue("@bis", filter.Bis.Date.AddDays(1));
			using var reader = befehl.ExecuteReader();
			while (reader.Read())
			{
				var belegnummer = reader.GetString(1);
				belege.Add(new JtlBeleg { Id = reader.GetInt32(0), Belegnummer = belegnummer, ParsedBelegnummer = ParseBelegnummer(belegnummer), Erstellt = reader.GetDateTime(2) });
			}
			return belege;
		}

		/// <summary>
		/// The numeric part of a document number: its last run of digits, e.g. "RE2024-0815" gives 815.
		/// </summary>
		public static int ParseBelegnummer(string belegnummer)
		{
			var ziffern = System.Text.RegularExpressions.Regex.Match(belegnummer ?? string.Empty, @"\d+(?!.*\d)");
			return ziffern.Success && int.TryParse(ziffern.Value, out var nummer) ? nummer : 0;
		}
	}
}
