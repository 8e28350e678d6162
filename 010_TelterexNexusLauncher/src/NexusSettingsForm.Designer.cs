namespace Telterex.Nexus.Launcher
{
    partial class NexusSettingsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NexusSettingsForm));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.butShowErrorLog = new System.Windows.Forms.ToolStripButton();
            this.splitterControl = new Telterex.Framework.SplitterControl();
            this.propertyGridEx = new Telterex.Framework.PropertyGridEx();
            this.exceptionLogControl = new Telterex.Framework.ExceptionLogControl();
            this.captionControl1 = new Telterex.Framework.CaptionControl();
            this.captionControl = new Telterex.Framework.CaptionControl();
            this.toolStrip.SuspendLayout();
            this.splitterControl.Panel1.SuspendLayout();
            this.splitterControl.Panel2.SuspendLayout();
            this.splitterControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.butShowErrorLog});
            this.toolStrip.Location = new System.Drawing.Point(0, 27);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.Size = new System.Drawing.Size(464, 25);
            this.toolStrip.TabIndex = 2;
            this.toolStrip.Text = "toolStrip";
            // 
            // butShowErrorLog
            // 
            this.butShowErrorLog.Image = global::Telterex.Nexus.Launcher.Properties.Resources.version_task;
            this.butShowErrorLog.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butShowErrorLog.Name = "butShowErrorLog";
            this.butShowErrorLog.Size = new System.Drawing.Size(75, 22);
            this.butShowErrorLog.Text = "Error Log";
            this.butShowErrorLog.ToolTipText = "Toggle Error Log";
            this.butShowErrorLog.Click += new System.EventHandler(this.butShowErrorLog_Click);
            // 
            // splitterControl
            // 
            this.splitterControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitterControl.Location = new System.Drawing.Point(0, 52);
            this.splitterControl.Name = "splitterControl";
            this.splitterControl.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitterControl.Panel1
            // 
            this.splitterControl.Panel1.Controls.Add(this.propertyGridEx);
            // 
            // splitterControl.Panel2
            // 
            this.splitterControl.Panel2.Controls.Add(this.exceptionLogControl);
            this.splitterControl.Panel2.Controls.Add(this.captionControl1);
            this.splitterControl.Panel2Collapsed = true;
            this.splitterControl.Size = new System.Drawing.Size(464, 433);
            this.splitterControl.SplitterDistance = 224;
            this.splitterControl.TabIndex = 3;
            // 
            // propertyGridEx
            // 
            this.propertyGridEx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridEx.Filter = "";
            this.propertyGridEx.LineColor = System.Drawing.SystemColors.Control;
            this.propertyGridEx.Location = new System.Drawing.Point(0, 0);
            this.propertyGridEx.Name = "propertyGridEx";
            this.propertyGridEx.ReadOnly = false;
            this.propertyGridEx.Size = new System.Drawing.Size(464, 433);
            this.propertyGridEx.TabIndex = 0;
            this.propertyGridEx.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGridEx_PropertyValueChanged);
            // 
            // exceptionLogControl
            // 
            this.exceptionLogControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.exceptionLogControl.Location = new System.Drawing.Point(0, 27);
            this.exceptionLogControl.Name = "exceptionLogControl";
            this.exceptionLogControl.Size = new System.Drawing.Size(464, 178);
            this.exceptionLogControl.TabIndex = 0;
            // 
            // captionControl1
            // 
            this.captionControl1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.captionControl1.Caption = "Error Log";
            this.captionControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.captionControl1.Image = global::Telterex.Nexus.Launcher.Properties.Resources.version_task;
            this.captionControl1.Location = new System.Drawing.Point(0, 0);
            this.captionControl1.Name = "captionControl1";
            this.captionControl1.Size = new System.Drawing.Size(464, 27);
            this.captionControl1.TabIndex = 1;
            this.captionControl1.Transparent = System.Drawing.Color.Magenta;
            // 
            // captionControl
            // 
            this.captionControl.BackColor = System.Drawing.SystemColors.ControlDark;
            this.captionControl.Caption = "";
            this.captionControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.captionControl.Image = null;
            this.captionControl.Location = new System.Drawing.Point(0, 0);
            this.captionControl.Name = "captionControl";
            this.captionControl.Size = new System.Drawing.Size(464, 27);
            this.captionControl.TabIndex = 1;
            this.captionControl.Transparent = System.Drawing.Color.Magenta;
            // 
            // NexusSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 485);
            this.Controls.Add(this.splitterControl);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.captionControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(238, 297);
            this.Name = "NexusSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Nexus Settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NexusSettingsForm_FormClosing);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.splitterControl.Panel1.ResumeLayout(false);
            this.splitterControl.Panel2.ResumeLayout(false);
            this.splitterControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Telterex.Framework.PropertyGridEx propertyGridEx;
        private Telterex.Framework.CaptionControl captionControl;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton butShowErrorLog;
        private Telterex.Framework.SplitterControl splitterControl;
        private Telterex.Framework.ExceptionLogControl exceptionLogControl;
        private Telterex.Framework.CaptionControl captionControl1;
    }
}
