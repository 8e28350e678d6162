/*
 * A user control edits unit formations over a Nexus client connection. Startup registers the
 * control's [NexusMessage] methods, asks the client for formation types and properties, and then
 * locates the two XML asset files through UnitAsset. Incoming AddFormation and
 * AddFormationProperty calls fill the combo box and build one property editor per property, while
 * SetFormation shows the current unit's formation without counting as a user change. Editing stays
 * off until EnableEdit checks out or unlocks the files. Picked or newly created formations are
 * recorded per selected unit and written out on save, next to the client-side formation data save.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml;
using Telterex.Framework;
using Telterex.Nexus;
using Civ5NexusModes.Properties;

namespace Civ5NexusModes.UnitViewer
{
	public partial class UnitFormationPanel : UserControl
	{
		public UnitFormationPanel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Pairs the two asset files as SourceControlFile objects and mirrors their state into the
		/// panel's status label and caption; Startup catches any exception from this constructor
		/// and runs with no assets, which keeps editing off.
		/// </summary>
		class UnitAsset
		{
			public UnitAsset(UnitFormationPanel panel)
			{
				this.panel = panel;
				// Both paths are resolved and both file objects are built before Refresh, because
				// Refresh and UpdateStatus use both.
				IVirtualSpace space = Context.Get<IVirtualSpace>();
				FormationFileName = space.FindFullPath(FormationDataFile);
				FormationFile = new SourceControlFile(FormationFileName);
				UnitFormationFileName = space.FindFullPath(UnitFormationFile);
				UnitFile = new SourceControlFile(UnitFormationFileName);
				Refresh();
			}

			public void Refresh()
			{
				FormationFile.Refresh();
				UnitFile.Refresh();
				UpdateStatus();
			}

			/// <summary>
			/// Returns false when the user says No or when a checkout or attribute change fails;
			/// when neither branch applies no prompt is shown and it returns true. Refresh runs
			/// first so the decision uses current file state, and the checkout branch is tried
			/// before the read-only one.
			/// </summary>
			public bool Checkout()
			{
				bool result = true;
				Refresh();
				if (Controlled && RequiresCheckout)
				{
					DialogResult yesNo = MessageBox.Show("The file is under source control but is not checked out. Would you like to check out the file?", "Enable Edit", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
					if (yesNo == DialogResult.No) return false;
					try
					{
						// The files are checked out one after the other, so a failure on UnitFile
						// leaves FormationFile checked out and returns false.
						FormationFile.Checkout();
						UnitFile.Checkout();
						UpdateStatus();
					}
					catch (Exception ex)
					{
						ErrorHandling.Error(ex, Telterex.Framework.ErrorLevel.Severe);
						result = false;
					}
				}
				else if (FilesAreReadOnly)
				{
					DialogResult yesNo = MessageBox.Show("The files are marked as read-only. Would you still like to edit the files?", "Enable Edit", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
					if (yesNo == DialogResult.No) return false;
					try
					{
						FormationFile.File.IsReadOnly = false;
						UnitFile.File.IsReadOnly = false;
					}
					catch (Exception ex)
					{
						ErrorHandling.Error(ex, Telterex.Framework.ErrorLevel.Moderate);
						MessageBox.Show("Unable to change read-only attribute. Check file before attempting to edit.", "Enable Edit", MessageBoxButtons.OK, MessageBoxIcon.Error);
						result = false;
					}
				}
				return result;
			}

			/// <summary>
			/// The label's image and text come from the formation file only; the caption's
			/// "(Modified)" suffix follows the panel's Modified flag.
			/// </summary>
			public void UpdateStatus()
			{
				panel.m_statusLabel.Image = FormationFile.StatusImage;
				string status = FormationFile.StatusText;
				if (panel.m_bEnableEdit) status += " (Editing)";
				panel.m_statusLabel.Text = status;

				string cap = Path.GetFileName(FormationFileName);
				if (panel.Modified) cap += " (Modified)";
				panel.m_caption.Caption = cap;
			}
			
			private UnitFormationPanel panel;
			static readonly string FormationDataFile = "Units\\UnitFormations.xml"; //path must be relative from Assets folder to work with both virtual & real file systems
			static readonly string UnitFormationFile = "Units\\Civ5ArtDefines_Units.xml"; //path must be relative from Assets folder to work with both virtual & real file systems
			public string FormationFileName { get; private set; }
			public string UnitFormationFileName { get; private set; }
			public SourceControlFile FormationFile;
			public SourceControlFile UnitFile;
			public bool Controlled { get { return FormationFile.Controlled || UnitFile.Controlled; } }
			public bool FilesAreReadOnly { get { return FormationFile.File.IsReadOnly || UnitFile.File.IsReadOnly; } }
			/// <summary>
			/// True when either file is controlled but has Owner false, which is what makes
			/// Checkout prompt for a checkout.
			/// </summary>
			public bool RequiresCheckout { get { return (FormationFile.Controlled && !FormationFile.Owner || UnitFile.Controlled && !UnitFile.Owner); } }
		}
		/// <summary>
		/// Null when the asset files could not be found; EnableEdit, Modified and the combo handler
		/// check for this.
		/// </summary>
		UnitAsset m_unitAssets;
		/// <summary>
		/// Running key given to each property editor in the order properties arrive; the editor
		/// sends it back as PropertyKey in SetUnitFormationProperty.
		/// </summary>
		uint m_uiPropertyCount;
		/// <summary>
		/// Set only while SetFormation changes the selection, so the client's own update is not
		/// echoed back or recorded as an edit.
		/// </summary>
		bool m_bUpdatingFormation;

		/// <summary>
		/// Maps a unit type (Viewer.SelectedUnit) to its chosen formation name; a later choice for
		/// the same unit overwrites the earlier one. SaveUnitFormations reads it.
		/// </summary>
		Dictionary<string, string> m_ChangedUnitFormations = new Dictionary<string, string>();
		bool m_bModified;

		private bool m_bEnableEdit;
		private NexusUnitViewer Viewer { get; set; }
		private INexusClient Client { get; set; }

		/// <summary>
		/// Returns true when nothing is modified, when the user picks No, or when the save clears
		/// Modified. It returns false on Cancel, on an exception from the save, or when Modified is
		/// still set afterwards, for example because the save returned early with no valid client.
		/// </summary>
		public bool SaveModified()
		{
			bool bRet = true;
			if (Modified)
			{
				DialogResult dr = MessageBox.Show("Unit Formations has been modified. Save changes?", "Unit Formation Editor", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				switch (dr)
				{
					case DialogResult.Yes:
						try
						{
							m_btnSave_Click(this, EventArgs.Empty);
						}
						catch (Exception exc)
						{
							ExceptionLogger.Log(exc);
							MessageBox.Show("Error saving document", "Unit Formation Editor", MessageBoxButtons.OK, MessageBoxIcon.Stop);
							bRet = false;
						}
						if (Modified) bRet = false;
						break;
					case DialogResult.No:
						break;
					case DialogResult.Cancel:
						bRet = false;
						break;
				}
			}
			return bRet;
		}

		public bool Modified
		{
			get { return m_bModified; }
			set
			{
				// Acts only on a real change: it toggles the Save button and refreshes the
				// caption's "(Modified)" suffix.
				if (m_bModified != value)
				{
					m_bModified = value;
					m_btnSave.Enabled = m_bModified;
					if (m_unitAssets != null) m_unitAssets.UpdateStatus();
				}
			}
		}

		public void Startup(NexusUnitViewer viewer, INexusClient client)
		{
			Viewer = viewer;
			Client = client;
			// Handlers are registered before the two requests are sent so the replies can be
			// dispatched to AddFormation and AddFormationProperty.
			Client.RegisterMessages(this);
			Client.SendMessage("SendFormationTypes");
			Client.SendMessage("SendFormationProperties");
			try
			{
				m_unitAssets = new UnitAsset(this);
			}
			catch (Exception exc)
			{
				m_unitAssets = null;
				ErrorHandling.Error(exc, "Cannot find formation files.  You will not be able to edit formations", Telterex.Framework.ErrorLevel.Severe);
			}
		}

		private void m_btnNewFormation_Click(object sender, EventArgs e)
		{
			// The current combo items are copied into an array so the dialog can check the new
			// name against existing ones.
			string[] FormationNames = new string[m_cmbFormation.Items.Count];
			int index = 0;
			foreach (object obj in m_cmbFormation.Items)
			{
				FormationNames[index] = obj as string;
				index++;
			}

			NewUnitFormationForm form = new NewUnitFormationForm();
			form.ExistingFormations = FormationNames;
			if (form.ShowDialog() == DialogResult.OK)
			{
				Client.SendMessage("CreateUnitFormation", form.FormationName, form.CopyFrom);
				m_ChangedUnitFormations[Viewer.SelectedUnit] = form.FormationName;
				Modified = true;
			}
		}

		private void m_btnSave_Click(object sender, EventArgs e)
		{
			if (!Modified)
				return;

			if (Client == null || !Client.Valid)
			{
				MessageBox.Show("Not connected!");
				return;
			}
			// The client writes the formation data file at the given path, and then this panel
			// rewrites the unit art file itself; an exception from either propagates to the
			// caller.
			Client.SendMessage("SaveFormationData", m_unitAssets.FormationFileName);

			SaveUnitFormations(m_unitAssets.UnitFormationFileName);

			Modified = false;
		}

		/// <summary>
		/// Loads the file and finds the top-level UnitArtInfos element. For each child that has a
		/// Type listed in m_ChangedUnitFormations, it replaces the Formation text or appends a new
		/// Formation element. For example, Type X mapped to Y with no Formation gains
		/// &lt;Formation&gt;Y&lt;/Formation&gt; as its last child. Returns false only when the root
		/// is missing; a failed Save is reported but still returns true.
		/// </summary>
		bool SaveUnitFormations(string sUnitsFile)
		{
			if (m_ChangedUnitFormations.Count == 0)
			{
				return true;
			}

			XmlDocument doc = new XmlDocument();
			doc.Load(sUnitsFile);
			XmlNode gameRoot = null;
			foreach (XmlNode node in doc.ChildNodes)
			{
				if (node.Name == "UnitArtInfos")
				{
					gameRoot = node;
					break;
				}
			}
			if (gameRoot == null)
			{
				return false;
			}

			foreach (XmlNode nodeUnitInfo in gameRoot.ChildNodes)
			{
				if (nodeUnitInfo.HasChildNodes)
				{
					string sType = string.Empty;
					XmlNode nodeFormation = null;
					foreach (XmlNode node in nodeUnitInfo.ChildNodes)
					{
						if (node.Name == "Type")
						{
							// Expects the Type element to hold a text child.
							sType = node.FirstChild.Value;
						}
						else if (node.Name == "Formation")
						{
							nodeFormation = node;
						}
					}

					// Entries without a Type element are left unchanged.
					if (sType != string.Empty)
					{
						string sNewFormation;
						if (m_ChangedUnitFormations.TryGetValue(sType, out sNewFormation))
						{
							if (nodeFormation == null)
							{
								nodeFormation = doc.CreateElement("Formation");
								XmlNode textNode = doc.CreateTextNode(sNewFormation);
								nodeFormation.AppendChild(textNode);
								nodeUnitInfo.AppendChild(nodeFormation);
							}
							else
							{
								nodeFormation.FirstChild.Value = sNewFormation;
							}
						}
					}
				}
			}

			try
			{
				doc.Save(sUnitsFile);
			}
			catch (Exception exc)
			{
				ErrorHandling.Error(exc, ErrorLevel.Severe);
			}

			return true;
		}

		[NexusMessage]
		public void AddFormation(string sFormation)
		{
			// The combo is Sorted, so arrival order does not matter.
			m_cmbFormation.Items.Add(sFormation);
		}

		[NexusMessage]
		public void AddFormationProperty(string sName, string sTypename, float fMin, float fMax)
		{
			// Any type name other than "float" is treated as integral.
			bool bIntegral = (sTypename != "float");

			UnitFormationPropertyEditor pe = new UnitFormationPropertyEditor(this, Client, m_uiPropertyCount++, sName, bIntegral, fMin, fMax);
			// A new editor takes the current edit state, so properties that arrive after
			// EnableEdit are editable at once.
			pe.EnableEdit = m_bEnableEdit;
			pe.Width = m_FormationPropertiesPanel.Width - 25;
			m_FormationPropertiesPanel.Controls.Add(pe);
		}

		[NexusMessage]
		public void UpdateFormationProperty(string sName, float fValue)
		{
			// Every control in this panel is a UnitFormationPropertyEditor; only the first editor
			// with a matching name is updated.
			foreach (UnitFormationPropertyEditor pe in m_FormationPropertiesPanel.Controls)
			{
				if (pe.PropertyName == sName)
				{
					pe.Value = fValue;
					break;
				}
			}
		}

		[NexusMessage]
		public void SetFormation(string sName)
		{
			m_bUpdatingFormation = true;
			m_cmbFormation.SelectedItem = sName;
			m_bUpdatingFormation = false;
		}

		private void m_cmbFormation_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_cmbFormation.SelectedIndex != -1)
			{
				if (!m_bUpdatingFormation)
				{
					string sFormation = m_cmbFormation.SelectedItem.ToString();
					Client.SendMessage("SetUnitFormation", m_cmbFormation.SelectedItem.ToString());
					m_ChangedUnitFormations[Viewer.SelectedUnit] = sFormation;
					// Without asset files the choice is still sent to the client and recorded, but
					// Modified is not set, so nothing is saved.
					if (m_unitAssets != null) Modified = true;
				}
			}
		}

		private void m_FormationPropertiesPanel_Resize(object sender, EventArgs e)
		{
			foreach (Control c in m_FormationPropertiesPanel.Controls)
			{
				// Keeps each editor 25 pixels narrower than the panel, the same rule
				// AddFormationProperty uses.
				c.Width = m_FormationPropertiesPanel.Width - 25;
			}
		}

		private void m_statusLabel_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				ShowStatusContextMenu();
			}
		}

		private void m_statusLabel_Click(object sender, EventArgs e)
		{
			// A left click also opens the menu, in addition to the right-click handled in MouseUp.
			ShowStatusContextMenu();
		}

		private void m_statusLabel_DoubleClick(object sender, EventArgs e)
		{
			EnableEdit();
		}

		private void ShowStatusContextMenu()
		{
			m_contextMenuStrip.Show(Cursor.Position);
		}

		private void menuEnableEdit_Click(object sender, EventArgs e)
		{
			EnableEdit();
		}

		/// <summary>
		/// Edit mode only switches on, never off. The checkout comes before the flag, so a declined
		/// or failed checkout leaves everything disabled. After that it enables New Formation and
		/// every existing editor.
		/// </summary>
		private void EnableEdit()
		{
			if (m_unitAssets == null) return;
			if (m_bEnableEdit) return;
			if (!m_unitAssets.Checkout()) return;
			m_bEnableEdit = true;
			m_unitAssets.UpdateStatus();
			m_btnNewFormation.Enabled = true;

			foreach (Control c in m_FormationPropertiesPanel.Controls)
			{
				UnitFormationPropertyEditor pe = c as UnitFormationPropertyEditor;
				if (pe != null)
				{
					pe.EnableEdit = m_bEnableEdit;
				}
			}
		}

		private void menuRefresh_Click(object sender, EventArgs e)
		{
			m_unitAssets.Refresh();
		}

		private void m_contextMenuStrip_Opening(object sender, CancelEventArgs e)
		{
			// The check mark is synced each time the menu opens.
			menuEnableEdit.Checked = m_bEnableEdit;
		}
    }
}
