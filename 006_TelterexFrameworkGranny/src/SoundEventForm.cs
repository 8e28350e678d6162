/*
 * Fills a list with the names of the registered provider's sound events and returns the chosen one
 * as text.
 */
using System.Linq;
using System.Windows.Forms;

namespace Telterex.Framework.Granny
{
	/// <summary>Picks a sound script from the registered SoundEventProvider.</summary>
	public class SoundEventForm : Form
	{
		readonly ListBox list = new ListBox { Dock = DockStyle.Fill };

		public SoundEventForm()
		{
			Text = "Sound Event";
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Controls.Add(list);
			Controls.Add(ok);
			AcceptButton = ok;
			// Setting DialogResult on a modal form closes it, so a double-click confirms the same
			// way as OK.
			list.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; };
			// With no provider registered, the list stays empty and SoundEventName reads null.
			SoundEventProvider provider = Context.GetService<SoundEventProvider>();
			if (provider != null)
				list.Items.AddRange(provider.SoundEvents.Select(a => a.Name).ToArray());
		}

		public string SoundEventName
		{
			// The cast with as gives null when nothing is selected.
			get { return list.SelectedItem as string; }
			set { list.SelectedItem = value; }
		}
	}
}
