/*
 * Edits the caller's macro list in place. The left list box holds the same MacroEventCode objects,
 * and each edit is written straight into the selected object, so Close undoes nothing. The
 * updating flag is raised while ShowMacro or a rename fills the controls, so the change handlers
 * this fires neither write back nor reload.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telterex.Framework;
using Telterex.Framework.Granny;

namespace Civ5NexusModes.UnitViewer
{
	/// <summary>
	/// Edits the macro list in place: adds and deletes macros, and sets the chosen macro's name,
	/// rate (milliseconds per code) and its action values, picked from the ActionValueProvider.
	/// </summary>
	public class MacroEventDialog : Form
	{
		/// <summary>
		/// This is the caller's list itself, not a copy, so New and Delete change it directly.
		/// </summary>
		List<NexusUnitViewer.MacroEventCode> macros;
		ListBox macroList = new ListBox();
		TextBox name = new TextBox();
		NumericUpDown rate = new NumericUpDown();
		ListBox codes = new ListBox();
		ComboBox actions = new ComboBox();
		bool updating;

		public MacroEventDialog(List<NexusUnitViewer.MacroEventCode> macros)
		{
			this.macros = macros;
			macroList.Bounds = new Rectangle(10, 10, 150, 250);
			macroList.Items.AddRange(macros.ToArray());
			macroList.SelectedIndexChanged += (s, e) => { if (!updating) ShowMacro(); };
			Button add = new Button { Text = "New", Location = new Point(10, 265), Size = new Size(70, 23) };
			Button delete = new Button { Text = "Delete", Location = new Point(90, 265), Size = new Size(70, 23) };
			add.Click += OnAddMacro;
			delete.Click += OnDeleteMacro;

			Label nameLabel = new Label { Text = "Name", Location = new Point(175, 13), AutoSize = true };
			Label rateLabel = new Label { Text = "Rate (ms)", Location = new Point(175, 41), AutoSize = true };
			name.Bounds = new Rectangle(245, 10, 185, 20);
			name.TextChanged += OnNameChanged;
			rate.Bounds = new Rectangle(245, 38, 80, 20);
			rate.Minimum = 10;
			rate.Maximum = 60000;
			rate.ValueChanged += (s, e) => { if (!updating && Macro != null) Macro.Rate = (int)rate.Value; };
			codes.Bounds = new Rectangle(175, 66, 255, 165);
			actions.Bounds = new Rectangle(175, 238, 135, 21);
			actions.DropDownStyle = ComboBoxStyle.DropDownList;
			// Action values come from the shared ActionValueProvider. With none, the combo has no
			// selection and Add does nothing.
			actions.Items.AddRange(Context.Get<ActionValueProvider>().ActionValues.ToArray());
			if (actions.Items.Count > 0)
				actions.SelectedIndex = 0;
			Button addCode = new Button { Text = "Add", Location = new Point(315, 237), Size = new Size(55, 23) };
			Button removeCode = new Button { Text = "Remove", Location = new Point(375, 237), Size = new Size(55, 23) };
			addCode.Click += OnAddCode;
			removeCode.Click += OnRemoveCode;
			Button close = new Button { Text = "Close", DialogResult = DialogResult.OK, Location = new Point(360, 265), Size = new Size(70, 23) };

			Controls.AddRange(new Control[] { macroList, add, delete, nameLabel, name, rateLabel, rate, codes, actions, addCode, removeCode, close });
			AcceptButton = CancelButton = close;
			ClientSize = new Size(440, 298);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			Text = "Macro Event Codes";
			if (macroList.Items.Count > 0)
				macroList.SelectedIndex = 0;
			// Called directly so the editors match the selection, and are disabled when the list
			// is empty.
			ShowMacro();
		}

		NexusUnitViewer.MacroEventCode Macro { get { return macroList.SelectedItem as NexusUnitViewer.MacroEventCode; } }

		void ShowMacro()
		{
			updating = true;
			NexusUnitViewer.MacroEventCode macro = Macro;
			name.Enabled = rate.Enabled = codes.Enabled = macro != null;
			name.Text = macro != null ? macro.Name : string.Empty;
			// Clamped because NumericUpDown.Value throws outside 10 to 60000. A stored rate of 5
			// shows as 10, and the macro keeps 5 until the user changes the box.
			rate.Value = macro != null ? Math.Max(rate.Minimum, Math.Min(rate.Maximum, macro.Rate)) : rate.Minimum;
			codes.Items.Clear();
			if (macro != null)
				codes.Items.AddRange(macro.ActionValues.ToArray());
			updating = false;
		}

		void OnNameChanged(object sender, EventArgs e)
		{
			if (updating || Macro == null)
				return;
			// Updating is raised around the item reassignment, so a selection event it raises does
			// not rerun ShowMacro in the middle of typing.
			Macro.Name = name.Text;
			// Reassigning the item redraws its text.
			updating = true;
			macroList.Items[macroList.SelectedIndex] = Macro;
			updating = false;
		}

		void OnAddMacro(object sender, EventArgs e)
		{
			NexusUnitViewer.MacroEventCode macro = new NexusUnitViewer.MacroEventCode();
			macros.Add(macro);
			// Items.Add returns the new index, so the new, empty macro is selected at once and
			// shown through the selection handler.
			macroList.SelectedIndex = macroList.Items.Add(macro);
		}

		void OnDeleteMacro(object sender, EventArgs e)
		{
			if (Macro == null)
				return;
			macros.Remove(Macro);
			// ShowMacro then refreshes the editors for whatever the box now selects, or disables
			// them when nothing is selected.
			macroList.Items.RemoveAt(macroList.SelectedIndex);
			ShowMacro();
		}

		void OnAddCode(object sender, EventArgs e)
		{
			ActionValueProvider.ActionValue value = actions.SelectedItem as ActionValueProvider.ActionValue;
			if (Macro == null || value == null)
				return;
			// The same ActionValue can be added more than once. The macro's list and the box grow
			// together, so their indices stay matched.
			Macro.ActionValues.Add(value);
			codes.Items.Add(value);
		}

		void OnRemoveCode(object sender, EventArgs e)
		{
			if (Macro == null || codes.SelectedIndex < 0)
				return;
			// Removing by index relies on the box listing ActionValues in the same order, which
			// ShowMacro and OnAddCode keep. The macro's list is changed first, while SelectedIndex
			// still points at the item.
			Macro.ActionValues.RemoveAt(codes.SelectedIndex);
			codes.Items.RemoveAt(codes.SelectedIndex);
		}
	}
}
