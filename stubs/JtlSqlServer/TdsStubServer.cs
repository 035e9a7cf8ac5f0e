// Stand-in for JTL-Wawi's SQL Server (a host these machines lack): speaks enough of SQL Server's wire
// protocol (TDS 7.4: pre-login without encryption, login, SQL batches and sp_executesql requests) for
// SqlConnection, and hands every statement on to SQLite, which holds the tables of jtl.sql.
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace JtlSqlServer
{
	/// <summary>
	/// Start accepts TCP clients in a background loop and runs a Sitzung for each one. A Sitzung
	/// reads one whole message at a time, joining packets until the end-of-message bit, answers it
	/// by packet type, and returns the reply token stream split into packets of at most 4096 bytes.
	/// One in-memory SQLite connection is filled from the schema script (jtl.sql by default) in the
	/// constructor. It is used under a single lock shared with Ausführen, so statements from all
	/// sessions run one after another. Column types in results come from SQLite's declared types
	/// or, failing that, from the first non-null value.
	/// </summary>
	public class TdsStubServer : IDisposable
	{
		private const byte Tabelle = 0x04, Int = 0x26, Bit = 0x68, Float = 0x6D, DatumZeit = 0x6F, DatumZeit2 = 0x2A, NVarChar = 0xE7;
		private static readonly byte[] Sortierung = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
		private static readonly DateTime Basis = new DateTime(1900, 1, 1);

		private readonly TcpListener _listener;
		private readonly SqliteConnection _datenbank;
		private readonly string _benutzer, _passwort;
		private readonly object _lock = new();

		public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

		public TdsStubServer(int port, string benutzer, string passwort, string schema = null)
		{
			_benutzer = benutzer;
			_passwort = passwort;
			_listener = new TcpListener(IPAddress.Loopback, port);
			_datenbank = new SqliteConnection("Data Source=:memory:");
			_datenbank.Open();
			using var befehl = _datenbank.CreateCommand();
			befehl.CommandText = File.ReadAllText(schema ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "jtl.sql"));
			befehl.ExecuteNonQuery();
		}

		public static void Main(string[] args)
		{
			if (args.Length < 3)
			{
				Console.Error.WriteLine("Aufruf: JtlSqlServer.exe PORT BENUTZER PASSWORT [schema.sql]");
				Environment.Exit(2);
			}
			using var server = new TdsStubServer(int.Parse(args[0]), args[1], args[2], args.Length > 3 ? args[3] : null);
			server.Start();
			Console.WriteLine($"JTL SQL Server Stand-in hört auf 127.0.0.1,{server.Port}");
			Thread.Sleep(Timeout.Infinite);
		}

		public void Start()
		{
			_listener.Start();
			Task.Run(async () =>
			{
				while (true)
				{
					TcpClient client;
					try { client = await _listener.AcceptTcpClientAsync(); }
					catch (Exception) { return; }
					_ = Task.Run(() => Sitzung(client));
				}
			});
		}

		public void Dispose()
		{
			_listener.Stop();
			_datenbank.Dispose();
		}

		/// <summary>
		/// Runs SQL directly on the stand-in's database, e.g. to add rows for a test.
		/// </summary>
		public void Ausführen(string sql)
		{
			lock (_lock)
			{
				using var befehl = _datenbank.CreateCommand();
				befehl.CommandText = sql;
				befehl.ExecuteNonQuery();
			}
		}

		private void Sitzung(TcpClient client)
		{
			using (client)
			using (var stream = client.GetStream())
			{
				try
				{
					while (true)
					{
						var (typ, daten) = LiesNachricht(stream);
						var antwort = new MemoryStream();
						switch (typ)
						{
							case 0x12: PreLogin(antwort); break;
							case 0x10:
								if (!Anmelden(daten, antwort))
								{
									Sende(stream, antwort.ToArray());
									return;
								}
								break;
							case 0x01: Stapel(daten, antwort); break;
							case 0x03: Rpc(daten, antwort); break;
							case 0x06: Fertig(antwort, 0xFD, 0x0020, 0); break;
							default: return;
						}
						Sende(stream, antwort.ToArray());
					}
				}
				catch (EndOfStreamException)
				{
				}
				catch (IOException)
				{
				}
			}
		}

		private static (byte, byte[]) LiesNachricht(Stream stream)
		{
			var nachricht = new MemoryStream();
			byte typ, status;
			do
			{
				var kopf = LiesGenau(stream, 8);
				typ = kopf[0];
				status = kopf[1];
				var laenge = (kopf[2] << 8) | kopf[3];
				nachricht.Write(LiesGenau(stream, laenge - 8), 0, laenge - 8);
			} while ((status & 0x01) == 0);
			return (typ, nachricht.ToArray());
		}

		private static byte[] LiesGenau(Stream stream, int anzahl)
		{
			var puffer = new byte[anzahl];
			for (var gelesen = 0; gelesen < anzahl;)
			{
				var n = stream.Read(puffer, gelesen, anzahl - gelesen);
				if (n <= 0)
					throw new EndOfStreamException();
				gelesen += n;
			}
			return puffer;
		}

		private static void Sende(Stream stream, byte[] daten)
		{
			const int Groesse = 4096 - 8;
			var teile = Math.Max(1, (daten.Length + Groesse - 1) / Groesse);
			for (var i = 0; i < teile; i++)
			{
				var laenge = Math.Min(Groesse, daten.Length - i * Groesse);
				var paket = new byte[laenge + 8];
				paket[0] = Tabelle;
				paket[1] = (byte)(i == teile - 1 ? 0x01 : 0x00);
				paket[2] = (byte)((laenge + 8) >> 8);
				paket[3] = (byte)(laenge + 8);
				paket[6] = (byte)(i + 1);
				Array.Copy(daten, i * Groesse, paket, 8, laenge);
				stream.Write(paket, 0, paket.Length);
			}
			stream.Flush();
		}

		private static void PreLogin(Stream antwort)
		{
			// Options: version, encryption (2 = not supported), instance, MARS; then the terminator.
			var optionen = new (byte Token, byte[] Wert)[] { (0, new byte[] { 15, 0, 7, 208, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (4, new byte[] { 0 }) };
			var versatz = optionen.Length * 5 + 1;
			foreach (var (token, wert) in optionen)
			{
				antwort.Write(new[] { token, (byte)(versatz >> 8), (byte)versatz, (byte)(wert.Length >> 8), (byte)wert.Length }, 0, 5);
				versatz += wert.Length;
			}
			antwort.WriteByte(0xFF);
			foreach (var (_, wert) in optionen)
				antwort.Write(wert, 0, wert.Length);
		}

		private bool Anmelden(byte[] login, Stream antwort)
		{
			string Feld(int stelle, bool passwort = false)
			{
				var versatz = BitConverter.ToUInt16(login, stelle);
				var laenge = BitConverter.ToUInt16(login, stelle + 2) * 2;
				var bytes = new byte[laenge];
				Array.Copy(login, versatz, bytes, 0, laenge);
				if (passwort)
					for (var i = 0; i < bytes.Length; i++)
					{
						var b = bytes[i] ^ 0xA5;
						bytes[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
					}
				return Encoding.Unicode.GetString(bytes);
			}

			if (Feld(40) != _benutzer || Feld(44, true) != _passwort)
			{
				Fehler(antwort, 18456, $"Fehler bei der Anmeldung für den Benutzer \"{Feld(40)}\".");
				Fertig(antwort, 0xFD, 0x0002, 0);
				return false;
			}
			var datenbank = Feld(68);
			Umgebung(antwort, 1, Utf16(datenbank), Utf16("master"));
			Umgebung(antwort, 7, Sortierung, new byte[0]);
			Umgebung(antwort, 4, Utf16("4096"), Utf16("4096"));
			var name = Utf16("Microsoft SQL Server");
			var ack = new MemoryStream();
			ack.WriteByte(1);
			ack.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }, 0, 4);
			ack.WriteByte((byte)(name.Length / 2));
			ack.Write(name, 0, name.Length);
			ack.Write(new byte[] { 15, 0, 7, 208 }, 0, 4);
			Token(antwort, 0xAD, ack.ToArray());
			Fertig(antwort, 0xFD, 0, 0);
			return true;
		}

		private static byte[] Utf16(string text) => Encoding.Unicode.GetBytes(text);

		private static void Umgebung(Stream antwort, byte typ, byte[] neu, byte[] alt)
		{
			var daten = new MemoryStream();
			daten.WriteByte(typ);
			daten.WriteByte((byte)(typ == 7 ? neu.Length : neu.Length / 2));
			daten.Write(neu, 0, neu.Length);
			daten.WriteByte((byte)(typ == 7 ? alt.Length : alt.Length / 2));
			daten.Write(alt, 0, alt.Length);
			Token(antwort, 0xE3, daten.ToArray());
		}

		private static void Token(Stream antwort, byte token, byte[] daten)
		{
			antwort.WriteByte(token);
			antwort.Write(BitConverter.GetBytes((ushort)daten.Length), 0, 2);
			antwort.Write(daten, 0, daten.Length);
		}

		private static void Fertig(Stream antwort, byte token, ushort status, long zeilen)
		{
			antwort.WriteByte(token);
			antwort.Write(BitConverter.GetBytes(status), 0, 2);
			antwort.Write(new byte[2], 0, 2);
			antwort.Write(BitConverter.GetBytes(zeilen), 0, 8);
		}

		private static void Fehler(Stream antwort, int nummer, string text)
		{
			var daten = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
			daten.Write(nummer);
			daten.Write((byte)1);
			daten.Write((byte)16);
			daten.Write((ushort)text.Length);
			daten.Write(Utf16(text));
			daten.Write((byte)0);
			daten.Write((byte)0);
			daten.Write(0);
			Token(antwort, 0xAA, ((MemoryStream)daten.BaseStream).ToArray());
		}

		private void Stapel(byte[] daten, Stream antwort)
		{
			var kopf = BitConverter.ToInt32(daten, 0);
			// The batch text goes to SQLite unchanged, so T-SQL that SQLite lacks, such as SELECT
			// TOP, fails here although SQL Server would run it.
			Ausfuehren(Encoding.Unicode.GetString(daten, kopf, daten.Length - kopf), new Dictionary<string, object>(), antwort, false);
		}

		private void Rpc(byte[] daten, Stream antwort)
		{
			var leser = new BinaryReader(new MemoryStream(daten), Encoding.Unicode);
			leser.BaseStream.Position = leser.ReadInt32();
			var nameLaenge = leser.ReadUInt16();
			var prozedur = nameLaenge == 0xFFFF ? (leser.ReadUInt16() == 10 ? "sp_executesql" : "?") : Encoding.Unicode.GetString(leser.ReadBytes(nameLaenge * 2));
			leser.ReadUInt16();
			var werte = new List<(string Name, object Wert)>();
			while (leser.BaseStream.Position < leser.BaseStream.Length)
			{
				var name = Encoding.Unicode.GetString(leser.ReadBytes(leser.ReadByte() * 2));
				leser.ReadByte();
				werte.Add((name, LiesWert(leser)));
			}
			// Only sp_executesql is run; any other procedure gets error 2812, unlike SQL Server,
			// which runs the system and stored procedures it has.
			if (!prozedur.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || werte.Count == 0)
			{
				Fehler(antwort, 2812, $"Die gespeicherte Prozedur \"{prozedur}\" wurde nicht gefunden.");
				Fertig(antwort, 0xFE, 0x0002, 0);
				return;
			}
			Ausfuehren((string)werte[0].Wert, werte.Skip(2).ToDictionary(x => x.Name, x => x.Wert), antwort, true);
		}

		private static object LiesWert(BinaryReader leser)
		{
			var typ = leser.ReadByte();
			switch (typ)
			{
				case Int:
				case Bit:
				case Float:
				case DatumZeit:
				{
					leser.ReadByte();
					var laenge = leser.ReadByte();
					if (laenge == 0)
						return null;
					var b = leser.ReadBytes(laenge);
					if (typ == Float)
						return laenge == 8 ? BitConverter.ToDouble(b, 0) : BitConverter.ToSingle(b, 0);
					if (typ == DatumZeit)
						return Basis.AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(BitConverter.ToUInt32(b, 4) * 10 / 3.0);
					return laenge == 1 ? b[0] : laenge == 2 ? BitConverter.ToInt16(b, 0) : laenge == 4 ? BitConverter.ToInt32(b, 0) : BitConverter.ToInt64(b, 0);
				}
				case DatumZeit2:
				{
					var skala = leser.ReadByte();
					var laenge = leser.ReadByte();
					if (laenge == 0)
						return null;
					var b = leser.ReadBytes(laenge);
					long zeit = 0;
					for (var i = laenge - 4; i >= 0; i--)
						zeit = (zeit << 8) | b[i];
					var tage = b[laenge - 3] | (b[laenge - 2] << 8) | (b[laenge - 1] << 16);
					return new DateTime(1, 1, 1).AddDays(tage).AddTicks(zeit * (long)Math.Pow(10, 7 - skala));
				}
				case NVarChar:
				case 0xEF:
				case 0xA7:
				case 0xAF:
				{
					var unicode = typ == NVarChar || typ == 0xEF;
					var maximal = leser.ReadUInt16();
					leser.ReadBytes(5);
					byte[] bytes;
					if (maximal == 0xFFFF)
					{
						if (leser.ReadUInt64() == ulong.MaxValue)
							return null;
						var teile = new MemoryStream();
						for (var teil = leser.ReadUInt32(); teil > 0; teil = leser.ReadUInt32())
							teile.Write(leser.ReadBytes((int)teil), 0, (int)teil);
						bytes = teile.ToArray();
					}
					else
					{
						var laenge = leser.ReadUInt16();
						if (laenge == 0xFFFF)
							return null;
						bytes = leser.ReadBytes(laenge);
					}
					return unicode ? Encoding.Unicode.GetString(bytes) : Encoding.GetEncoding(1252).GetString(bytes);
				}
				default:
					// Parameters of other types, such as decimal, money, uniqueidentifier or
					// varbinary, end the session through this exception, while SQL Server accepts
					// them.
					throw new NotSupportedException($"Der Parametertyp 0x{typ:X2} wird nicht unterstützt.");
			}
		}

		private void Ausfuehren(string sql, Dictionary<string, object> parameter, Stream antwort, bool prozedur)
		{
			var ergebnisse = new List<(string[] Namen, string[] Typen, List<object[]> Zeilen)>();
			int geaendert;
			try
			{
				lock (_lock)
				{
					using var befehl = _datenbank.CreateCommand();
					befehl.CommandText = sql;
					foreach (var p in parameter)
						befehl.Parameters.AddWithValue(p.Key, p.Value is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : p.Value ?? DBNull.Value);
					using var reader = befehl.ExecuteReader();
					do
					{
						if (reader.FieldCount == 0)
							continue;
						var namen = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray();
						var typen = new string[reader.FieldCount];
						var zeilen = new List<object[]>();
						while (reader.Read())
						{
							var zeile = new object[reader.FieldCount];
							reader.GetValues(zeile);
							zeilen.Add(zeile);
							for (var i = 0; i < typen.Length; i++)
								typen[i] ??= reader.GetDataTypeName(i);
						}
						ergebnisse.Add((namen, typen, zeilen));
					} while (reader.NextResult());
					geaendert = reader.RecordsAffected;
				}
			}
			catch (SqliteException ex)
			{
				// Every SQLite error is reported as number 50000 with SQLite's message, not with
				// the number SQL Server would give, such as 208 for an unknown table.
				Fehler(antwort, 50000, ex.Message);
				Fertig(antwort, (byte)(prozedur ? 0xFE : 0xFD), 0x0002, 0);
				return;
			}
			foreach (var (namen, typen, zeilen) in ergebnisse)
			{
				Ergebnis(antwort, namen, typen, zeilen);
				Fertig(antwort, (byte)(prozedur ? 0xFF : 0xFD), 0x0011, zeilen.Count);
			}
			Fertig(antwort, (byte)(prozedur ? 0xFE : 0xFD), (ushort)(ergebnisse.Count == 0 && geaendert >= 0 ? 0x0010 : 0), Math.Max(geaendert, 0));
		}

		private static byte Spaltentyp(string deklariert, IEnumerable<object> werte)
		{
			var typ = (deklariert ?? string.Empty).ToUpperInvariant();
			if (typ.Contains("DATE") || typ.Contains("TIME"))
				return DatumZeit;
			if (typ.Contains("CHAR") || typ.Contains("TEXT") || typ.Contains("CLOB"))
				return NVarChar;
			// Decimal and numeric columns are sent as float, unlike SQL Server, which returns them
			// as decimal with their precision and scale.
			if (typ.Contains("REAL") || typ.Contains("FLOA") || typ.Contains("DOUB") || typ.Contains("DEC") || typ.Contains("NUM"))
				return Float;
			if (typ.Contains("INT"))
				return Int;
			var wert = werte.FirstOrDefault(x => x != null && !(x is DBNull));
			return wert is long ? Int : wert is double ? Float : NVarChar;
		}

		private static void Ergebnis(Stream antwort, string[] namen, string[] deklariert, List<object[]> zeilen)
		{
			var schreiber = new BinaryWriter(antwort, Encoding.Unicode, true);
			var typen = new byte[namen.Length];
			var breiten = new byte[namen.Length];
			schreiber.Write((byte)0x81);
			schreiber.Write((ushort)namen.Length);
			for (var i = 0; i < namen.Length; i++)
			{
				typen[i] = Spaltentyp(deklariert[i], zeilen.Select(z => z[i]));
				breiten[i] = (byte)(typen[i] == Int && zeilen.Any(z => z[i] is long l && (l > int.MaxValue || l < int.MinValue)) || (deklariert[i] ?? "").ToUpperInvariant().Contains("BIGINT") ? 8 : typen[i] == Int ? 4 : 8);
				schreiber.Write(0);
				schreiber.Write((ushort)0x0001);
				schreiber.Write(typen[i]);
				if (typen[i] == NVarChar)
				{
					schreiber.Write((ushort)8000);
					schreiber.Write(Sortierung);
				}
				else
					schreiber.Write(breiten[i]);
				schreiber.Write((byte)namen[i].Length);
				schreiber.Write(Utf16(namen[i]));
			}
			foreach (var zeile in zeilen)
			{
				schreiber.Write((byte)0xD1);
				for (var i = 0; i < namen.Length; i++)
				{
					var wert = zeile[i] is DBNull ? null : zeile[i];
					if (typen[i] == NVarChar)
					{
						if (wert == null)
							schreiber.Write((ushort)0xFFFF);
						else
						{
							var text = Convert.ToString(wert, CultureInfo.InvariantCulture);
							// Text over 4000 characters is cut off, unlike SQL Server, which
							// returns long nvarchar(max) values in full.
							var bytes = Utf16(text.Length > 4000 ? text.Substring(0, 4000) : text);
							schreiber.Write((ushort)bytes.Length);
							schreiber.Write(bytes);
						}
					}
					else if (wert == null)
						schreiber.Write((byte)0);
					else if (typen[i] == DatumZeit)
					{
						var datum = wert is DateTime d ? d : DateTime.Parse(Convert.ToString(wert, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
						schreiber.Write((byte)8);
						schreiber.Write((int)(datum.Date - Basis).TotalDays);
						schreiber.Write((uint)Math.Round(datum.TimeOfDay.TotalMilliseconds * 0.3));
					}
					else if (typen[i] == Float)
					{
						schreiber.Write((byte)8);
						schreiber.Write(Convert.ToDouble(wert, CultureInfo.InvariantCulture));
					}
					else
					{
						schreiber.Write(breiten[i]);
						if (breiten[i] == 4)
							schreiber.Write(Convert.ToInt32(wert, CultureInfo.InvariantCulture));
						else
							schreiber.Write(Convert.ToInt64(wert, CultureInfo.InvariantCulture));
					}
				}
			}
		}
	}
}
