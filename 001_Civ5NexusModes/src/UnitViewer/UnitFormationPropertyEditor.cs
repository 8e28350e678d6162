/*
 * A control edits one numeric formation property with a track bar and a text box kept in step.
 * Each user change marks the owning panel Modified and sends SetUnitFormationProperty with the
 * property key and the current value. Integral properties use [min, max] directly as the track bar
 * range. Float properties keep the designer's 0–100000 range and scale it linearly into [MinValue,
 * MaxValue].
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telterex.Nexus;

namespace Civ5NexusModes.UnitViewer
{
	public partial class UnitFormationPropertyEditor : UserControl
	{
		public UnitFormationPropertyEditor(UnitFormationPanel panel, INexusClient client, uint uiKey, string sName, bool bIntegerValue, float fMin, float fMax)
		{
			InitializeComponent();
			Client = client;
			this.panel = panel;
			PropertyKey = uiKey;
			PropertyName = sName;
			Integral = bIntegerValue;
			MinValue = fMin;
			MaxValue = fMax;

			if (Integral)
			{
				m_TrackBar.Minimum = (int)MinValue;
				m_TrackBar.Maximum = (int)MaxValue;
				m_TrackBar.Value = m_TrackBar.Minimum;
				// Example: min 0, max 50 gives a tick and large change of 5 and a small change of
				// 0, because of integer division.
				m_TrackBar.TickFrequency = Math.Max((m_TrackBar.Maximum - m_TrackBar.Minimum) / 10, 1);
				m_TrackBar.LargeChange = m_TrackBar.TickFrequency;
				m_TrackBar.SmallChange = m_TrackBar.TickFrequency / 10;
			}

			UpdateTextBox();
		}

		/// <summary>
		/// Scroll fires only for user moves, not when Value is set by code.
		/// </summary>
		private void m_TrackBar_Scroll(object sender, EventArgs e)
		{
			panel.Modified = true;
			UpdateTextBox();
			UpdateValue();
		}

		void UpdateTextBox()
		{
			// Guards against TextChanged treating text written by code as user input.
			if (m_bUpdatingTextBox) return;
			m_bUpdatingTextBox = true;
			if (Integral)
			{
				m_txtValue.Text = m_TrackBar.Value.ToString();
			}
			else
			{
				m_txtValue.Text = Value.ToString();
			}
			m_bUpdatingTextBox = false;
		}

		private void m_txtValue_TextChanged(object sender, EventArgs e)
		{
			if (m_bUpdatingTextBox) return;
			panel.Modified = true;
			if (Integral)
			{
				int iValue;
				if (Int32.TryParse(m_txtValue.Text, out iValue) && iValue >= m_TrackBar.Minimum && iValue <= m_TrackBar.Maximum)
				{
					m_TrackBar.Value = iValue;
					m_txtValue.ForeColor = SystemColors.WindowText;
					UpdateValue();
				}
				else
				{
					// Bad or out-of-range text turns red, and nothing is sent.
					m_txtValue.ForeColor = Color.Red;
				}
			}
			else
			{
				float fValue;
				if (Single.TryParse(m_txtValue.Text, out fValue) && fValue >= MinValue && fValue <= MaxValue)
				{
					// The flag stops Value's setter from rewriting text the user is still typing.
					m_bUpdatingTextBox = true;
					Value = fValue;
					m_bUpdatingTextBox = false;
					m_txtValue.ForeColor = SystemColors.WindowText;
					UpdateValue();
				}
				else m_txtValue.ForeColor = Color.Red;
			}
		}

		private void m_txtValue_Leave(object sender, EventArgs e)
		{
			// Replaces any rejected or partial text with the last accepted value.
			UpdateTextBox();
		}

		void UpdateValue()
		{
			Client.SendMessage("SetUnitFormationProperty", PropertyKey, Value);
		}

		private UnitFormationPanel panel;
		private bool m_bUpdatingTextBox;
		public string PropertyName { get { return m_GroupBox.Text; } private set { m_GroupBox.Text = value; } }
		public uint PropertyKey { get; private set; }
		public bool Integral { get; private set; }
		private bool enableEdit;
		public bool EnableEdit
		{
			get { return enableEdit; }
			set
			{
				enableEdit = value;
				m_TrackBar.Enabled = enableEdit;
				m_txtValue.Enabled = enableEdit;
			}
		}
		public float Value
		{
			get
			{
				if (Integral) return m_TrackBar.Value;
				// Example: MinValue 0, MaxValue 2, track bar 25000 gives percent 0.25 and a value
				// of 0.5.
				float percent = (((float)m_TrackBar.Value) - m_TrackBar.Minimum) / (m_TrackBar.Maximum - m_TrackBar.Minimum);
				return MinValue + (percent * (MaxValue - MinValue));
			}
			set
			{
				int iValue;
				if (Integral)
				{
					iValue = (int)value;
				}
				else
				{
					// This reverses the getter, so 0.5 maps back to 25000. The result is then
					// clamped to the track bar range.
					float fTbValue = (value - MinValue) / (MaxValue - MinValue);
					iValue = (int)(m_TrackBar.Minimum + (fTbValue * (m_TrackBar.Maximum - m_TrackBar.Minimum)));
				}
				if (iValue < m_TrackBar.Minimum) m_TrackBar.Value = m_TrackBar.Minimum;
				else if (iValue > m_TrackBar.Maximum) m_TrackBar.Value = m_TrackBar.Maximum;
				else m_TrackBar.Value = iValue;
				UpdateTextBox();
			}
		}
		public float MinValue { get; private set; }
		public float MaxValue { get; private set; }

		private INexusClient Client { get; set; }
	}
}
