/*
 * Public entry point that ties one Game process, one Connection and one ClientManager together.
 * The game-launching Init overloads shut down any previous session and then build those three
 * parts in that order, since the manager subscribes to the new connection. They then configure and
 * launch the game and open the connection. Init(Control) builds only the connection and the
 * manager. AddClient applies CanAddClient's launch rules from NexusRequirementAttribute before
 * creating a client. Crash and connection-lost handlers reset all clients, and Shutdown tears
 * everything down and nulls the parts, after which IP, Port and BackgroundProcessName can be
 * changed again.
 */
using System;
using System.Net;
using System.Windows.Forms;
using Telterex.Framework;

namespace Telterex.Nexus
{
    /// <summary>
    /// Carries whether a mode was created and its client handle; it is the argument type of
    /// ModeCreatedHandler.
    /// </summary>
    public class NexusFrameworkEventArgs : EventArgs
    {
        public NexusFrameworkEventArgs(bool success, INexusClientHandle client)
        {
            Success = success;
            Client = client;
        }
        public bool Success
        {
            get;
            private set;
        }
        public INexusClientHandle Client
        {
            get;
            private set;
        }
    }

    public class NexusFramework
    {
        /// <summary>
        /// The values sit at the top of the ushort range, counting down from 0xFFFF.
        /// </summary>
        public enum EBuiltInMessageType : ushort
        {
            CreateClient = 0xFFFF,
            DestroyClient = 0xFFFE,
            CreateModeFailed = 0xFFFD
        }

        private string m_sGameBuild;

        private IPAddress m_IP = IPAddress.Parse("127.0.0.1");
        /// <summary>
        /// Defaults that IP and Port can change only while no Connection exists.
        /// </summary>
        private int m_iPort = 4319;

        public event EventHandler ConnectionEstablished;
        public event EventHandler ConnectionLost;
        public event EventHandler GameLaunched;
        public event EventHandler GameShutdown;
        public event EventHandler GameCrashed;

        public delegate void GameBuildChangedHandler(object sender, NexusGameBuildChangedEventArgs e);
        public event GameBuildChangedHandler GameBuildChanged;
        public delegate void ModeCreatedHandler(object sender, NexusFrameworkEventArgs e);

        private Game m_Game;
        private ClientManager m_ClientManager;

        private string m_sBackgroundProcessName = string.Empty;
        private bool m_bWatchForCrashes = true;

        /// <summary>
        /// True from any Init until Shutdown, whether or not a game is running or the connection is
        /// up.
        /// </summary>
        public bool Running
        {
            get
            {
                return (Connection != null);
            }
        }

        public string GameBuild
        {
            get
            {
                return m_sGameBuild;
            }

            // Raises GameBuildChanged synchronously on every set, even when the value is
            // unchanged.
            private set
            {
                m_sGameBuild = value;
                GameBuildChangedHandler handler = GameBuildChanged;
                if (handler != null)
                {
                    handler(this, new NexusGameBuildChangedEventArgs(m_sGameBuild, this));
                }
            }
        }

        public string WorkingDirectory
        {
            get;
            private set;
        }

        public string BackgroundProcessName
        {
            get
            {
               return m_sBackgroundProcessName;
            }

            // Must be set before Init, which copies it into the new Game; it becomes settable
            // again once Shutdown clears m_Game.
            set
            {
                if (m_Game != null)
                      throw new Exception("Cannot change background process name after init.");
                
                m_sBackgroundProcessName = value;
                
            }
        }

        public IPAddress IP
        {
            get
            {
                return m_IP;
            }
            
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("IP Address cannot be null");
                }

                if (Connection != null)
                {
                    throw new InvalidOperationException("Cannot change IP after init");
                }

