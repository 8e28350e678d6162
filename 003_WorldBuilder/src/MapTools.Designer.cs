namespace WorldBuilder
{
    partial class MapTools
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_TabControl = new System.Windows.Forms.TabControl();
            this.m_PlotEditorTab = new System.Windows.Forms.TabPage();
            this.m_PlopperTab = new System.Windows.Forms.TabPage();
            this.m_PaintTab = new System.Windows.Forms.TabPage();
            this.m_RiverTab = new System.Windows.Forms.TabPage();
            this.m_ContinentTab = new System.Windows.Forms.TabPage();
            this.m_UnitTab = new System.Windows.Forms.TabPage();
            this.m_CityTab = new System.Windows.Forms.TabPage();
            this.m_ModTab = new System.Windows.Forms.TabPage();
            this.m_MiscTab = new System.Windows.Forms.TabPage();
            this.m_PlotEditor = new WorldBuilder.PlotEditor();
            this.m_Plopper = new WorldBuilder.Plopper();
            this.m_TerrainPaintTool = new WorldBuilder.TerrainPainting();
            this.m_RiverEditor = new WorldBuilder.RiverEditor();
            this.m_ContinentTypeEditor = new WorldBuilder.ContinentTypeEditor();
            this.m_UnitEditor = new WorldBuilder.UnitEditor();
            this.m_CityEditor = new WorldBuilder.CityEditor();
            this.plotModDataEditor1 = new WorldBuilder.PlotModDataEditor();
            this.m_MiscMapTools = new WorldBuilder.MiscMapTools();
            this.m_TabControl.SuspendLayout();
            this.m_PlotEditorTab.SuspendLayout();
            this.m_PlopperTab.SuspendLayout();
            this.m_PaintTab.SuspendLayout();
            this.m_RiverTab.SuspendLayout();
            this.m_ContinentTab.SuspendLayout();
            this.m_UnitTab.SuspendLayout();
            this.m_CityTab.SuspendLayout();
            this.m_ModTab.SuspendLayout();
            this.m_MiscTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TabControl
            // 
            this.m_TabControl.Controls.Add(this.m_PlotEditorTab);
            this.m_TabControl.Controls.Add(this.m_PlopperTab);
            this.m_TabControl.Controls.Add(this.m_PaintTab);
            this.m_TabControl.Controls.Add(this.m_RiverTab);
            this.m_TabControl.Controls.Add(this.m_ContinentTab);
            this.m_TabControl.Controls.Add(this.m_UnitTab);
            this.m_TabControl.Controls.Add(this.m_CityTab);
            this.m_TabControl.Controls.Add(this.m_MiscTab);
            this.m_TabControl.Controls.Add(this.m_ModTab);
            this.m_TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TabControl.Location = new System.Drawing.Point(0, 0);
            this.m_TabControl.Multiline = true;
            this.m_TabControl.Name = "m_TabControl";
            this.m_TabControl.SelectedIndex = 0;
            this.m_TabControl.Size = new System.Drawing.Size(236, 406);
            this.m_TabControl.TabIndex = 0;
            this.m_TabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.m_TabControl_Selected);
            // 
            // m_PlotEditorTab
            // 
            this.m_PlotEditorTab.Controls.Add(this.m_PlotEditor);
            this.m_PlotEditorTab.Location = new System.Drawing.Point(4, 40);
            this.m_PlotEditorTab.Name = "m_PlotEditorTab";
            this.m_PlotEditorTab.Padding = new System.Windows.Forms.Padding(3);
            this.m_PlotEditorTab.Size = new System.Drawing.Size(228, 362);
            this.m_PlotEditorTab.TabIndex = 0;
            this.m_PlotEditorTab.Text = "Edit Plot";
            this.m_PlotEditorTab.UseVisualStyleBackColor = true;
            // 
            // m_PlopperTab
            // 
            this.m_PlopperTab.Controls.Add(this.m_Plopper);
            this.m_PlopperTab.Location = new System.Drawing.Point(4, 40);
            this.m_PlopperTab.Name = "m_PlopperTab";
            this.m_PlopperTab.Size = new System.Drawing.Size(228, 362);
            this.m_PlopperTab.TabIndex = 4;
            this.m_PlopperTab.Text = "Plopper";
            this.m_PlopperTab.UseVisualStyleBackColor = true;
            // 
            // m_PaintTab
            // 
            this.m_PaintTab.Controls.Add(this.m_TerrainPaintTool);
            this.m_PaintTab.Location = new System.Drawing.Point(4, 40);
            this.m_PaintTab.Name = "m_PaintTab";
            this.m_PaintTab.Padding = new System.Windows.Forms.Padding(3);
            this.m_PaintTab.Size = new System.Drawing.Size(228, 362);
            this.m_PaintTab.TabIndex = 1;
            this.m_PaintTab.Text = "Paint";
            this.m_PaintTab.UseVisualStyleBackColor = true;
            // 
            // m_RiverTab
            // 
            this.m_RiverTab.Controls.Add(this.m_RiverEditor);
            this.m_RiverTab.Location = new System.Drawing.Point(4, 40);
            this.m_RiverTab.Name = "m_RiverTab";
            this.m_RiverTab.Size = new System.Drawing.Size(228, 362);
            this.m_RiverTab.TabIndex = 3;
            this.m_RiverTab.Text = "Rivers";
            this.m_RiverTab.UseVisualStyleBackColor = true;
            // 
            // m_ContinentTab
            // 
            this.m_ContinentTab.Controls.Add(this.m_ContinentTypeEditor);
            this.m_ContinentTab.Location = new System.Drawing.Point(4, 40);
            this.m_ContinentTab.Name = "m_ContinentTab";
            this.m_ContinentTab.Size = new System.Drawing.Size(228, 362);
            this.m_ContinentTab.TabIndex = 2;
            this.m_ContinentTab.Text = "Continents";
            this.m_ContinentTab.UseVisualStyleBackColor = true;
            // 
            // m_UnitTab
            // 
            this.m_UnitTab.Controls.Add(this.m_UnitEditor);
            this.m_UnitTab.Location = new System.Drawing.Point(4, 40);
            this.m_UnitTab.Name = "m_UnitTab";
            this.m_UnitTab.Size = new System.Drawing.Size(228, 362);
            this.m_UnitTab.TabIndex = 5;
            this.m_UnitTab.Text = "Units";
            this.m_UnitTab.UseVisualStyleBackColor = true;
            // 
            // m_CityTab
            // 
            this.m_CityTab.Controls.Add(this.m_CityEditor);
            this.m_CityTab.Location = new System.Drawing.Point(4, 40);
            this.m_CityTab.Name = "m_CityTab";
            this.m_CityTab.Size = new System.Drawing.Size(228, 362);
            this.m_CityTab.TabIndex = 6;
            this.m_CityTab.Text = "Cities";
            this.m_CityTab.UseVisualStyleBackColor = true;
            // 
            // m_ModTab
            // 
            this.m_ModTab.Controls.Add(this.plotModDataEditor1);
            this.m_ModTab.Location = new System.Drawing.Point(4, 40);
            this.m_ModTab.Name = "m_ModTab";
            this.m_ModTab.Size = new System.Drawing.Size(228, 362);
            this.m_ModTab.TabIndex = 7;
            this.m_ModTab.Text = "Mod";
            this.m_ModTab.UseVisualStyleBackColor = true;
            // 
            // m_MiscTab
            // 
            this.m_MiscTab.Controls.Add(this.m_MiscMapTools);
            this.m_MiscTab.Location = new System.Drawing.Point(4, 40);
            this.m_MiscTab.Name = "m_MiscTab";
            this.m_MiscTab.Size = new System.Drawing.Size(228, 362);
            this.m_MiscTab.TabIndex = 8;
            this.m_MiscTab.Text = "Misc";
            this.m_MiscTab.UseVisualStyleBackColor = true;
            // 
            // m_PlotEditor
            // 
            this.m_PlotEditor.BackColor = System.Drawing.Color.Silver;
            this.m_PlotEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PlotEditor.Location = new System.Drawing.Point(3, 3);
            this.m_PlotEditor.Name = "m_PlotEditor";
            this.m_PlotEditor.Size = new System.Drawing.Size(222, 356);
            this.m_PlotEditor.TabIndex = 0;
            // 
            // m_Plopper
            // 
            this.m_Plopper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Plopper.Location = new System.Drawing.Point(0, 0);
            this.m_Plopper.Name = "m_Plopper";
            this.m_Plopper.Size = new System.Drawing.Size(228, 380);
            this.m_Plopper.TabIndex = 0;
            // 
            // m_TerrainPaintTool
            // 
            this.m_TerrainPaintTool.BackColor = System.Drawing.Color.Silver;
            this.m_TerrainPaintTool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TerrainPaintTool.Location = new System.Drawing.Point(3, 3);
            this.m_TerrainPaintTool.Name = "m_TerrainPaintTool";
            this.m_TerrainPaintTool.Size = new System.Drawing.Size(222, 374);
            this.m_TerrainPaintTool.TabIndex = 0;
            // 
            // m_RiverEditor
            // 
            this.m_RiverEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RiverEditor.Location = new System.Drawing.Point(0, 0);
            this.m_RiverEditor.Name = "m_RiverEditor";
            this.m_RiverEditor.Size = new System.Drawing.Size(228, 380);
            this.m_RiverEditor.TabIndex = 0;
            // 
            // m_ContinentTypeEditor
            // 
            this.m_ContinentTypeEditor.BackColor = System.Drawing.Color.Silver;
            this.m_ContinentTypeEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ContinentTypeEditor.Location = new System.Drawing.Point(0, 0);
            this.m_ContinentTypeEditor.Name = "m_ContinentTypeEditor";
            this.m_ContinentTypeEditor.Size = new System.Drawing.Size(228, 362);
            this.m_ContinentTypeEditor.TabIndex = 0;
            // 
            // m_UnitEditor
            // 
            this.m_UnitEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_UnitEditor.Location = new System.Drawing.Point(0, 0);
            this.m_UnitEditor.Name = "m_UnitEditor";
            this.m_UnitEditor.Size = new System.Drawing.Size(228, 362);
            this.m_UnitEditor.TabIndex = 0;
            // 
            // m_CityEditor
            // 
            this.m_CityEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_CityEditor.Location = new System.Drawing.Point(0, 0);
            this.m_CityEditor.Name = "m_CityEditor";
            this.m_CityEditor.Size = new System.Drawing.Size(228, 362);
            this.m_CityEditor.TabIndex = 0;
            // 
            // plotModDataEditor1
            // 
            this.plotModDataEditor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plotModDataEditor1.Location = new System.Drawing.Point(0, 0);
            this.plotModDataEditor1.Name = "plotModDataEditor1";
            this.plotModDataEditor1.Size = new System.Drawing.Size(228, 362);
            this.plotModDataEditor1.TabIndex = 0;
            // 
            // m_MiscMapTools
            // 
            this.m_MiscMapTools.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_MiscMapTools.Location = new System.Drawing.Point(0, 0);
            this.m_MiscMapTools.Name = "m_MiscMapTools";
            this.m_MiscMapTools.Size = new System.Drawing.Size(228, 362);
            this.m_MiscMapTools.TabIndex = 0;
            // 
            // MapTools
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_TabControl);
            this.Name = "MapTools";
            this.Size = new System.Drawing.Size(236, 406);
            this.m_TabControl.ResumeLayout(false);
            this.m_PlotEditorTab.ResumeLayout(false);
            this.m_PlopperTab.ResumeLayout(false);
            this.m_PaintTab.ResumeLayout(false);
            this.m_RiverTab.ResumeLayout(false);
            this.m_ContinentTab.ResumeLayout(false);
            this.m_UnitTab.ResumeLayout(false);
            this.m_CityTab.ResumeLayout(false);
            this.m_ModTab.ResumeLayout(false);
            this.m_MiscTab.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl m_TabControl;
        private System.Windows.Forms.TabPage m_PlotEditorTab;
        private System.Windows.Forms.TabPage m_PaintTab;
        private PlotEditor m_PlotEditor;
        private TerrainPainting m_TerrainPaintTool;
        private System.Windows.Forms.TabPage m_ContinentTab;
        private ContinentTypeEditor m_ContinentTypeEditor;
        private System.Windows.Forms.TabPage m_RiverTab;
        private RiverEditor m_RiverEditor;
        private System.Windows.Forms.TabPage m_PlopperTab;
        private Plopper m_Plopper;
        private System.Windows.Forms.TabPage m_UnitTab;
        private UnitEditor m_UnitEditor;
        private System.Windows.Forms.TabPage m_CityTab;
        private CityEditor m_CityEditor;
        private System.Windows.Forms.TabPage m_ModTab;
        private PlotModDataEditor plotModDataEditor1;
        private System.Windows.Forms.TabPage m_MiscTab;
        private MiscMapTools m_MiscMapTools;
    }
}
