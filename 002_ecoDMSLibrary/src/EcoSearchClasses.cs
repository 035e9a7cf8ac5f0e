using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace ecoDMS.Library
{
	/// <summary>
	/// One condition of searchDocumentsExt; the server combines all of them with AND.
	/// </summary>
	public class EcoSearchFilter
	{
		[JsonPropertyName("classifyAttribut")]
		public string ClassifyAttribut { get; set; }

		[JsonPropertyName("searchOperator")]
		public string SearchOperator { get; set; }

		[JsonPropertyName("searchValue")]
		public string SearchValue { get; set; }
	}

	/// <summary>
	/// A document's classification as documentInfo, searchDocumentsExt and classifyDocument use it.
	/// </summary>
	public class EcoDMSdocInfoCL
	{
		[JsonPropertyName("docId")]
		public int DocId { get; set; }

		[JsonPropertyName("clDocId")]
		public int ClDocId { get; set; }

		[JsonPropertyName("classifyAttributes")]
		public Dictionary<string, string> ClassifyAttributes { get; set; } = new Dictionary<string, string>();

		[JsonPropertyName("editRoles")]
		public List<string> EditRoles { get; set; } = new List<string>();

		[JsonPropertyName("readRoles")]
		public List<string> ReadRoles { get; set; } = new List<string>();
	}

	public enum ecoDMSClassifyAttributeTypes
	{
		type_none,
		type_text,
		type_listing,
		type_decimalnumber,
		type_date,
		type_timestamp,
		type_boolean
	}
}
