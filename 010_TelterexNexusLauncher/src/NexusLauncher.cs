/*
 * Runs the launcher window. On load it registers shared services in Context, loads settings,
 * attaches each enabled category plugin, builds one tab per category filled with its module
 * buttons, and starts window messaging and command-line asset launching. On closing it lets
 * listeners cancel, stores the bounds when not docked, and saves settings and layout; once closed
 * it detaches the categories. The tab strip is owner-drawn: a hot-tracked tab index is kept from
 * mouse events, and a right-click menu opens the settings of the clicked category.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telterex.Framework;
using Telterex.Framework.FirePlace;
using System.IO;
using System.Xml.Serialization;
using Telterex.Nexus.Launcher.Properties;
using System.Drawing;

namespace Telterex.Nexus.Launcher
{
	partial class NexusLauncher : Form, INexusLauncher
	{
		#region	=============== Members ===============

		/// <summary>
		/// Index of the tab under the mouse, or -1 when there is none; tabControl_DrawItem draws
		/// this tab bold.
		/// </summary>
		int hotTrackTab = -1;
		/// <summary>
		/// Created on the first use of the settings menu and reused afterwards.
		/// </summary>
		NexusSettingsForm settingsForm;

		/// <summary>
		/// Null until load creates it, and WndProc skips it while it is null.
		/// </summary>
		WindowMessager Messager;

		#endregion

		#region	=============== Construction ===============

		public NexusLauncher()
		{
			InitializeComponent();
		}

		private void WindowMessager_RecievedMessage( object sender, WindowMessageRecievedArgs args )
		{
			this.LaunchTokenizedAsset( args.Message );
		}

		/// <summary>
		/// Launches the asset named by the second token, both for this process's command line and
		/// for text received through WindowMessager. Token 0 is skipped and any later tokens are
		/// ignored. Fewer than two tokens, or a blank second token, launches nothing.
		/// </summary>
		void LaunchTokenizedAsset( string args )
		{
			IList<string> tokens = Tokenizer.Tokenize( args );
			if ( tokens.Count > 1 && !StringHelper.IsNullEmptyOrWhiteSpace( tokens[1] ) )
			{
				IAssetManager assetManager = Context.Get<IAssetManager>();
				assetManager.LaunchAsset( tokens[1] );
			}
		}

		#endregion

		#region	=== Events ===

		public event FormClosingEventHandler NexusLauncherClosing;
		public event FormClosedEventHandler NexusLauncherClosed;
		public event EventHandler NexusSaveSettings;
		public event EventHandler NexusLoadSettings;
		public event EventHandler IdleProcess;

		#endregion

		#region	=== Properties ===

		public NexusContextEventArgs ContextEventArgs { get; private set; }
		public ListEvent<INexusCategory> Categories { get; private set; }
		public ListEvent<INexusModule> Modules { get; private set; }

		/// <summary>
		/// Appends the module's display name to the modules settings path; Path.Combine adds the
		/// separator, so a module shown as X gives the base path followed by \X.
		/// </summary>
		public string GetModuleSettingsRegkey( object module )
		{
			return Path.Combine( Properties.Resources.SettingsModulesRegPath, ReflectionHelper.GetDisplayName( module ) );
		}

		public Form MainForm
		{
			get { return this; }
		}

		#endregion

		#region	=============== Methods ===============

		/// <summary>
		/// Must run before anything calls Context.Get for these services; the launcher registers
		/// itself first, which lets other code reach it as Context.Get&lt;NexusLauncher&gt;. A
		/// failure in Available.Startup is only reported at Info level, and loading goes on.
		/// </summary>
		void RegisterContexts()
		{
			Context.Add( this );
			Context.Add( new AppBarHelper() );
			Context.Add( new NexusSettings() );
			Context.Add( new AssetManager() );
			Context.Add( new Telterex.Framework.Layout.LayoutManager() );
			Context.Add( new AssetTargetCollector() );
			Context.Add( new XmlObjectCreator() );
			Context.Add( new ValidatorSource() );
			Context.Add( new ValidatorRegistry() );
			Context.Add( new ProjectConfig() );
			Context.Add( new SourceControl() );

			try
			{
				Available.Startup( "Civilization5" );
			}
			catch ( Exception e )
			{
				ErrorHandling.Error( e, "Error establishing asset paths.", ErrorLevel.Info );
			}
		}

		void AttachCategories()
		{
			Categories = new ListEvent<INexusCategory>();

			// Plugins whose DisableCategoryAttribute has Disabled set are skipped; a plugin
			// without the attribute counts as enabled.
			foreach ( Type plugin in ContextEventArgs.CategoryFactory.Plugins )
			{
				DisableCategoryAttribute disabledAttribute = ReflectionHelper.GetAttribute<DisableCategoryAttribute>( plugin );
				if ( disabledAttribute == null || !disabledAttribute.Disabled )
				{
					INexusCategory category = null;
					try
					{
						category = Activator.CreateInstance( plugin ) as INexusCategory;
						// The category is added before OnNexusAttach, so it is already listed
						// during its own attach; if the attach throws, the catch removes it again.
						Categories.Add( category );

						category.OnNexusAttach( ContextEventArgs );
					}
					catch ( Exception e )
					{
						ErrorHandling.Error( e, "Unable to init Nexus category: " + plugin.GetDisplayName(), ErrorLevel.Info );

						if ( category != null )
						{
							Categories.Remove( category );
						}
					}
				}
			}
		}

		void DetatchCategories()
		{
			foreach ( INexusCategory category in Categories )
			{
				category.OnNexusDetach();
			}
		}

		/// <summary>
		/// Runs after AttachCategories. The first pass creates one tab per category and stores the
		/// category in Tag, which lets FindPanel map a category back to its panel in the second
		/// pass.
		/// </summary>
		void BuildModules()
		{
			Modules = new ListEvent<INexusModule>();

			// create containers
			foreach ( INexusCategory category in Categories )
			{
				FlowLayoutPanel panel = new FlowLayoutPanel();
				panel.Dock = DockStyle.Fill;
				panel.BackColor = Color.Black;

				TabPage page = new TabPage( category.GetDisplayName() );
				page.Controls.Add( panel );
				page.Tag = category;
				page.ToolTipText = category.GetDescription();

				this.tabControl.TabPages.Add( page );
			}

			// apply modules
			foreach ( INexusCategory category in Categories )
			{
				// Keyed by button text, so the buttons appear in text order whatever the factory
				// order is. A second button with the same text makes Add throw; the catch reports
				// it and skips that button, while the module stays in Modules.
				SortedList<string, ModuleButton> buttons = new SortedList<string, ModuleButton>();

				// this orders the modules by their module name
				foreach ( IMaker maker in category.ModuleFactory )
				{
					try
					{
						INexusModule module = (INexusModule)maker.Make();
						Modules.Add( module );

						ModuleButton button = module.Button;
						if ( button != null )
						{
							buttons.Add( button.Text, button );
						}
					}
					catch ( Exception e )
					{
						// Silent level: a failing maker loses only its own module, and the loop
						// continues.
						ErrorHandling.Error( e, string.Format( "Failed to create {0}", maker.Type.GetDisplayName() ), ErrorLevel.Silent );
					}
				}

				// add the buttons
				FlowLayoutPanel panel = FindPanel( category );
				foreach ( ModuleButton button in buttons.Values )
				{
					panel.Controls.Add( button );
				}
			}
		}

		/// <summary>
		/// Matches Tag by reference and returns the panel added as the page's first control, or
		/// null when no tab carries the category.
		/// </summary>
		FlowLayoutPanel FindPanel( INexusCategory category )
		{
			foreach ( TabPage page in this.tabControl.TabPages )
			{
				if ( page.Tag == category )
				{
					return page.Controls[0] as FlowLayoutPanel;
				}
			}
			return null;
		}

		/// <summary>
		/// Listeners get NexusSaveSettings before the settings object and the layout are written to
		/// the registry.
		/// </summary>
		void SaveSettings()
		{
			if ( NexusSaveSettings != null )
			{
				NexusSaveSettings( this, EventArgs.Empty );
			}

			RegistryObject.Save( Context.Get<NexusSettings>(), Properties.Resources.SettingsRegistryPath );
			Context.Get<Telterex.Framework.Layout.LayoutManager>().Save( Properties.Resources.SettingsRegistryPath + @"\Layout" );
		}

		/// <summary>
		/// Settings are loaded and applied before NexusLoadSettings fires, so listeners see the
		/// loaded values.
		/// </summary>
		void LoadSettings()
		{
			NexusSettings settings = Context.Get<NexusSettings>();
			RegistryObject.Load( settings, Properties.Resources.SettingsRegistryPath );
			settings.ApplySettings();

			if ( NexusLoadSettings != null )
			{
				NexusLoadSettings( this, EventArgs.Empty );
			}
		}

		/// <summary>
		/// A listener that sets e.Cancel stops the close before any settings are touched. The
		/// bounds are stored only when not docked, while NexusCategoryMain stores them only when
		/// docked.
		/// </summary>
		void NexusLauncher_FormClosing( object sender, FormClosingEventArgs e )
		{
			if ( NexusLauncherClosing != null )
			{
				NexusLauncherClosing( sender, e );

				if ( e.Cancel )
				{
					return;
				}
			}

			NexusSettings settings = Context.Get<NexusSettings>();
			if ( !settings.DockToWorkspace )
			{
				settings.LauncherLocation = this.Bounds;
			}

			SaveSettings();
		}

		void NexusLauncher_FormClosed( object sender, FormClosedEventArgs e )
		{
			if ( NexusLauncherClosed != null )
			{
				NexusLauncherClosed( sender, e );
			}

			// Categories are detached only after the Closed listeners have run.
			DetatchCategories();
		}

		/// <summary>
		/// Any text the instance messager receives is compared with this product's version string,
		/// and any difference shows a warning.
		/// </summary>
		void OnWindowMessage( object sender, WindowMessageRecievedArgs args )
		{
			if ( ApplicationHelper.ProductVersion != args.Message )
			{
				MessageBox.Show( "You are not running the latest stable version of Nexus.", "Warning" );
			}
		}

		public void BeginWait()
		{
			this.Cursor = Cursors.WaitCursor;
		}

		public void EndWait()
		{
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Returns the first category in attach order that is a T, or null when none is.
		/// </summary>
		public T GetCategory<T>() where T : class, INexusCategory
		{
			foreach ( INexusCategory category in Categories )
			{
				if ( category is T )
				{
					return (T)category;
				}
			}
			return null;
		}

		protected virtual void OnIdleProcess( EventArgs e )
		{
			if ( IdleProcess != null )
			{
				IdleProcess( this, e );
			}
		}

		/// <summary>
		/// Raises IdleProcess again and again until a window message is pending. Listeners
		/// therefore run continuously while the queue is empty, and input is handled as soon as it
		/// arrives.
		/// </summary>
		void Application_Idle( object sender, EventArgs e )
		{
			while ( !NativeMethods.MessagePending )
			{
				OnIdleProcess( EventArgs.Empty );
			}
		}

		#endregion

		#region	=============== Overrides ===============

		/// <summary>
		/// The instance messager gets the first chance at a message, then the static
		/// WindowMessager; a message that either one handles never reaches base.WndProc.
		/// </summary>
		protected override void WndProc( ref Message m )
		{
			if ( Messager != null )
			{
				if ( Messager.HandleWindowMessage( ref m ) )
				{
					return;
				}
			}

			if ( WindowMessager.ProcessWindowMessage( m ) )
			{
				return;
			}

			base.WndProc( ref m );
		}

		#endregion

		#region	=============== Event Implementations ===============

		/// <summary>
		/// Order matters here. Contexts come before ContextEventArgs and settings, categories come
		/// before modules, and the layout is restored only after the module tabs exist. The
		/// command-line asset is launched last, while the splash is still showing.
		/// </summary>
		private void NexusLauncher_Load( object sender, EventArgs e )
		{
			SplashScreen splash = new SplashScreen();
			splash.Message = "Initializing Nexus";
			splash.Show();
			splash.Refresh();

			RegisterContexts();
			ContextEventArgs = new NexusContextEventArgs( this );
			LoadSettings();
			Application.Idle += new EventHandler( Application_Idle );

			AttachCategories();
			BuildModules();

			// Start Nexus
			Messager = new WindowMessager( this.Handle );
			Messager.MessageRecieved += new WindowMessager.MessageRecievedListener( OnWindowMessage );
			// FindWindow returns IntPtr.Zero when no window has this title; the message is sent
			// with whatever handle comes back.
			IntPtr hwnd = NativeMethods.FindWindow( IntPtr.Zero, "MuyTelterex - Hidden Window" );
			Messager.SendMessage( hwnd, "Nexus" );

			Context.Get<Telterex.Framework.Layout.LayoutManager>().Restore( Properties.Resources.SettingsRegistryPath + @"\Layout" );

			// Text arriving through the static WindowMessager is treated like a command line and
			// handed to LaunchTokenizedAsset.
			WindowMessager.RecievedMessage += new WindowMessager.MessageRecievedListener( WindowMessager_RecievedMessage );

			LaunchTokenizedAsset( Environment.CommandLine );

			splash.Close();
		}

		private void tabControl_DrawItem( object sender, DrawItemEventArgs e )
		{
			Graphics g = e.Graphics;
			TabPage tabPage = this.tabControl.TabPages[e.Index];
			Rectangle tabRect = e.Bounds;

			tabRect.Inflate( -2, -2 );
			StringFormat stringFormat = new StringFormat();
			stringFormat.LineAlignment = StringAlignment.Center;
			stringFormat.Alignment = StringAlignment.Center;

			bool isSelected = ( e.State & DrawItemState.Selected ) != 0;
			// The selected tab and the hot-tracked tab get a bold font. Only the selected tab is
			// drawn black, the others gray, with the text centered in the tab's bounds.
			Font tabFont = isSelected || e.Index == this.hotTrackTab ? new Font( this.Font, FontStyle.Bold ) : this.Font;
			if ( isSelected )
			{
				g.DrawString( tabPage.Text, tabFont, Brushes.Black, e.Bounds, stringFormat );
				tabRect.Inflate( -2, -2 );
			}
			else
			{
				g.DrawString( tabPage.Text, tabFont, Brushes.Gray, e.Bounds, stringFormat );
			}
		}

		private int GetTabUnderCursor()
		{
			Point cursorPos = this.tabControl.PointToClient( Cursor.Position );
			for ( int i = 0; i < this.tabControl.TabPages.Count; i++ )
			{
				if ( this.tabControl.GetTabRect( i ).Contains( cursorPos ) )
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Repaints only when the hot tab changes: the old and the new tab rectangles are
		/// invalidated, and Update paints them at once. Leaving the tab strip normally gives -1,
		/// which clears the highlight.
		/// </summary>
		void UpdateHotTrackTab()
		{
			int hottab = GetTabUnderCursor();
			if ( hottab != this.hotTrackTab )
			{
				if ( this.hotTrackTab != -1 )
				{
					this.tabControl.Invalidate( this.tabControl.GetTabRect( this.hotTrackTab ) );
				}
				this.hotTrackTab = hottab;
				if ( this.hotTrackTab != -1 )
				{
					this.tabControl.Invalidate( this.tabControl.GetTabRect( this.hotTrackTab ) );
				}
				this.tabControl.Update();
			}
		}

		private void tabControl_MouseEnter( object sender, EventArgs e )
		{
			UpdateHotTrackTab();
		}

		private void tabControl_MouseLeave( object sender, EventArgs e )
		{
			UpdateHotTrackTab();
		}

		private void tabControl_MouseMove( object sender, MouseEventArgs e )
		{
			UpdateHotTrackTab();
		}

		private void menuCategorySettings_Click( object sender, EventArgs e )
		{
			if ( settingsForm == null )
			{
				settingsForm = new NexusSettingsForm();
			}

			// The tab's Tag holds the category set in BuildModules. tabControl_MouseUp selects the
			// right-clicked tab before showing the menu, so this is the category that was clicked.
			this.settingsForm.SelectedObject( tabControl.SelectedTab.Tag );
		}

		private void tabControl_MouseUp( object sender, MouseEventArgs e )
		{
			// A right click that misses every tab shows no menu.
			if ( e.Button == MouseButtons.Right )
			{
				int tabindex = GetTabUnderCursor();
				if ( tabindex != -1 )
				{
					this.tabControl.SelectedIndex = tabindex;
					menuCategory.Show( Cursor.Position );
				}
			}
		}

		#endregion

		#region	=============== Nested Types ===============

		class AssetTargetCollector : IAssetTargetCollector
		{
			public AssetTargetCollector()
			{
			}

			/// <summary>
			/// The Context lookups happen lazily, on enumeration rather than at construction. All
			/// asset providers are yielded first, then all viewers.
			/// </summary>
			public IEnumerable<IAssetTarget> AssetTargets
			{
				get
				{
					IAssetManager assetManager = Context.Get<IAssetManager>();
					foreach ( IAssetProvider provider in assetManager.Assets )
					{
						yield return provider;
					}

					IAssetViewerManager viewerManager = Context.Get<IAssetViewerManager>();
					foreach ( IAssetViewerProvider viewer in viewerManager.AssetViewers )
					{
						yield return viewer;
					}
				}
			}
		}

		enum EnableFilter
		{
			All = 0,
			GameRequirement = 1,
		}

		#endregion
	}
}
