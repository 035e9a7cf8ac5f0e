/*
 * Data types that System.Text.Json fills from the server's JSON and writes back to it, with each
 * property bound to a JSON field through JsonPropertyName. The controller reads statuses, roles,
 * document types with their year/month/day periods, folders, API statistics and detailed classify
 * attributes into them.
 */
using System;
using System.Text.Json.Serialization;

namespace ecoDMS.Library
{
	public class EcoDMSStatiCL
	{
		[JsonPropertyName("id")]
		public int Id { get; set; }

		[JsonPropertyName("name")]
		public string Name { get; set; } = String.Empty;
	}

	public class EcoDMSRollenCL
	{
		[JsonPropertyName("name")]
		public string Name { get; set; } = String.Empty;
	}

	public class EcoDMSDokumentenartenCL
	{
		[JsonPropertyName("id")]
		public int Id { get; set; }
		[JsonPropertyName("name")]
		public string Name { get; set; }

		/// <summary>
		/// The "frist" field is a nested object with year, month and day counts.
		/// </summary>
		[JsonPropertyName("frist")]
		public EcoDMSFristenCL Fristen { get; set; }

	}

	public class EcoDMSFristenCL
	{
		[JsonPropertyName("jahre")]
		public int Jahre { get; set; }
		[JsonPropertyName("monate")]
		public int Monate { get; set; }
		[JsonPropertyName("tage")]
		public int Tage { get; set; }
	}

	public class EcoDMSOrdnerCL
	{
		[JsonPropertyName("oId")]
		public string OId { get; set; } = String.Empty;

		[JsonPropertyName("foldername")]
		public string Foldername { get; set; } = String.Empty;

		[JsonPropertyName("mainFolder")]
		public bool MainFolder { get; set; }

		[JsonPropertyName("active")]
		public bool Active { get; set; }

		[JsonPropertyName("externalKey")]
		public string ExternalKey { get; set; } = String.Empty;

		[JsonPropertyName("buzzwords")]
		public string Buzzwords { get; set; } = String.Empty;

		[JsonPropertyName("dataString")]
		public string DataString { get; set; } = String.Empty;

		/// <summary>
		/// Because JsonIgnore excludes it, the server never fills this property; it holds a value
		/// only when the caller sets one.
		/// </summary>
		[JsonIgnore]
		public string IxnotorDisplayName { get; set; } = String.Empty;


		/// <summary>
		/// Uses IxnotorDisplayName unless it is empty or whitespace, in which case Foldername is
		/// shown.
		/// </summary>
		public override string ToString()
		{
			return !String.IsNullOrWhiteSpace(IxnotorDisplayName) ? IxnotorDisplayName : Foldername;
		}
	}

	/// <summary>
	/// The server sends each count as a JSON string; the string properties parse it into the
	/// ignored long properties. For example "55" becomes 55, while non-numeric text throws
	/// FormatException during deserialization.
	/// </summary>
	public class EcoDMSApiStatistics
	{
		[JsonIgnore]
		public long UploadCount { get; set; }
		[JsonIgnore]
		public long DownloadCount { get; set; }
		[JsonIgnore]
		public long MaxCount { get; set; }

		[JsonPropertyName("uploadCount")]
		public string UploadCountAsString { get => UploadCount.ToString(); set => UploadCount = long.Parse(value); }
		[JsonPropertyName("downloadCount")]
		public string DownloadCountAsString { get => DownloadCount.ToString(); set => DownloadCount = long.Parse(value); }
		[JsonPropertyName("maxCount")]
		public string MaxCountAsString { get => MaxCount.ToString(); set => MaxCount = long.Parse(value); }
	}



	/// <summary>
	/// The fieldType enum is read with the converter options that
	/// GetClassifyAttributesDetailedAsync supplies, and ToString returns Name, so lists show field
	/// names.
	/// </summary>
	public class ecoDMSDetailedClassifyAttribute
	{
		[JsonPropertyName("fieldID")]
		public string Id { get; set; }
		[JsonPropertyName("fieldName")]
		public string Name { get; set; }
		[JsonPropertyName("fieldValue")]
		public string Value { get; set; }
		[JsonPropertyName("fieldType")]
		public ecoDMSClassifyAttributeTypes Type { get; set; }
		[JsonPropertyName("classificationContent")]
		public string[] ClassificationContent { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}


}
