using System.Collections;
using System.Collections.Generic;

namespace ecoDMS.Library.Attributtypen
{
	/// <summary>
	/// The server's document types in the order the server lists them.
	/// </summary>
	public class Dokumentenarten : IEnumerable<EcoDMSDokumentenartenCL>
	{
		private readonly List<EcoDMSDokumentenartenCL> _dokumentenarten;

		public Dokumentenarten(List<EcoDMSDokumentenartenCL> dokumentenarten)
		{
			_dokumentenarten = dokumentenarten ?? new List<EcoDMSDokumentenartenCL>();
		}

		public int Count => _dokumentenarten.Count;

		public IEnumerator<EcoDMSDokumentenartenCL> GetEnumerator() => _dokumentenarten.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
