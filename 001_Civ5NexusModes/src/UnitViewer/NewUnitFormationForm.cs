using System;
using System.Drawing;
using System.Windows.Forms;

namespace Civ5NexusModes.UnitViewer
{
	/// <summary>
	/// Asks for the name of a new formation and the existing formation it starts as a copy of.
	/// OK is refused while the name is empty or already taken.
	/// </summary>
	public class NewUnitFormationForm : Form
	{
		TextBox name = new TextBox();
		ComboBox copyFrom = new ComboBox();
		string[] existing = new string[0];

		public NewUnitFormationForm()
		{
			Label nameLabel = new Label { Text = "Name", Location = new Point(10, 13), AutoSize = true };
			Label copyLabel = new Label { Text = "Copy from", Location = new Point(10, 41), AutoSize = true };
			name.Bounds = new Rectangle(80, 10, 190, 20);
			copyFrom.Bounds = new Rectangle(80, 38, 190, 21);
			copyFrom.DropDownStyle = ComboBoxStyle.DropDownList;
			Button ok = new Button { Text = "OK", Location = new Point(120, 70), Size = new Size(70, 23) };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(200, 70), Size = new Size(70, 23) };
			ok.Click += OnOK;
			Controls.AddRange(new Control[] { nameLabel, name, copyLabel, copyFrom, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			ClientSize = new Size(280, 103);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			Text = "New Formation";
		}

		/// <summary>The formations the copy is chosen from; the first is chosen at the start.</summary>
		public string[] ExistingFormations
		{
			set
			{
				existing = value;
				copyFrom.Items.Clear();
				copyFrom.Items.AddRange(value);
				if (value.Length > 0)
					copyFrom.SelectedIndex = 0;
			}
		}

		public string FormationName { get { return name.Text.Trim(); } }

		/// <summary>The formation copied, or empty when there is none.</summary>
		public string CopyFrom { get { return copyFrom.SelectedItem as string ?? string.Empty; } }

		void OnOK(object sender, EventArgs e)
		{
			if (FormationName.Length == 0)
				MessageBox.Show(this, "Enter a name for the formation.", Text);
			else if (Array.IndexOf(existing, FormationName) >= 0)
				MessageBox.Show(this, "A formation named " + FormationName + " already exists.", Text);
			else
				DialogResult = DialogResult.OK;
		}
	}
}