                m_IP = value;
            }
        }

        public int Port
        {
            get
            {
                return m_iPort;
            }
            
            set
            {
                if (Connection != null)
                {    
                    throw new InvalidOperationException("Cannot change port after init.");
                }
                
                m_iPort = value;
                
            }
        }
        /// <summary>
        /// Always false after Init(Control), which creates no Game.
        /// </summary>
        public bool GameRunning
        {
            get
            {
                return m_Game != null && m_Game.Running;
            }
        }

        public bool GameConnected
        {
            get
            {
                return GameRunning && Connection != null && Connection.Connected;
            }
        }

        public bool Connected
        {
            get
            {
                return Connection != null && Connection.Connected;
            }
        }

        public bool WatchForCrashes 
        {
            get
            {
                return m_bWatchForCrashes;
            }
            set
            {
                m_bWatchForCrashes = value;
                if (m_Game != null)
                {
                    m_Game.WatchForCrashes = m_bWatchForCrashes;
                }
            }
        }
        internal Connection Connection
        {
            get;
            private set;
        }

        public void Init(string sExecutable, string sWorkingDir, Control ctrlInvokeTarget)
        {    
            Init(sExecutable, string.Empty, sWorkingDir, ctrlInvokeTarget);
        }

        public void Init(string sExecutable, string additionalArguments, string sWorkingDir, Control ctrlInvokeTarget)
        {
            // Closes any previous session first, so its clients, connection and game are released
            // before new ones are made.
            if (Running)
            {
                Shutdown();
            }

            GameBuild = sExecutable;
            WorkingDirectory = sWorkingDir;

            m_Game = new Game();
            // Created before the ClientManager, whose constructor subscribes to this connection.
            Connection = new Connection(ctrlInvokeTarget, new IPEndPoint(m_IP, m_iPort));
            m_ClientManager = new ClientManager(this);

            m_Game.Executable       = sExecutable;
            m_Game.WorkingDirectory = sWorkingDir;
            // For example, empty additionalArguments and the default port give " -Nexus 4319".
            m_Game.Arguments        = additionalArguments + " -Nexus " + m_iPort.ToString();
            m_Game.InvokeTarget     = ctrlInvokeTarget;
            m_Game.BackgroundProcessName = BackgroundProcessName;
            m_Game.WatchForCrashes = WatchForCrashes;

            m_Game.GameCrashed             += new EventHandler(OnGameCrashed);
            Connection.ConnectionEstablished += new EventHandler(OnConnectionEstablished);
            Connection.ConnectionLost        += new EventHandler(OnConnectionLost);

            LaunchGame();
        }

        /// <summary>
        /// Works like Init, but empties Executable, WorkingDirectory and Arguments so that
        /// Game.Launch takes its Url path.
        /// </summary>
        public void InitFromUrl(string url, Control ctrlInvokeTarget)
        {
            if (Running)
            {
                Shutdown();
            }

            GameBuild = url;
            WorkingDirectory = string.Empty;

            m_Game = new Game();
            Connection = new Connection(ctrlInvokeTarget, new IPEndPoint(m_IP, m_iPort));
            m_ClientManager = new ClientManager(this);

            m_Game.Url = url;
            m_Game.Executable = string.Empty;
            m_Game.WorkingDirectory = string.Empty;
            m_Game.Arguments = string.Empty;
            m_Game.InvokeTarget = ctrlInvokeTarget;
            m_Game.BackgroundProcessName = BackgroundProcessName;
            m_Game.WatchForCrashes = WatchForCrashes;

            m_Game.GameCrashed += new EventHandler(OnGameCrashed);
            Connection.ConnectionEstablished += new EventHandler(OnConnectionEstablished);
            Connection.ConnectionLost += new EventHandler(OnConnectionLost);

            LaunchGame();
        }
        /// <summary>
        /// For a game started elsewhere: no Game is created, so GameRunning stays false and
        /// OnConnectionLost always resets.
        /// </summary>
        public void Init(Control ctrlInvokeTarget)
        {
            if (Running)
            {
                Shutdown();
            }

            Connection = new Connection(ctrlInvokeTarget, new IPEndPoint(m_IP, m_iPort));
            m_ClientManager = new ClientManager(this);

            Connection.ConnectionEstablished += new EventHandler(OnConnectionEstablished);
            Connection.ConnectionLost += new EventHandler(OnConnectionLost);

            Connection.OpenConnection();
        }

        public void ResetGame()
        {
            ShutdownGame();
            LaunchGame();
        }
        public void ResetGame(string sExecutable, string sWorkingDir)
        {
            // ShutdownGame waits until the game has stopped, so the Executable and
            // WorkingDirectory setters below do not restart it; LaunchGame then starts it with the
            // new paths. GameBuild changes even when there is no Game.
            ShutdownGame();

            GameBuild = sExecutable;
            
            if(m_Game != null)
            {
                m_Game.Executable       = sExecutable;
                m_Game.WorkingDirectory = sWorkingDir;
            }

            LaunchGame();

        }

        /// <summary>
        /// Stops the game, then closes the connection, then resets any remaining clients. Invoke
        /// targets are cleared first so that no late event reaches the control. Each step checks
        /// for null, so a second call does nothing.
        /// </summary>
        public void Shutdown()
        {
            if (m_Game != null)
            {
                ShutdownGame();
                m_Game.InvokeTarget = null;
            }
            if (Connection != null)
            {
                Connection.InvokeTarget = null;
                Connection.CloseConnection();
            }

            if (m_ClientManager != null)
            {
                m_ClientManager.Reset();
            }

            m_Game = null;
            Connection = null;
            m_ClientManager = null;
        }

        public INexusClientHandle AddClient(INexusMode mode)
        {
            string sReason;
            // Throws with the reason from CanAddClient; before Init this is the "not connected"
            // reason, not a null reference.
            if (!CanAddClient(mode != null ? mode.GetType() : null, out sReason))
            {
                string sName = "Nexus Client";
                if (mode != null)
                {
                    sName = ReflectionHelper.GetDisplayName(mode.GetType());
                }

                throw new Exception("Cannot open \"" + sName + "\": " + sReason);
            }
            return m_ClientManager.AddClient(mode);
        }

        public INexusClientHandle AddClient(Type modeType)
        {
            string sReason;
            if (!CanAddClient(modeType, out sReason))
            {
                string sName = "Nexus Client";
                if (modeType != null)
                {
                    sName = ReflectionHelper.GetDisplayName(modeType);
                }

                throw new Exception("Cannot open \"" + sName + "\": " + sReason);
            }
            return m_ClientManager.AddClient(modeType);
        }

        /// <summary>
        /// Checks the connection first, then the mode type, then the launch rules, which apply only
        /// to types with NexusRequirementAttribute. For example, a GameExclusive mode fails while
        /// any client is open, a Unique mode fails when one of its type is already open, and any
        /// attributed mode fails while a GameExclusive client is open. Types without the attribute
        /// pass once connected.
        /// </summary>
        public bool CanAddClient(Type modeType, out string sReason)
        {
            sReason = string.Empty;
            if(!Connected)
            {
                sReason = "Nexus is not connected to the game.";
                return false;
            }
            
            if (modeType == null || !ReflectionHelper.IsType<INexusMode>(modeType))
            {
                sReason = "This is not a nexus mode";
                return false;
            }  
          
            NexusRequirementAttribute req = ReflectionHelper.GetAttribute<NexusRequirementAttribute>(modeType);

            if (req != null)
            {
                string modeTypeName = ReflectionHelper.GetDisplayName(modeType);
                if (ContainsClient(modeType) && (req.Launch == NexusLaunch.Unique || req.Launch == NexusLaunch.GameExclusive))
                {
                        sReason = "Only one " + modeTypeName + " can be open at a time.";
                        return false;
                }

                if (req.Launch == NexusLaunch.GameExclusive && m_ClientManager.GameInUse)
                {
                    sReason = modeTypeName + " is an exclusive mode that cannot run while other modes are using the game.  Please shutdown these other modes first";
                    return false;
                }


                if (m_ClientManager.GameInExclusiveUse)
                {
                    string sExlcusiveTypeName = ReflectionHelper.GetDisplayName(m_ClientManager.GetGameExclusiveClient().ModeType);
                    sReason = modeTypeName + " requires the game but the game is already in exclusive use by the " + sExlcusiveTypeName + ".  You must close the " + sExlcusiveTypeName + " before opening a " + modeTypeName;
                    return false;
                }

            }

            sReason = string.Empty;
            return true;
        }

        public void RemoveClient(INexusClientHandle client)
        {
            if (m_ClientManager != null)
            {
                m_ClientManager.RemoveClient(client);
            }
        }

        public bool ContainsClient(Type modeType)
        {
            return m_ClientManager.ContainsClient(modeType);
        }

        public INexusClientHandle[] FindClients(Type modeType)
        {
            return m_ClientManager.FindClients(modeType);
        }

        /// <summary>
        /// Game.Launch's result is ignored: the connection is opened and GameLaunched is raised
        /// even if the launch failed.
        /// </summary>
        private void LaunchGame()
        {
            if(m_Game != null && Connection != null)
            {
                m_Game.Launch();
                Connection.OpenConnection();

                if (GameLaunched != null)
                {
                    GameLaunched(this, EventArgs.Empty);
                }
            }           
        }

        private void ShutdownGame()
        {
            if (m_Game != null)
            {
                // GameShutdown fires before the clients are reset, so listeners still see them.
                if (GameShutdown != null)
                {
                    GameShutdown(this, EventArgs.Empty);
                }
                if (m_ClientManager != null)
                {
                    m_ClientManager.Reset();
                }
                if(Connection != null)
                {
                    Connection.CloseConnection();
                }
                m_Game.Shutdown();

                // Game.Shutdown clears its running flag, so this loop normally ends at once; it
                // polls every 250 ms only while Running still reads true.
                while (m_Game.Running)
                {
                    System.Threading.Thread.Sleep(250);
                }
            }
        }

        private void OnConnectionEstablished(object sender, EventArgs e)
        {
            if (ConnectionEstablished != null)
            {
                ConnectionEstablished(this, e);
            }
        }

        private void OnConnectionLost(object sender, EventArgs e)
        {
            // When the game has exited, the crash path does the cleanup, so this acts only when
            // there is no Game or the Game still runs.
            if (m_Game == null || m_Game.Running)
            {
                if(m_ClientManager != null)
                {
                    m_ClientManager.Reset();
                }
                if (Connection != null)
                {
                    Connection.ResetConnection();
                }

                if (ConnectionLost != null)
                {
                    ConnectionLost(this, e);
                }
            }
        }

        /// <summary>
        /// Arrives on the invoke target's thread through Game's posting SafeInvoke; it relies on
        /// Init having set m_ClientManager and Connection.
        /// </summary>
        private void OnGameCrashed(object sender, EventArgs e)
        {
            m_ClientManager.Reset();
            Connection.CloseConnection();

            if (GameCrashed != null)
            {
                GameCrashed(this, e);
            }
        }
    }
}
