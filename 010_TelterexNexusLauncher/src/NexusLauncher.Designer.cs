namespace Telterex.Nexus.Launcher
{
	partial class NexusLauncher
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( NexusLauncher ) );
			this.tabControl = new System.Windows.Forms.TabControl();
			this.menuCategory = new System.Windows.Forms.ContextMenuStrip( this.components );
			this.menuCategorySettings = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCategory.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.tabControl.ItemSize = new System.Drawing.Size( 100, 24 );
			this.tabControl.Location = new System.Drawing.Point( 0, 0 );
			this.tabControl.Multiline = true;
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.ShowToolTips = true;
			this.tabControl.Size = new System.Drawing.Size( 429, 167 );
			this.tabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.tabControl.TabIndex = 0;
			this.tabControl.MouseLeave += new System.EventHandler( this.tabControl_MouseLeave );
			this.tabControl.MouseMove += new System.Windows.Forms.MouseEventHandler( this.tabControl_MouseMove );
			this.tabControl.DrawItem += new System.Windows.Forms.DrawItemEventHandler( this.tabControl_DrawItem );
			this.tabControl.MouseUp += new System.Windows.Forms.MouseEventHandler( this.tabControl_MouseUp );
			this.tabControl.MouseEnter += new System.EventHandler( this.tabControl_MouseEnter );
			// 
			// menuCategory
			// 
			this.menuCategory.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
			this.menuCategorySettings} );
			this.menuCategory.Name = "menuCategory";
			this.menuCategory.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.menuCategory.Size = new System.Drawing.Size( 126, 26 );
			// 
			// menuCategorySettings
			// 
			this.menuCategorySettings.Name = "menuCategorySettings";
			this.menuCategorySettings.Size = new System.Drawing.Size( 125, 22 );
			this.menuCategorySettings.Text = "Settings...";
			this.menuCategorySettings.Click += new System.EventHandler( this.menuCategorySettings_Click );
			// 
			// NexusLauncher
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size( 429, 167 );
			this.Controls.Add( this.tabControl );
			this.ForeColor = System.Drawing.Color.White;
			this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
			this.MaximumSize = new System.Drawing.Size( 1920, 1200 );
			this.MinimumSize = new System.Drawing.Size( 445, 203 );
			this.Name = "NexusLauncher";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Nexus";
			this.Load += new System.EventHandler( this.NexusLauncher_Load );
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.NexusLauncher_FormClosed );
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.NexusLauncher_FormClosing );
			this.menuCategory.ResumeLayout( false );
			this.ResumeLayout( false );
		}

		#endregion

		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.ContextMenuStrip menuCategory;
		private System.Windows.Forms.ToolStripMenuItem menuCategorySettings;
	}
}
