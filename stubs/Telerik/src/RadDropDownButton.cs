// Stand-in for Telerik.WinControls.UI.RadDropDownButton and RadMenuItem (Telerik UI for WinForms):
// a Windows Forms button that drops down a ContextMenuStrip of its visible items; picking one raises
// the button's Click with the item as sender and shows the item's image or text on the button.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
	public class RadMenuItem : RadItem
	{
	}

	public class RadItemOwnerCollection : List<RadItem>
	{
		readonly RadDropDownButton owner;
		internal RadItemOwnerCollection(RadDropDownButton owner) { this.owner = owner; }

		public new void AddRange(IEnumerable<RadItem> items)
		{
			foreach (RadItem item in items) { item.Owner = owner; Add(item); }
		}
	}

	public class RadDropDownButton : Button, ISupportInitialize
	{
		public RadDropDownButton() { Items = new RadItemOwnerCollection(this); }

		public RadItemOwnerCollection Items { get; private set; }
		public DisplayStyle DisplayStyle { get; set; }
		public bool ShowArrow { get; set; }
		public new event EventHandler Click;

		public void BeginInit() { }
		public void EndInit() { }

		protected override void OnClick(EventArgs e)
		{
			var menu = new ContextMenuStrip();
			foreach (RadItem item in Items)
			{
				if (item.Visibility != ElementVisibility.Visible)
					continue;
				menu.Items.Add(item.Text, item.Image, (s, a) => item.PerformClick());
			}
			menu.Show(this, 0, Height);
		}

		internal void OnItemClicked(RadItem item)
		{
			if (DisplayStyle == DisplayStyle.Image || DisplayStyle == DisplayStyle.ImageAndText)
				Image = item.Image;
			if (DisplayStyle == DisplayStyle.Text || DisplayStyle == DisplayStyle.ImageAndText)
				Text = item.Text;
			Click?.Invoke(item, EventArgs.Empty);
		}
	}
}
