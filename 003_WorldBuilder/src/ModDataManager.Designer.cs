namespace WorldBuilder
{
    partial class ModDataManager
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_grpPlotData = new System.Windows.Forms.GroupBox();
            this.m_PlotFormatEditor = new WorldBuilder.ModDataEditor();
            this.m_grpGlobalsFormat = new System.Windows.Forms.GroupBox();
            this.m_GlobalsFormatEditor = new WorldBuilder.ModDataEditor();
            this.m_grpGlobals = new System.Windows.Forms.GroupBox();
            this.m_Globals = new System.Windows.Forms.PropertyGrid();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_grpPlotData.SuspendLayout();
            this.m_grpGlobalsFormat.SuspendLayout();
            this.m_grpGlobals.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_grpPlotData
            // 
            this.m_grpPlotData.Controls.Add(this.m_PlotFormatEditor);
            this.m_grpPlotData.Location = new System.Drawing.Point(12, 12);
            this.m_grpPlotData.Name = "m_grpPlotData";
            this.m_grpPlotData.Size = new System.Drawing.Size(263, 306);
            this.m_grpPlotData.TabIndex = 1;
            this.m_grpPlotData.TabStop = false;
            this.m_grpPlotData.Text = "Plot Data Format";
            // 
            // m_PlotFormatEditor
            // 
            this.m_PlotFormatEditor.Location = new System.Drawing.Point(6, 19);
            this.m_PlotFormatEditor.ModData = null;
            this.m_PlotFormatEditor.Name = "m_PlotFormatEditor";
            this.m_PlotFormatEditor.Size = new System.Drawing.Size(250, 281);
            this.m_PlotFormatEditor.TabIndex = 0;
            // 
            // m_grpGlobalsFormat
            // 
            this.m_grpGlobalsFormat.Controls.Add(this.m_GlobalsFormatEditor);
            this.m_grpGlobalsFormat.Location = new System.Drawing.Point(281, 12);
            this.m_grpGlobalsFormat.Name = "m_grpGlobalsFormat";
            this.m_grpGlobalsFormat.Size = new System.Drawing.Size(263, 306);
            this.m_grpGlobalsFormat.TabIndex = 2;
            this.m_grpGlobalsFormat.TabStop = false;
            this.m_grpGlobalsFormat.Text = "Global Data Format";
            // 
            // m_GlobalsFormatEditor
            // 
            this.m_GlobalsFormatEditor.Location = new System.Drawing.Point(6, 19);
            this.m_GlobalsFormatEditor.ModData = null;
            this.m_GlobalsFormatEditor.Name = "m_GlobalsFormatEditor";
            this.m_GlobalsFormatEditor.Size = new System.Drawing.Size(250, 281);
            this.m_GlobalsFormatEditor.TabIndex = 1;
            this.m_GlobalsFormatEditor.FormatEdited += new System.EventHandler(this.m_GlobalsFormatEditor_FormatEdited);
            // 
            // m_grpGlobals
            // 
            this.m_grpGlobals.Controls.Add(this.m_Globals);
            this.m_grpGlobals.Location = new System.Drawing.Point(550, 12);
            this.m_grpGlobals.Name = "m_grpGlobals";
            this.m_grpGlobals.Size = new System.Drawing.Size(263, 306);
            this.m_grpGlobals.TabIndex = 3;
            this.m_grpGlobals.TabStop = false;
            this.m_grpGlobals.Text = "Map Globals";
            // 
            // m_Globals
            // 
            this.m_Globals.HelpVisible = false;
            this.m_Globals.Location = new System.Drawing.Point(17, 23);
            this.m_Globals.Name = "m_Globals";
            this.m_Globals.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            this.m_Globals.Size = new System.Drawing.Size(234, 276);
            this.m_Globals.TabIndex = 0;
            this.m_Globals.ToolbarVisible = false;
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(754, 326);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(60, 28);
            this.m_btnCancel.TabIndex = 8;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // m_btnOK
            // 
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.Location = new System.Drawing.Point(688, 326);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(60, 28);
            this.m_btnOK.TabIndex = 7;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            // 
            // ModDataManager
            // 
            this.AcceptButton = this.m_btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(828, 366);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_grpGlobals);
            this.Controls.Add(this.m_grpGlobalsFormat);
            this.Controls.Add(this.m_grpPlotData);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModDataManager";
            this.ShowIcon = false;
            this.Text = "Mod Data Manager";
            this.m_grpPlotData.ResumeLayout(false);
            this.m_grpGlobalsFormat.ResumeLayout(false);
            this.m_grpGlobals.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox m_grpPlotData;
        private System.Windows.Forms.GroupBox m_grpGlobalsFormat;
        private System.Windows.Forms.GroupBox m_grpGlobals;
        private ModDataEditor m_PlotFormatEditor;
        private ModDataEditor m_GlobalsFormatEditor;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.PropertyGrid m_Globals;
    }
}
