using System.Linq;
using System.Windows.Forms;

namespace RechnungsChecker
{
	public static class FormsExtension
	{
		/// <summary>
		/// Hier sollen die Einträge in den ComboBoxen angepasst werden, wenn der Dropdown angezeigt wird und der Text deshalb nur teilweise sichtbar ist.
		/// Bei der Verwendung bitte folgende zwei Bedingungen beachten:
		///     1. Im Designer die Standardbreite des Dropdown auf einen niedrigen Wert setzen, damit genug Platz im Control bleibt.
		///     2. Im Designer sicherstellen, dass AutoScroll und AutoSize aus sind.
		/// </summary>
		public static void AutoSizeComboBoxDropDown(object sender, System.EventArgs e)
		{
			// Nur ausführen wenn es bei uns gesendet wurde.
			if (sender != null)
			{
				ComboBox cb = (ComboBox)sender;
				// Starting from the current width means the list is only ever widened here, never
				// narrowed.
				int newDropdownWidth = cb.DropDownWidth;
				using System.Drawing.Graphics g = cb.CreateGraphics();
				System.Drawing.Font font = cb.Font;
				// The scroll bar only appears when there are more entries than MaxDropDownItems,
				// so its width is added only then, otherwise 0.
				int vertScrollBarWidth = (cb.Items.Count > cb.MaxDropDownItems) ? SystemInformation.VerticalScrollBarWidth : 0;

				// Das gesamte Dropdown durch itereieren!
				foreach (string s in cb.Items.Cast<object>().Select(item => item.ToString()))
				{
					// Keine Leeren Werte mit einbeziehen.
					if (!string.IsNullOrWhiteSpace(s))
					{
						// Each entry's width already includes the scroll bar allowance, so an
						// entry that fits only without it still widens the list. MeasureString
						// returns a float that is truncated here, e.g. 123.8 becomes 123.
						int newItemWidth = (int)g.MeasureString(s, font).Width + vertScrollBarWidth;
						if (newDropdownWidth < newItemWidth)
						{
							newDropdownWidth = newItemWidth;
						}
					}
				}
				cb.DropDownWidth = newDropdownWidth;
			}
		}

		/// <summary>
		/// Weist die Datensource einer Combobox zu die von einer Datenbank kommt
		/// </summary>
		/// <param name="cb">Die ComboBox der eine DataSource zugewiesen werden soll.</param>
		/// <param name="source">Die Datenquelle. Für den enormem Fall von nicht DataTables, bitte die Abfrage in einen Datensatz oder Liste umwandeln lassen.</param>
		/// <param name="display">Der Spalten- / Eigenschaftsname der für die Anzeige verwendet werden soll.</param>
		/// <param name="value">Der Spalten- / Eigenschaftsname der die Nummer wiedergibt.</param>
		public static void SetComboBoxSource(this ComboBox cb, object source, string display = null, string value = null)
		{
			// The binding source is set before DisplayMember and ValueMember, so the names are
			// applied against the bound list.
			// Mono's BindingSource shows nothing for a sequence that is not a list, so such a source is
			// copied into a list of its own item type first.
			var itemType = source?.GetType().GetInterfaces().FirstOrDefault(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>))?.GetGenericArguments()[0];
			if (!(source is System.Collections.IList) && itemType != null)
				source = System.Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(itemType), source);
			cb.DataSource = new BindingSource(source, null);
			// With no name given, the current DisplayMember stays in place.
			if (!string.IsNullOrWhiteSpace(display))
			{
				cb.DisplayMember = display;
			}
			if (!string.IsNullOrWhiteSpace(value))
			{
				cb.ValueMember = value;
			}
		}
	}
}
