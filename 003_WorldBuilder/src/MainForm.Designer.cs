using WorldBuilderEngine;

namespace WorldBuilder
{
    partial class MainForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.tmrTitleStatus = new System.Windows.Forms.Timer(this.components);
            this.m_Screen = new Telterex.Framework.SwapPanel();
            this.SuspendLayout();
            // 
            // tmrTitleStatus
            // 
            this.tmrTitleStatus.Tick += new System.EventHandler(this.tmrTitleStatus_Tick);
            // 
            // m_Screen
            // 
            this.m_Screen.Content = null;
            this.m_Screen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Screen.Location = new System.Drawing.Point(0, 0);
            this.m_Screen.Name = "m_Screen";
            this.m_Screen.Size = new System.Drawing.Size(984, 589);
            this.m_Screen.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(984, 589);
            this.Controls.Add(this.m_Screen);
            this.ForeColor = System.Drawing.Color.Black;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Sid Meier\'s Civilization V World Builder";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.ResumeLayout(false);

        }

        #endregion

        private Telterex.Framework.SwapPanel m_Screen;
        private System.Windows.Forms.Timer tmrTitleStatus;


    }
}
