/*
 * Wraps the server's attribute dictionary with read-only access: a null dictionary becomes an
 * empty one, lookup and enumeration go straight to it, and ContainsKey answers false for a null
 * key instead of throwing.
 */
using System.Collections;
using System.Collections.Generic;

namespace ecoDMS.Library.Attributtypen
{
	/// <summary>
	/// The server's classify attributes, key (e.g. "docart", "dyn_0_1") to display name.
	/// </summary>
	public class Klassifizierungsattribute : IEnumerable<KeyValuePair<string, string>>
	{
		private readonly Dictionary<string, string> _attribute;

		public Klassifizierungsattribute(Dictionary<string, string> attribute)
		{
			_attribute = attribute ?? new Dictionary<string, string>();
		}

		/// <summary>
		/// An unknown key throws KeyNotFoundException, so callers check ContainsKey first.
		/// </summary>
		public string this[string key] => _attribute[key];

		public bool ContainsKey(string key) => key != null && _attribute.ContainsKey(key);

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => _attribute.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
