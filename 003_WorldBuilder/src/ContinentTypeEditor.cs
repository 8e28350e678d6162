/*
 * A map tool that paints a chosen continent type onto the selected plots. While active it installs
 * its own selection style, turns off click camera controls, draws continent types, and fills a
 * combo box and legend from the mod's continent types. A left click with a non-empty selection
 * runs a ChangeContinentType command, and every command run refreshes the selection style. On a
 * map change it deactivates against the old view and map and reactivates against the new ones, so
 * no handler stays attached to a map it no longer edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WorldBuilderEngine;
using WorldBuilderEngine.Commands;

namespace WorldBuilder
{
	public class ContinentTypeEditor : UserControl, IMapEditorTool
	{
        private MapEditorUI m_Editor;
        private MapView m_MapView;
        private Map m_Map;

		private ContinentSelectionStyle m_SelectionStyle =
            new ContinentSelectionStyle();
        private System.ComponentModel.IContainer components;
        private FlowLayoutPanel m_Legend;
        private Label m_lblLegend;
        private ComboBox m_cmbContinentType;

        private bool m_bActive;

		public ContinentTypeEditor()
		{
			InitializeComponent();
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_Legend = new System.Windows.Forms.FlowLayoutPanel();
            this.m_lblLegend = new System.Windows.Forms.Label();
            this.m_cmbContinentType = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // m_Legend
            // 
            this.m_Legend.Location = new System.Drawing.Point(14, 93);
            this.m_Legend.Name = "m_Legend";
            this.m_Legend.Size = new System.Drawing.Size(198, 181);
            this.m_Legend.TabIndex = 0;
            // 
            // m_lblLegend
            // 
            this.m_lblLegend.AutoSize = true;
            this.m_lblLegend.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblLegend.Location = new System.Drawing.Point(11, 74);
            this.m_lblLegend.Name = "m_lblLegend";
            this.m_lblLegend.Size = new System.Drawing.Size(64, 16);
            this.m_lblLegend.TabIndex = 1;
            this.m_lblLegend.Text = "Legend:";
            // 
            // m_cmbContinentType
            // 
            this.m_cmbContinentType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbContinentType.FormattingEnabled = true;
            this.m_cmbContinentType.Location = new System.Drawing.Point(14, 25);
            this.m_cmbContinentType.Name = "m_cmbContinentType";
            this.m_cmbContinentType.Size = new System.Drawing.Size(153, 21);
            this.m_cmbContinentType.TabIndex = 2;
            // 
            // ContinentTypeEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_cmbContinentType);
            this.Controls.Add(this.m_lblLegend);
            this.Controls.Add(this.m_Legend);
            this.Name = "ContinentTypeEditor";
            this.Size = new System.Drawing.Size(232, 295);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		public void Init(MapEditorUI editor)
		{
			m_Editor = editor;
            // Removing before adding keeps a repeated Init from subscribing twice.
            m_Editor.MapChanged -= m_Editor_MapChanged;
            m_Editor.MapChanged += m_Editor_MapChanged;

            // Picks up the map already open, if any.
            m_Editor_MapChanged(null, EventArgs.Empty);
		}
	
		public void Activate()
		{
			if (!m_bActive && m_Map != null)
			{
				// Assigned before SelectionStyleChanged is hooked, so this assignment does not at
				// once deactivate the tool.
				m_MapView.SelectionStyle = m_SelectionStyle;
				m_MapView.AllowClickCameraControls = false;
                m_MapView.RenderContinentType = true;

                
                m_MapView.SelectionStyleChanged += OnSelectionStyleChanged;
                m_MapView.MouseClick += OnMapViewClicked;

                m_Map.CommandManager.CommandRun += OnCommandRun;

                m_Legend.Controls.Clear();
                m_cmbContinentType.Items.Clear();
                // Index 0 is skipped, so combo item k stands for continent type k + 1.
                for (int i = 1; i < Program.Mod.ContinentTypes.Length; ++i)
                {
                    ContinentTypeInfo continentType = Program.Mod.ContinentTypes[i];
                    m_cmbContinentType.Items.Add(continentType.Name);

                    LegendEntry legend = new LegendEntry();
                    legend.Text = continentType.Name;
                    legend.Color = continentType.Color;
                    m_Legend.Controls.Add(legend);
                }
                if (m_cmbContinentType.Items.Count > 0)
                {
                    m_cmbContinentType.SelectedIndex = 0;
                }
			}
			// Set even without a map, so a later map change calls Activate and hooks the new map.
			m_bActive = true;
		}

		public void Deactivate()
		{
			if (m_bActive && m_Map != null)
			{
				m_MapView.AllowClickCameraControls = true;
                m_MapView.RenderContinentType = false;

                m_MapView.SelectionStyleChanged -= OnSelectionStyleChanged;
                m_MapView.MouseClick -= OnMapViewClicked;

                m_Map.CommandManager.CommandRun -= OnCommandRun;

				// Clears the style only if no other tool replaced it; the change handler is
				// already unhooked, so this does not re-enter Deactivate.
				if (m_MapView.SelectionStyle == m_SelectionStyle)
				{
					m_MapView.SelectionStyle = null;
				}

			}
			m_bActive = false;
		}

        private void m_Editor_MapChanged(object sender, EventArgs e)
        {
            bool bActive = m_bActive;
            if (bActive)
            {
                Deactivate();
            }
            m_MapView = m_Editor.ActiveMapView;
            m_Map = m_Editor.ActiveMap;
            if (bActive)
            {
                Activate();
            }
        }

        private void OnSelectionStyleChanged(object sender, EventArgs args)
        {
            // Another tool replaced the map view's selection style.
            Deactivate();
        }

		private void OnMapViewClicked(object sender, MouseEventArgs args)
		{
			if (m_MapView.Selection.Size > 0 && m_cmbContinentType.SelectedIndex >= 0 &&
                args.Button == MouseButtons.Left)
			{
                // SelectedIndex 0 becomes continent type 1, undoing the skipped index 0 from
                // Activate.
                m_Map.CommandManager.Do(new ChangeContinentType(
                    m_MapView.Selection, (byte)(m_cmbContinentType.SelectedIndex + 1)));
			}
		}

        private void OnCommandRun(CommandManager manager)
        {
            m_SelectionStyle.Refresh();
        }
	}
}
