/*
 * Hosts the editor's single main window: it sizes itself from the primary monitor, swaps whole
 * screens in and out of one panel, and routes menu choices, drag-and-drop, window messages and
 * hotkeys to the shared map editor. On first show it puts up the loading screen and stops if the
 * game's processes are running. Otherwise it builds the mod, framework, engine and screens in that
 * order, and only then subscribes to screen events. Each path that opens or creates a map ends the
 * same way: the build screen gets the map editor as workspace, becomes the current screen, and the
 * active view is reset.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using WorldBuilderEngine;
using Telterex.Framework;

namespace WorldBuilder
{
    public partial class MainForm : Form
    {
        #region Event

        /// <summary>
        /// Raised with the key events that MainForm_KeyDown did not consume itself; because
        /// KeyPreview is set, the form sees keys before the focused child control does.
        /// </summary>
        public event KeyEventHandler HotKeyPressed;

        #endregion

        #region Member Fields

        /// <summary>
        /// Created only in MainForm_Shown, once the window handle exists; until then it is null and
        /// WndProc passes every message straight to the base form.
        /// </summary>
        private WindowMessager Messager;

        #endregion


        #region Properties

        /// <summary>
        /// The control currently shown in the swap panel; setting it also keeps the map editor's
        /// floating windows in step with what is on screen.
        /// </summary>
        public Control Screen
        {
            get { return m_Screen.Content; }
            set
            {
                m_Screen.Content = value;

                // Floating windows are shown only when the new screen is the build screen hosting
                // the map editor; any other screen, including null, hides them, and nothing
                // happens while UI.MapEditor is null.
                if (UI.MapEditor != null)
                {
                    if (UI.BuildScreen != null &&
                        (value == UI.BuildScreen) &&
                        (UI.BuildScreen.WorkSpace == UI.MapEditor))
                    {
                        UI.MapEditor.ShowFloatingWindows();
                    }
                    else
                    {
                        UI.MapEditor.HideFloatingWindows();
                    }
                }
            }
        }

        #endregion


        #region Constructor

        public MainForm()
        {
            InitializeComponent();
            Disposed += MainForm_Disposed;

            // Sizes the window to 95% of the monitor width with an 8:5 aspect and centres it; on a
            // 1920x1080 monitor Width is 1824, Height 1140, Left 48 and Top -30, so the height can
            // exceed the screen.
            var screenSize = SystemInformation.PrimaryMonitorSize;
            Width  = (int)(screenSize.Width * 0.95f);
            Height = (int)((Width * 5) / 8.0f);
            Top    = (int)((screenSize.Height - Height) / 2.0f);
            Left   = (int)((screenSize.Width  - Width) / 2.0f);
        }

        #endregion


        #region Methods

        // Form event handlers

        private void MainForm_Load(Object sender, EventArgs e)
        {
            // Determine our build timestamp.
            Version nVersion = Assembly.GetEntryAssembly().GetName().Version;
            // Treats the entry assembly's Build number as days and its Revision as two-second
            // units added to a fixed base date, so Build 100 and Revision 1800 give the base plus
            // 100 days and one hour.
            DateTime buildDate =
                new DateTime(2000, 1, 1).Add(new TimeSpan(TimeSpan.TicksPerDay * nVersion.Build + TimeSpan.TicksPerSecond * 2 * nVersion.Revision));

            // When the in-house title timer is running, it replaces this text on its first tick.
            Text = String.Format("Sid Meier's Civilization V World Builder (Built {0})", buildDate.ToString());
        }

        private void MainForm_Shown(Object sender, EventArgs e)
        {
            // The loading screen is set and painted with Refresh before the slow setup below,
            // because this handler keeps the UI thread busy until it returns.
            UI.LoadingModInfoScreen = new LoadingModInfoScreen();
            Screen = UI.LoadingModInfoScreen;
            Refresh();

            // Check to see we're not running in parallel
            Process[] Badprocesses    = Process.GetProcessesByName("CivilizationV");
            Process[] BadprocessesDX11 = Process.GetProcessesByName("CivilizationV_DX11");
            // If either process name is found, the user is told and the form closes before any
            // mod, engine or screen setup takes place.
            if ((Badprocesses.Length > 0) || (BadprocessesDX11.Length > 0))
            {
                MessageBox.Show("The World Builder cannot run while the game is running." + "\n\n" + "Please close Sid Meier's Civilization V then try running the World Builder again.", "Sorry");
                Close();
                return;
            }

            // Setup the mod
            Program.Mod = new Mod();

            // Setup telterex framework
            Program.InitNexusFramework();

            // Setup the Map Engine
            Program.InitEngine();

            // Setup screens
            UI.Init();

            // Register screen events
            UI.MainMenuScreen.OptionSelected += OnOptionSelected;

            // Register modal dialog events
            UI.GenerateMapScreen.OnMapAccepted += OnMapAccepted;

            // Create the map loader
            Program.CivIVMapLoader = new CivIVWorldBuilderMapLoader();

            // Setup messager
            Messager = new WindowMessager(Handle);
            // From here on WndProc offers each message to the messager first, and the messages it
            // recognises arrive in OnWindowMessage as strings.
            Messager.MessageRecieved += OnWindowMessage;

            // Notify the hidden window that we're open
            if (UserInfo.InHouse) 
            {
                // Only for in-house users, the form announces itself to a window found by its
                // title and then enables the title-status timer.
                IntPtr hiddenWindowHandle = NativeMethods.FindWindow(IntPtr.Zero, "MuyTelterex - Hidden Window");
                Messager.SendMessage(hiddenWindowHandle, "WorldBuilder");
                tmrTitleStatus.Enabled = true;
            }
        }
        
        /// <summary>
        /// Two kinds of text arrive here: a path ending in the map extension, which is opened, and,
        /// for in-house users, any other text, which is treated as the latest stable version string
        /// and compared with the running one.
        /// </summary>
        private void OnWindowMessage(Object sender, WindowMessageRecievedArgs args)
        {
            if (args.Message.EndsWith(".Civ5Map"))
            {
                // While the loading screen is still current the path is queued in
                // Program.CommandLineFileArgument instead of opened; on any other screen it is
                // opened at once and shown in the build screen.
                String szMapName = args.Message;

                // Deal with commandline arguments...
                if (UI.LoadingModInfoScreen != Screen)
                {
                    // Open in editor
                    if (UI.MapEditor.Open(szMapName))
                    {
                        UI.BuildScreen.WorkSpace = UI.MapEditor;
                        Screen = UI.BuildScreen;
                    
                        MapView mapView = UI.MapEditor.ActiveMapView;
                        if (mapView != null)
                        {
                            mapView.ResetView();
                        }
                    }
                }
                else
                {
                    // Store for later
                    Program.CommandLineFileArgument.Add(szMapName);
                }
            }
            // Notice of update?
            else if (UserInfo.InHouse)
            {
                String szCurrentVersion = ApplicationHelper.GetApplicationVersion("WorldBuilder");
                // Any mismatch, older or newer, raises the warning, since the two strings are only
                // compared for equality.
                if (args.Message != szCurrentVersion)
                {
                    String strMessage = "You are not running the latest stable version of the World Builder.\n\n" +
                        String.Format("Your Version: {0}\nLatest Stable Version: {1}", szCurrentVersion, args.Message);
                    MessageBox.Show(strMessage, "Warning");
                }
            }
        }

        /// <summary>
        /// Messages the messager reports as handled skip the base form; all others, and every
        /// message before Shown creates the messager, get normal processing.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (!(Messager != null && Messager.HandleWindowMessage(ref m)))
            {
                base.WndProc(ref m);
            }
        }

        private void MainForm_Disposed(object sender, EventArgs e)
        {
        }

        // Screen Event Handlers

        private void OnOptionSelected(MainMenuScreen.Option eSelection)
        {
            // Each menu choice leads to a different screen; options not listed here are ignored.
            switch (eSelection)
            {
                case MainMenuScreen.Option.NewMap:
                    Map map = new Map(Program.Mod);
                    // A blank 32 by 20 map is handed to the generate-map screen, and OnMapAccepted
                    // later takes that same map from the screen once the user accepts it.
                    map.GenerateBlankMap(32, 20);
                    UI.GenerateMapScreen.Map = map;
                    Screen = UI.GenerateMapScreen;
                    break;

                case MainMenuScreen.Option.LoadMap:
                    // The screen switches only when Open reports success, so a cancelled or failed
                    // load leaves the main menu showing.
                    if (UI.MapEditor.Open())
                    {
                        UI.BuildScreen.WorkSpace = UI.MapEditor;
                        Screen = UI.BuildScreen;

                        MapView mapView = UI.MapEditor.ActiveMapView;
                        if (mapView != null)
                        {
                            mapView.ResetView();
                        }
                    }
                    break;

                case MainMenuScreen.Option.Mods:
                    UI.ModScreen.RefreshMods();
                    // Records the screen being left as the mod screen's previous screen.
                    UI.ModScreen.PreviousScreen = UI.MainForm.Screen;
                    Screen = UI.ModScreen;
                    break;
            }
        }

        // Event handlers to common functionality
        private void OnMapAccepted(Object sender, EventArgs e)
        {
            // Default options are set on the generated map before the editor takes it over.
            UI.GenerateMapScreen.Map.SetupDefaultOptions();
            UI.MapEditor.AddMap(UI.GenerateMapScreen.Map);

            UI.BuildScreen.WorkSpace = UI.MapEditor;
            Screen = UI.BuildScreen;

            MapView mapView = UI.MapEditor.ActiveMapView;
            if (mapView != null)
            {
                mapView.ResetView();
            }
        }

        /// <summary>
        /// Runs only after MainForm_Shown enables it for in-house users; on the build screen with
        /// an active map it adds mouse position and map size to the title, otherwise it shows the
        /// plain title.
        /// </summary>
        private void tmrTitleStatus_Tick(object sender, EventArgs e)
        {
            if (Screen == UI.BuildScreen)
            {
                var text = "Sid Meier's Civilization V World Builder";
                if (UI.BuildScreen.WorkSpace == UI.MapEditor)
                {
                    MapView mapView = UI.MapEditor.ActiveMapView;
                    if (mapView != null && mapView.Map != null)
                    {
                        text += "   ";
                        MapLocation mvPos = mapView.MouseOverPlot;
                        // Coordinates appear only while X is below the map width, so an off-map
                        // position leaves just the size; a mouse at 10,5 over an 80 by 52 map
                        // gives three spaces, then "Mouse Over: 10, 5 Map Size: (80x52)".
                        if (mvPos.X < mapView.Map.MapWidth)
                        {
                            text += (String.Format("Mouse Over: {0}, {1}", mvPos.X, mvPos.Y));
                        }
                        text += (String.Format(" Map Size: ({0}x{1})", mapView.Map.MapWidth, mapView.Map.MapHeight));
                    }
                }
                Text = text;
            }
            else
            {
                Text = "Sid Meier's Civilization V World Builder";
            }
        }

 
        // Form event Handlers
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            bool overriden = false;

            // Undo, redo and save need an active map, while Ctrl+O only needs the build screen to
            // be current.
            if (e.Control)
            {
                Map map = UI.MapEditor.ActiveMap;

                if (map != null)
                {
                    // Ctrl+Z undoes and Ctrl+Shift+Z redoes; Ctrl+Y below also redoes.
                    if (e.KeyCode == Keys.Z)
                    {
                        // undo, redo
                        if (e.Shift)
                        {
                            map.CommandManager.Redo();
                        }
                        else
                        {
                            map.CommandManager.Undo();
                        }

                        overriden = true;
                    }
                    else if (e.KeyCode == Keys.Y)
                    {
                        // redo
                        map.CommandManager.Redo();

                        overriden = true;
                    }
                    else if (e.KeyCode == Keys.S)
                    {
                        // save
                        UI.MapEditor.Save();

                        overriden = true;
                    }
                }

                // open
                if (Screen == UI.BuildScreen && e.KeyCode == Keys.O)
                {
                    UI.MapEditor.Open();

                    overriden = true;
                }
            }

            // Keys handled above are marked so they do not also reach hotkey subscribers;
            // everything else, including other Ctrl combinations, is passed on.
            if (!overriden && HotKeyPressed != null)
            {
                HotKeyPressed(this, e);
            }
        }

        /// <summary>
        /// When UI.MapEditor is null the handler does nothing and the close goes ahead.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (UI.MapEditor != null)
            {
                // With a document open, the build screen and its map editor workspace are brought
                // forward so the documents are on screen while CloseAllDocuments runs.
                if (UI.MapEditor.ActiveDocument != null)
                {
                    if (Screen != UI.BuildScreen)
                    {
                        Screen = UI.BuildScreen;
                    }

                    if (UI.BuildScreen.WorkSpace != UI.MapEditor)
                    {
                        UI.BuildScreen.WorkSpace = UI.MapEditor;
                    }
                }

                UI.MapEditor.MiniMap = false;

                // If CloseAllDocuments returns false the close is cancelled and the form stays
                // open; on success the window hides before the framework shuts down.
                if (UI.MapEditor.CloseAllDocuments())
                {
                    Hide();
                    Program.NexusFramework.Shutdown();
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        private void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            // Drops are acted on only on the main menu and the build screen, the same screens
            // MainForm_DragEnter accepts.
            if (Screen == UI.MainMenuScreen || Screen == UI.BuildScreen)
            {
                bool bMapOpened = false;
                List<string> mapFiles = ExtractMapFiles(e.Data);
                // Each map path is opened on its own, so one failure does not stop the rest, and
                // the screen switches if at least one opened.
                foreach (string path in mapFiles)
                {
                    if (UI.MapEditor.Open(path))
                    {
                        bMapOpened = true;
                    }
                }

                if (bMapOpened)
                {
                    UI.BuildScreen.WorkSpace = UI.MapEditor;
                    Screen = UI.BuildScreen;

                    MapView mapView = UI.MapEditor.ActiveMapView;
                    if (mapView != null)
                    {
                        mapView.ResetView();
                    }
                }
            }
        }

        private void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            if (Screen == UI.MainMenuScreen || Screen == UI.BuildScreen)
            {
                List<string> mapFiles = ExtractMapFiles(e.Data);
                if (mapFiles.Count > 0)
                {
                    // Leaving Effect unset when no map files are found refuses the drop, so
                    // MainForm_DragDrop runs only for drags that hold at least one map file.
                    e.Effect = DragDropEffects.All;
                }
            }
        }

        #endregion


        #region Utility

        /// <summary>
        /// Extracts a list of MapFiles from a dragEventData object
        /// This includes any directories that are given
        /// </summary>
        /// <param name="dragEventData"></param>
        /// <returns>List of paths of map files</returns>
        private List<string> ExtractMapFiles(IDataObject dragEventData)
        {
            // Returns an empty list when the data holds no file drop, which leaves both drag
            // handlers inert.
            List<string> mapFiles = new List<string>();
            if (dragEventData.GetDataPresent(DataFormats.FileDrop, false) == true)
            {
                string[] items = (string[])dragEventData.GetData(DataFormats.FileDrop);
                foreach (string item in items)
                {
                    // Files are kept only by their map extension; other files are skipped.
                    if (StringExtensions.UsesPathExtension(item, ".Civ5Map"))
                    {
                        mapFiles.Add(item);
                    }
                    else if (Directory.Exists(item))
                    {
                        // Directories are scanned one level deep for map files, without entering
                        // subdirectories.
                        DirectoryInfo directory = new DirectoryInfo(item);

                        // Find all the map files directly in this directory
                        foreach (FileInfo mapFile in directory.GetFiles("*.Civ5Map"))
                        {
                            mapFiles.Add(mapFile.FullName);
                        }
                    }

                }
            }

            return mapFiles;
        }

        #endregion
    }
}
