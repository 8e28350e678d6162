// Stand-in for Telerik.WinControls.RadItem, ElementVisibility and DisplayStyle (Telerik UI for WinForms):
// a plain item with a name, text, image, visibility and a Click event, owned by a RadDropDownButton.
using System;
using System.ComponentModel;
using System.Drawing;

namespace Telerik.WinControls
{
	public enum ElementVisibility { Visible, Hidden, Collapsed }

	public enum DisplayStyle { None, Text, Image, ImageAndText }

	public class RadItem : Component
	{
		public string Name { get; set; }
		public string Text { get; set; }
		public Image Image { get; set; }
		public ElementVisibility Visibility { get; set; }
		public event EventHandler Click;
		internal UI.RadDropDownButton Owner;

		/// <summary>Raises the item's Click, then the owning button's Click with this item as sender.</summary>
		public void PerformClick()
		{
			Click?.Invoke(this, EventArgs.Empty);
			Owner?.OnItemClicked(this);
		}
	}
}
