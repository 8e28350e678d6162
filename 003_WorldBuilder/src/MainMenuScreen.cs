/*
 * Shows a full-size startup screen with a centered black panel that holds a logo and a hosted WPF
 * menu. Choices made in the WPF menu are passed on through this control's own OptionSelected
 * delegate. The panel is centered once at construction and again on every Resize, so it stays in
 * the middle as the screen changes size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WorldBuilder
{
	/////////////////////////////////////////////////////////////////////////////
	// MainMenuScreen - Main menu screen shown on startup.
	/////////////////////////////////////////////////////////////////////////////
	public class MainMenuScreen : UserControl
	{
		/////////////////////////////////////////////////////////////////////////
		// Public definitions and delegates
		public enum Option
		{
			NewMap,
			LoadMap,
			Mods
		}
		//
		public delegate void OptionSelectedListener( Option eSelection );
		/////////////////////////////////////////////////////////////////////////
		// Public member variables
		public OptionSelectedListener OptionSelected;
		
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeComponent( )
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( MainMenuScreen ) );
			this.m_MenuPanel = new System.Windows.Forms.Panel();
			this.m_WorldBuilderLogo = new System.Windows.Forms.PictureBox();
			this.m_WPFMenuHost = new System.Windows.Forms.Integration.ElementHost();
			this.m_WPFMenu = new WorldBuilder.MainMenu();
			this.m_MenuPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_WorldBuilderLogo)).BeginInit();
			this.SuspendLayout();
			// 
			// m_MenuPanel
			// 
			this.m_MenuPanel.BackColor = System.Drawing.Color.Black;
			this.m_MenuPanel.Controls.Add( this.m_WorldBuilderLogo );
			this.m_MenuPanel.Controls.Add( this.m_WPFMenuHost );
			this.m_MenuPanel.Location = new System.Drawing.Point( 266, 254 );
			this.m_MenuPanel.Name = "m_MenuPanel";
			this.m_MenuPanel.Size = new System.Drawing.Size( 490, 412 );
			this.m_MenuPanel.TabIndex = 5;
			// 
			// m_WorldBuilderLogo
			// 
			this.m_WorldBuilderLogo.BackColor = System.Drawing.Color.Transparent;
			this.m_WorldBuilderLogo.BackgroundImage = ((System.Drawing.Image)( resources.GetObject( "m_WorldBuilderLogo.BackgroundImage" ) ));
			this.m_WorldBuilderLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.m_WorldBuilderLogo.Location = new System.Drawing.Point( 27, 17 );
			this.m_WorldBuilderLogo.Name = "m_WorldBuilderLogo";
			this.m_WorldBuilderLogo.Size = new System.Drawing.Size( 429, 226 );
			this.m_WorldBuilderLogo.TabIndex = 5;
			this.m_WorldBuilderLogo.TabStop = false;
			// 
			// m_WPFMenuHost
			// 
			this.m_WPFMenuHost.BackColor = System.Drawing.Color.Transparent;
			this.m_WPFMenuHost.BackColorTransparent = true;
			this.m_WPFMenuHost.Location = new System.Drawing.Point( 29, 249 );
			this.m_WPFMenuHost.Name = "m_WPFMenuHost";
			this.m_WPFMenuHost.Size = new System.Drawing.Size( 429, 146 );
			this.m_WPFMenuHost.TabIndex = 4;
			this.m_WPFMenuHost.Child = this.m_WPFMenu;
			// 
			// MainMenuScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.BackgroundImage = ((System.Drawing.Image)( resources.GetObject( "$this.BackgroundImage" ) ));
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.Controls.Add( this.m_MenuPanel );
			this.DoubleBuffered = true;
			this.Name = "MainMenuScreen";
			this.Size = new System.Drawing.Size( 999, 815 );
			this.Resize += new System.EventHandler( this.MainMenuScreen_Resize );
			this.m_MenuPanel.ResumeLayout( false );
			((System.ComponentModel.ISupportInitialize)(this.m_WorldBuilderLogo)).EndInit();
			this.ResumeLayout( false );

		}

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Integration.ElementHost m_WPFMenuHost;
		private WorldBuilder.MainMenu m_WPFMenu;
		private System.Windows.Forms.Panel m_MenuPanel;
		private System.Windows.Forms.PictureBox m_WorldBuilderLogo;

		#endregion
		public MainMenuScreen()
		{
			InitializeComponent();
			CenterMenu();
			// Subscribing here, after InitializeComponent, is needed because m_WPFMenu only exists
			// from that call on.
			m_WPFMenu.OptionSelected += new MainMenuScreen.OptionSelectedListener( WPFMenu_OptionSelected );
			// Alpha 100 of 255 turns the designer's opaque black into a translucent black over the
			// background image.
			m_MenuPanel.BackColor = Color.FromArgb( 100, 0, 0, 0 );
		}
		//
		private void WPFMenu_OptionSelected( MainMenuScreen.Option eSelection )
		{
			// With no listener attached, the selection is dropped silently.
			if( OptionSelected != null )
			{
				OptionSelected( eSelection );
			}
		}
		//
		private void CenterMenu()
		{
			// Integer halving: a width of 999 and a panel width of 490 give 499 - 245 = 254.
			m_MenuPanel.Left = this.Width/2-m_MenuPanel.Width/2;
			m_MenuPanel.Top = this.Height/2-m_MenuPanel.Height/2;
		}
		//
		private void MainMenuScreen_Resize( object sender, EventArgs e )
		{
			CenterMenu();
		}
	}
}
