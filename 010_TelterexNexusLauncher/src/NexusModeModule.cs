/*
 * A base module whose button opens a client of a given mode type in the category's NexusFramework,
 * with a splash screen shown while clients load. Setting Category requires an
 * INexusFrameworkProvider and subscribes to the framework's connection events, so the button is
 * enabled only while the game is connected. A pending-client counter goes up on each click and
 * down on each created mode, and decides when the splash is hidden. Shutdown, crash or a lost
 * connection disables the button and clears the counter.
 */
using System;

using Telterex.Framework;
using Telterex.Framework.FirePlace;
using System.Windows.Forms;

namespace Telterex.Nexus.Launcher
{
    public abstract class NexusModeModule : INexusModule
    {
        #region INexusModule Members

		public ModuleButton Button { get; private set; }
		public Type NexusModeType { get; private set; }

		INexusCategory category;
		/// <summary>
		/// Throws unless the category provides a framework; otherwise the button starts in the
		/// framework's current connection state.
		/// </summary>
		public INexusCategory Category
		{
			get
			{
				return this.category;
			}
			set
			{
				this.category = value;

				if ( !( this.category is INexusFrameworkProvider ) )
				{
					throw new Exception( "NexusModeModule categories must implement INexusFrameworkProvider" );
				}

				INexusFrameworkProvider provider = (INexusFrameworkProvider)this.category;

				NexusFramework nexus = provider.NexusFramework;
				nexus.GameShutdown += new System.EventHandler( OnGameShutdown );
				nexus.GameCrashed += new System.EventHandler(OnGameShutdown);
				nexus.ConnectionLost += new System.EventHandler(OnGameShutdown);
				nexus.ConnectionEstablished += new System.EventHandler(OnConnected);

				this.Button.Enabled = nexus.GameConnected;
			}
		}

		/// <summary>
		/// m_SplashScreen is created by its field initializer before this body runs, so it can
		/// already take the button's image and text here.
		/// </summary>
		public NexusModeModule( Type nexusModeType )
		{
			NexusModeType = nexusModeType;

			this.Button = new ModuleButton( this, nexusModeType );
			this.Button.Enabled = false;

			m_SplashScreen.CaptionImage = Button.Image;
			m_SplashScreen.Message = "Loading " + Button.Text;
		}

		public NexusFramework NexusFramework
		{
			get
			{
				INexusFrameworkProvider fxProvider = (INexusFrameworkProvider)this.category;
				return fxProvider.NexusFramework;
			}
		}

		public void OnClickedModule()
		{
            if ( ReflectionHelper.IsType<INexusMode>( NexusModeType ) )
            {
				string message;
				// On refusal, the framework's message is shown and no client is added and no
				// splash is shown.
				if (!this.NexusFramework.CanAddClient( NexusModeType, out message ))
				{
					MessageBox.Show( message, "Cannot Add Client" );
					return;
				}

				// keep track of pending splash screens and show them.
				INexusClientHandle handle = this.NexusFramework.AddClient( NexusModeType );
				handle.ModeCreated += new NexusFramework.ModeCreatedHandler( OnModeCreated );
				((INexusClient)handle).AddUtility( typeof( MessageBoxNexusUtility ) );
				((INexusClient)handle).AddUtility( typeof( PerforceUtility ) );

				// Example: two clicks raise the count to 2; the splash stays up after the first
				// mode is created and hides after the second.
				m_uiSplashCount ++;

				if ( !m_SplashScreen.Visible )
				{
					m_SplashScreen.Show();
				}
            }
            else
            {
                MessageBox.Show( "NexusModeModule requires a INexusMode type!" );
            }
		}

		#endregion
		#region Private Members

		void OnModeCreated(object sender, NexusFrameworkEventArgs e)
		{
			m_uiSplashCount --;

			// hide the splash screen once no clients are pending
			if (m_uiSplashCount == 0)
			{
				m_SplashScreen.Hide();
			}
		}

		void OnGameShutdown( object sender, System.EventArgs e )
		{
			// Shutdown, crash and a lost connection all land here; the pending count is cleared,
			// so no later mode keeps the splash open.
			this.Button.Enabled = false;

			// splash screen might be active
			m_uiSplashCount = 0;
			if (m_SplashScreen.Visible == true)
			{
				m_SplashScreen.Hide();
			}
		}

		void OnConnected( object sender, System.EventArgs e )
		{
			this.Button.Enabled = true;
		}

		#endregion
		#region Member Variables

		private SplashScreen				m_SplashScreen		= new SplashScreen();			///< The splash screen to lock user UI while the mode is loading.
		private uint						m_uiSplashCount		= 0; // how many clients are pending to be splashed

		#endregion
    }
}
