/*
 * Entry point and shared state for the map editor. Main gathers map files and folders from the
 * command line and allows one instance through a mutex named after the class's Guid attribute. A
 * second instance brings the running window forward, sends its files there and exits. The first
 * instance may ask for the game executable and then runs the main form. InitNexusFramework either
 * launches the game and polls for its process to learn the executable path, or starts from a path
 * it already has. Once connected, the mod description client gathers mod data, and
 * OnModInfoCollected copies it into Mod, reinitializes the editor and, on the first load only,
 * opens the command-line maps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WorldBuilder
{
    /// <summary>
    /// Main reads this value back to name the single-instance mutex.
    /// </summary>
    [Guid("E8598652-AEB9-4a7e-B790-EA6D6C0C2141")]
    static class Program
    {
        /// <summary>
        /// These fields are filled by callbacks after start-up. OnModInfoCollected writes into Mod
        /// without a null check, so Mod must be set before mod data arrives.
        /// </summary>
        public static Telterex.Nexus.NexusFramework NexusFramework = null;
        public static NexusMapGenerator NexusMapGenerator = null;
        public static NexusModDescriptionMode NexusModDescription = null;
        public static WorldBuilderEngine.CivIVWorldBuilderMapLoader CivIVMapLoader = null;
        public static WorldBuilderEngine.Mod Mod = null;

        public const string MapFileExtension = ".Civ5Map";
        public const string MapFileFilter = "Civilization V Map|*.Civ5Map" + "|Civilization IV Map|*.Civ4WorldBuilderSave;*.CivBeyondSwordWBSave";

        /// <summary>
        /// Path of the game executable; it stays empty until the user picks one or it is read from
        /// the running game process. InitNexusFramework chooses its start route by whether it is
        /// empty.
        /// </summary>
        private static string m_sGamePath = string.Empty;
        private static string m_sMapsDirectory = string.Empty;

        /// <summary>
        /// Existing map files and folder contents from the command line; they are opened on the
        /// first mod data load or forwarded to an instance that is already running.
        /// </summary>
        public static List<string> CommandLineFileArgument { get; private set; }

        /// <summary>
        /// Cleared after the first mod data load, so later loads only return to the main menu.
        /// </summary>
        private static bool m_bFirstModDataLoad = true;

        /// <summary>
        /// An empty string means not yet computed: the first read builds the path under the user's
        /// documents folder and creates the folder if it is missing, and later reads return the
        /// cached value.
        /// </summary>
        public static string MapsDirectory
        {
            get
            {
                if (m_sMapsDirectory == string.Empty)
                {
                    var documentsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    m_sMapsDirectory = documentsFolder + "\\My Games\\Sid Meier's Civilization 5\\Maps";
                    if (!Directory.Exists(m_sMapsDirectory))
                        Directory.CreateDirectory(m_sMapsDirectory);
                }

                return m_sMapsDirectory;
            }
        }


        /// <summary>
        /// Returns the chosen file path, or null if the user answers No or cancels the file dialog.
        /// </summary>
        private static string PromptUserForGamePath()
        {
            string sFilename = null;
            DialogResult dr = MessageBox.Show("This application requires Sid Meier's Civilization 5 to be installed.  Would you like to manually select the game path?", "Civilization 5 not found!", MessageBoxButtons.YesNo);
            if (dr == DialogResult.Yes)
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Filter = "EXE Files (*.exe) | *.exe|All Files (*.*)|*.*";

                if (dialog.ShowDialog() == DialogResult.OK)
                    sFilename = dialog.FileName;
            }

            return sFilename;
        }


        /// <summary>
        /// With no known path, the game is launched through a URL and this method waits for its
        /// process to get the executable path. With a known path, the framework starts from that
        /// executable and its directory. Both routes use port 4320 and attach the same connection
        /// handlers.
        /// </summary>
        public static void InitNexusFramework()
        {
            NexusFramework = new Telterex.Nexus.NexusFramework();
            if (string.IsNullOrEmpty(m_sGamePath))
            {
                NexusFramework.Port = 4320;
                NexusFramework.WatchForCrashes = false; //Do not watch for game crashes, as we will never run a game process
                NexusFramework.ConnectionEstablished += new EventHandler(RegisterNexusModes);
                NexusFramework.ConnectionLost += new EventHandler(GameCrashed);
                NexusFramework.InitFromUrl("steam://rungameid/8930//%5Cdx9%20-Nexus%204320", UI.MainForm);

                System.Diagnostics.Process[] processes = null;
                // Polls every 100 ms and exits only once at least one matching process exists.
                do
                {
                    // wait for process to actually exist before we try and find it
                    System.Threading.Thread.Sleep(100);

                    processes = System.Diagnostics.Process.GetProcessesByName("CivilizationV");
                } while (processes == null || processes.Length == 0);

                if (processes.Length > 0)
                {
                    // we need a bit of a delay to process steam port
                    System.Threading.Thread.Sleep(500);

                    // Reading MainModule can throw while the process is still starting. Each
                    // failure sleeps 100 ms, so 50 failures add up to about 5 seconds, after which
                    // m_sGamePath stays empty.
                    for (int i = 0; i < 50; i++)
                    {
                        try
                        {
                            m_sGamePath = processes[0].MainModule.FileName;
                        }
                        catch (Exception)
                        {
                            // if the process is still starting then we need to process steam bootloads
                            System.Threading.Thread.Sleep(100);
                        }

                        if (!String.IsNullOrEmpty(m_sGamePath))
                            break;
                    }
                }
            }
            else
            {
                string sExecutingPath = Path.GetDirectoryName(m_sGamePath);
                NexusFramework.Port = 4320;
                NexusFramework.WatchForCrashes = false; //Do not watch for game crashes, as we will never run a game process
                NexusFramework.ConnectionEstablished += new EventHandler(RegisterNexusModes);
                NexusFramework.ConnectionLost += new EventHandler(GameCrashed);

                NexusFramework.Init(m_sGamePath, sExecutingPath, UI.MainForm);
            }
        }


        /// <summary>
        /// Passes the directory of m_sGamePath to the engine, so the path must already be set,
        /// either by the prompt or by InitNexusFramework.
        /// </summary>
        public static void InitEngine()
        {
            string sExecutingPath = Path.GetDirectoryName(m_sGamePath);
            WorldBuilderEngine.Engine.StartUp(UI.MainForm.Handle, sExecutingPath, Telterex.Framework.UserInfo.InHouse);
        }


        /// <summary>
        /// Runs when the connection comes up and registers the two client modes. Each mode reports
        /// through its own ready callback. Exceptions go to the error handler and are not rethrown.
        /// </summary>
        static private void RegisterNexusModes(object sender, EventArgs e)
        {
            try
            {
                Telterex.Nexus.INexusClientHandle clientModDescriptionMode = NexusFramework.AddClient(typeof(NexusModDescriptionMode));
                clientModDescriptionMode.ModeCreated += new Telterex.Nexus.NexusFramework.ModeCreatedHandler(OnModDescriptionModeReady);

                Telterex.Nexus.INexusClientHandle clientMapGenerator = NexusFramework.AddClient(typeof(NexusMapGenerator));
                clientMapGenerator.ModeCreated += new Telterex.Nexus.NexusFramework.ModeCreatedHandler(OnMapGeneratorReady);
            }
            catch (Exception ex)
            {
                Telterex.Framework.ErrorHandling.Error(ex, "An error occurred while gathering mod info", Telterex.Framework.ErrorLevel.Normal);
            }
        }


        /// <summary>
        /// Only tells the user; nothing here reconnects or clears the stored modes.
        /// </summary>
        static private void GameCrashed(object sender, EventArgs e)
        {
            MessageBox.Show("The Civilization 5 exe has crashed and can no longer provide services like mod info");
        }


        /// <summary>
        /// The generator is kept only if creation succeeded and the mode has the expected type;
        /// otherwise the event is ignored without a message.
        /// </summary>
        static private void OnMapGeneratorReady(object sender, Telterex.Nexus.NexusFrameworkEventArgs e)
        {
            if (e.Success && e.Client.Mode is NexusMapGenerator)
            {
                NexusMapGenerator = e.Client.Mode as NexusMapGenerator;
                UI.GenerateMapScreen.MapGeneratorReady();
            }
        }

        /// <summary>
        /// Subscribes to the completion event before asking for data, so OnModInfoCollected runs
        /// when collection finishes.
        /// </summary>
        static private void OnModDescriptionModeReady(object sender, Telterex.Nexus.NexusFrameworkEventArgs e)
        {
            if (e.Success && e.Client.Mode is NexusModDescriptionMode)
            {
                NexusModDescription = e.Client.Mode as NexusModDescriptionMode;
                NexusModDescription.FinishedCollectingModInfo += new EventHandler(OnModInfoCollected);
                NexusModDescription.UpdateModData();
            }
            else
            {
                MessageBox.Show("Cannot retrieve mod information from the game.");
            }
        }

        /// <summary>
        /// Copies every collected table and limit into Mod, then reinitializes the editor on each
        /// load. Only the first load starts the strategic view, opens command-line maps and checks
        /// map versions.
        /// </summary>
        static private void OnModInfoCollected(object sender, EventArgs e)
        {
            Mod.MaxPlayers = NexusModDescription.MaxPlayers;
            Mod.MaxCityStates = NexusModDescription.MaxCityStates;
            {
                Mod.SetTerrainTypes(NexusModDescription.TerrainTypes);
                Mod.SetFeatureTypes(NexusModDescription.Features);
                Mod.SetNaturalWonderTypes(NexusModDescription.NaturalWonders);
                Mod.SetResourceTypes(NexusModDescription.Resources);
                Mod.SetImprovementTypes(NexusModDescription.Improvements);
                Mod.SetUnitTypes(NexusModDescription.Units);
            }
            Mod.Coast = NexusModDescription.Coast;
            Mod.CivilizationTypes = NexusModDescription.Civilizations;
            Mod.CityStateTypes = NexusModDescription.CityStates;
            Mod.BuildingTypes = NexusModDescription.Buildings;
            Mod.TeamColors = NexusModDescription.TeamColors;
            Mod.Eras = NexusModDescription.Eras;
            Mod.StandardHandicap = NexusModDescription.StandardHandicap;
            Mod.HandicapTypes = NexusModDescription.Handicaps;
            Mod.StandardGameSpeed = NexusModDescription.StandardGameSpeed;
            Mod.GameSpeeds = NexusModDescription.GameSpeeds;
            Mod.TechTypes = NexusModDescription.Techs;
            Mod.PolicyTypes = NexusModDescription.Policies;
            Mod.PromotionTypes = NexusModDescription.Promotions;
            Mod.VictoryTypes = NexusModDescription.VictoryTypes;
            Mod.GameOptions = NexusModDescription.GameOptionTypes;
            Mod.WorldTypes = NexusModDescription.WorldTypes;

            // Runs before any map is opened, so the opened maps see the new mod tables.
            UI.MapEditor.Init();

            if (m_bFirstModDataLoad)
            {
                WorldBuilderEngine.Engine.StartUpStrategicView();

                bool bLoadedMap = false;
                // Every file is tried; one successful open is enough to go to the build screen.
                if (CommandLineFileArgument != null)
                {
                    foreach (string file in CommandLineFileArgument)
                    {
                        if (UI.MapEditor.Open(file))
                            bLoadedMap = true;
                    }
                }

                if (bLoadedMap)
                {
                    UI.BuildScreen.WorkSpace = UI.MapEditor;
                    UI.MainForm.Screen = UI.BuildScreen;
                    WorldBuilderEngine.MapView activeView = UI.MapEditor.ActiveMapView;
                    if (activeView != null)
                        activeView.ResetView();
                }
                else
                {
                    UI.MainForm.Screen = UI.MainMenuScreen;
                }

                // Compares the engine's map version with the game's: newer means saves won't load
                // in the game, older means some features are missing but saves still load, and
                // equal shows nothing. For example, engine 12 and game 11 gives the first warning.
                uint desiredMapVersion = WorldBuilderEngine.Engine.GetMapVersion();
                if (desiredMapVersion > NexusModDescription.MapFileVersion)
                {
                    string mapVersionWarning = "The World Builder is using a newer map file version than your current game build.\n\n" + "You will not be able to load saves from this version of the World Builder until you update your game version.";
                    System.Windows.Forms.MessageBox.Show(mapVersionWarning, "Warning");
                }
                else if (desiredMapVersion < NexusModDescription.MapFileVersion)
                {
                    string mapVersionWarning = "The World Builder is using an older map file version than your current game build.\n\n" + "You will not be able to use certain features such as map scripts until you update your World Builder.\n\n" + "Saves from this version of the World Builder will load in game.";
                    System.Windows.Forms.MessageBox.Show(mapVersionWarning, "Warning");
                }

                m_bFirstModDataLoad = false;
            }
            else
            {
                UI.MainForm.Screen = UI.MainMenuScreen;
            }
        }


        /// <summary>
        /// Sends each file path as a window message to the running instance's main window; nothing
        /// is sent when the list is empty.
        /// </summary>
        private static void SendFiles(IntPtr hWorldBuilderMainWindow)
        {
            if (CommandLineFileArgument.Count > 0) //If we have files to pass
            {
                Telterex.Framework.WindowMessager wMessager = new Telterex.Framework.WindowMessager((IntPtr)System.Diagnostics.Process.GetCurrentProcess().Id);

                foreach (string file in CommandLineFileArgument)
                {
                    wMessager.SendMessage(hWorldBuilderMainWindow, file);
                }
            }
        }


        /// <summary>
        /// Windows Forms and its common dialogs need a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main(string[] commandLine)
        {
            Telterex.Framework.ErrorHandling.AppName = "World Builder";
            Telterex.Framework.ErrorHandling.AppVersion = Telterex.Framework.ApplicationHelper.ProductVersion;
            Telterex.Framework.ErrorHandling.ErrorReportRecipients.Add("error-reports@mail.example");

            // With a debugger attached, exceptions are left uncaught so the debugger breaks on
            // them.
            if (!System.Diagnostics.Debugger.IsAttached)
                Telterex.Framework.ErrorHandling.CatchUnhandledExceptions();

            System.Threading.Thread.CurrentThread.Name = "Main Thread";

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // handle all of the files on the command line
            CommandLineFileArgument = new List<string>();
            // An argument is kept if it has the map extension and exists, or if it is an existing
            // folder. For a folder, every file in its top level is added whatever its extension.
            // An argument that throws is skipped.
            foreach (string file in commandLine)
            {
                try
                {
                    if (StringExtensions.UsesPathExtension(file, MapFileExtension) && File.Exists(file))
                    {
                        CommandLineFileArgument.Add(file);
                    }
                    else if (Directory.Exists(file))
                    {
                        DirectoryInfo di = new DirectoryInfo(file);
                        foreach (FileInfo fi in di.GetFiles())
                        {
                            CommandLineFileArgument.Add(fi.FullName);
                        }
                    }
                }
                catch (System.Exception) { }
            }

            // only allow one instance of WB at a time
            bool createdNew = false;
            // The mutex is requested as owned; createdNew comes back false when another process
            // already holds that name.
            System.Runtime.InteropServices.GuidAttribute guidAttr = (GuidAttribute)GuidAttribute.GetCustomAttribute(typeof(Program), typeof(GuidAttribute));
            Guid guid = new Guid(guidAttr.Value);
            System.Threading.Mutex oMutex = new System.Threading.Mutex(true, guid.ToString(), out createdNew);
            if (!createdNew)
            {
                System.Diagnostics.Process thisProcess = System.Diagnostics.Process.GetCurrentProcess();
                System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName(thisProcess.ProcessName);
                // Finds another process with this process's name, restores it if minimized or else
                // brings it to the front, and sends the files only to the first one found.
                foreach (System.Diagnostics.Process process in processes)
                {
                    if (process.Id != thisProcess.Id)
                    {
                        // bring the first found process to the foreground
                        IntPtr hWorldBuilderMainWindow = process.MainWindowHandle;
                        if (Telterex.Framework.NativeMethods.IsIconic(hWorldBuilderMainWindow))
                            Telterex.Framework.NativeMethods.ShowWindowAsync(hWorldBuilderMainWindow, Telterex.Framework.NativeMethods.SW.Restore);
                        else
                            Telterex.Framework.NativeMethods.SetForegroundWindow(hWorldBuilderMainWindow);

                        SendFiles(hWorldBuilderMainWindow);
                        break;
                    }
                }
            }
            else
            {
                bool bPromptForGamePath = false;
                // Any argument that begins with this switch turns on the prompt.
                foreach (string file in commandLine)
                {
                    if (file.StartsWith("-PromptForGamePath"))
                    {
                        bPromptForGamePath = true;
                    }
                }
                if (bPromptForGamePath)
                {
                    // Prompt the user for their civilization path
                    m_sGamePath = PromptUserForGamePath();
                    if (string.IsNullOrEmpty(m_sGamePath))
                    {
                        MessageBox.Show("Can not run the World Builder without a valid Civilization 5 path.", "Goodbye");
                    }
                }

                // Application.Run blocks until the main form closes; the engine and the UI are
                // shut down only after that.
                UI.MainForm = new MainForm();
                Application.Run(UI.MainForm);


                WorldBuilderEngine.Engine.ShutDown();
                UI.Shutdown();
            }

            // Reached on both paths, so the mutex handle is released whether this instance ran the
            // editor or handed its files off.
            oMutex.Close();
        }
    }
}
