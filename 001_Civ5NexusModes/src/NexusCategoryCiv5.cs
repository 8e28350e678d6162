/*
 * Registers the game-specific Nexus modules and manages the connection to a chosen game
 * executable. The static constructor loads the embedded project config before any instance exists.
 * The instance constructor loads persisted settings from the registry, registers the module
 * makers, and hooks the launcher close, connection loss and crash events. OnNexusAttach makes sure
 * a game build path is known, prompting if needed, and starts the framework with it; OnNexusDetach
 * shuts the framework down. Settings are edited in a property grid, a changed build path restarts
 * the game, and settings return to the registry when the launcher closes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Civ5NexusModes.LandmarksEditor;
using Civ5NexusModes.Properties;
using Civ5NexusModes.UnitViewer;
using Telterex.Framework;
using Telterex.Nexus;
using Telterex.Nexus.Launcher;
using Microsoft.Win32;

namespace Civ5NexusModes
{
    [Description("Civ V specific modules")]
    [DisplayName("Civilization 5")]
    public class NexusCategoryCiv5 : INexusCategory, INexusFrameworkProvider, IPropertyGridDescriptor
    {
        public NexusCategoryCiv5()
        {
            NexusFramework = new NexusFramework();

            Settings = new Civ5Settings();
            // Loads saved settings over the defaults; they are written back to the same registry
            // path only in launcher_NexusLauncherClosed.
            RegistryObject.Load(Settings, Properties.Resources.SettingsRegistryPath);

            ModuleFactory = new ModuleFactory();
            ModuleFactory.Add(new NexusModuleMaker<NexusLandmarkEditor>(this));
            ModuleFactory.Add(new NexusModuleMaker<UnitViewerModule>(this));
            ModuleFactory.Add(new NexusModuleMaker<Civ5RestartGame>(this));
            ModuleFactory.Add(new NexusModuleMaker<Civ5Options>(this));

            INexusLauncher launcher = Context.Get<INexusLauncher>();
            // This handler is the only place settings are saved, so they reach the registry only
            // when the launcher closes.
            launcher.NexusLauncherClosed += new System.Windows.Forms.FormClosedEventHandler(launcher_NexusLauncherClosed);

            NexusFramework.WatchForCrashes = false;
            NexusFramework.ConnectionLost += OnConnectionLost;
            NexusFramework.GameCrashed += OnGameCrashed;
        }

        /// <summary>
        /// Runs once, before the first instance is created or any static member is used, so the
        /// project config is set up before the instance constructor runs.
        /// </summary>
        static NexusCategoryCiv5()
        {   
            // We only want to use this file if we are NOT using the enterprise source control client.
            // This is because the source-controlification utility generates a .config file specifically for enterprise.
            // If we overwrite it here with the non-enterprise file, just to see if its enterprise, we blow that away.
            // So we want to avoid for enterprise users.
            if (!Available.Enterprise)
            {
                // No source-controlification utility has found a .config file and loaded it (which happens in the TelterexProjectConfig constructor)
                // So we attempt to load our own resource file, which is embedded in the launcher build.
                // We do this before it gets initialized.
                ProjectConfig config = Context.Get<ProjectConfig>();

                string configFileText = Properties.Resources.TelterexProjectConfig_Civ5;
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.LoadXml(configFileText);

                // Init takes the parsed document. LoadXml throws if the embedded text is not
                // well-formed XML, and that exception would then surface as a failure of this
                // type's static initialization.
                config.Init(doc);
            }
        }

        void launcher_NexusLauncherClosed(object sender, FormClosedEventArgs e)
        {
            RegistryObject.Save(Settings, Properties.Resources.SettingsRegistryPath);
        }

        public ModuleFactory ModuleFactory { get; private set; }
        public NexusFramework NexusFramework { get; private set; }
        public Civ5Settings Settings { get; private set; }

        #region INexusCategory Members
        public void OnNexusAttach(NexusContextEventArgs e)
        {
            // File.Exists is false for an empty or unset path as well as for a file that has been
            // moved, so a first run goes through PromptUserForGameBuild.
            if (!File.Exists(Settings.GameBuild))
            {
                if (!PromptUserForGameBuild())
                {
                    MessageBox.Show("Civ 5 Nexus features will not work without a game build.", "Warning");
                    // The framework is still initialized, with empty executable and directory
                    // paths, so attaching completes in either case.
                    NexusFramework.Init(string.Empty, string.Empty, e.InvokeTarget);
                    return;
                }
            }

            // The second argument is the folder containing the executable, derived from the same
            // setting.
            NexusFramework.Init(Settings.GameBuild, Path.GetDirectoryName(Settings.GameBuild), e.InvokeTarget);
        }

        public void OnNexusDetach()
        {
            NexusFramework.Shutdown();
        }
        #endregion

        // Some wonky dialog stuff here to prevent dialog spam and infinite feedback loops when one dialog leads to more dialogs.
        bool m_bGameLostDialogUp = false;

        /// <summary>
        /// Shares m_bGameLostDialogUp with OnConnectionLost, so while either prompt is open a
        /// further crash or disconnect event is dropped instead of stacking a second dialog. The
        /// flag is cleared before ResetGame, so events raised after the restart can prompt again.
        /// </summary>
        void OnGameCrashed(object sender, EventArgs e)
        {
            if (!m_bGameLostDialogUp)
            {
                m_bGameLostDialogUp = true;

                string prompt = "The game has closed unexpectedly!\nWould you like to restart it?";
                DialogResult dr = MessageBox.Show(prompt, "Game Failed", MessageBoxButtons.YesNo);
                m_bGameLostDialogUp = false;

                if (dr == DialogResult.Yes)
                {
                    NexusFramework.ResetGame();
                }
            }
        }

        /// <summary>
        /// Same guard and flow as OnGameCrashed, differing only in the message shown.
        /// </summary>
        void OnConnectionLost(object sender, EventArgs e)
        {
            if (!m_bGameLostDialogUp)
            {
                m_bGameLostDialogUp = true;

                string prompt = "Nexus has lost its connection to the game build!\nWould you like to try restarting the game?";
                DialogResult dr = MessageBox.Show(prompt, "Game Failed", MessageBoxButtons.YesNo);
                m_bGameLostDialogUp = false;

                if (dr == DialogResult.Yes)
                {
                    NexusFramework.ResetGame();
                }
            }
        }

        #region BeforeEnroll
        /// <summary>
        /// Returns true once Settings.GameBuild holds a path: either the executable found in the
        /// Steam install, which is taken without showing a dialog, or a file the user picks. An
        /// earlier value or the source-control depot path only preselects the dialog's folder and
        /// file. Returns false if the dialog is cancelled.
        /// </summary>
        bool PromptUserForGameBuild()
        {
            OpenFileDialog dlg = new OpenFileDialog();

            try
            {
                if (!string.IsNullOrEmpty(Settings.GameBuild))
                {
                    dlg.InitialDirectory = Path.GetDirectoryName(Settings.GameBuild);
                    dlg.FileName = Path.GetFileName(Settings.GameBuild);
                }
                else
                {
                    // Check first to see if we can find a path to the game using Steam.
                    if (!Available.SourceControl)
                    {
                        // If InstallPath is X, the folder is X\steamapps\common\sid meier's
                        // civilization v, and the build becomes CivilizationV.exe inside it. An
                        // empty result fails Directory.Exists and falls through to the dialog.
                        string path = FindGamePathUsingSteam();
                        if (Directory.Exists(path) && File.Exists(path + @"\CivilizationV.exe"))
                        {
                            Settings.GameBuild = path + @"\CivilizationV.exe";
                            return true;
                        }
                    }
                    else
                    {
                        string localPath = Context.Get<SourceControl>().GetLocalPathFromDepot(@"//depot/main/Civ5/Game/Civ5Win32Release.exe");
                        dlg.InitialDirectory = Path.GetDirectoryName(localPath);
                        dlg.FileName = Path.GetFileName(localPath);
                    }
                }
            }
            catch(Exception ex)
            {
                // Failures while locating a default are logged, and the dialog is still shown,
                // just without a preselected location.
                ErrorHandling.Error(ex);
            }

            MessageBox.Show("Welcome to Nexus!  You'll need to select a Civ 5 executable to get started.", "Hello :-D");

            dlg.Title = "Civ 5 Game Build";
            dlg.Filter = "Executable (*.exe)|*.exe|All Files (*.*)|*.*";
            dlg.Multiselect = false;

            DialogResult dr = dlg.ShowDialog();

            if (dr == DialogResult.OK)
            {
                Settings.GameBuild = dlg.FileName;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tries the plain Steam key first and then the Wow6432Node key that holds 32-bit registry
        /// entries, closing whichever key was opened. Returns the expected game folder under the
        /// install path, or an empty string when no key or value is found or reading throws.
        /// </summary>
        static string FindGamePathUsingSteam()
        {
            string steamInstallPath = null;

            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Valve\Steam");
                if (key == null)
                {
                    key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Valve\Steam");
                }

                if (key != null)
                {
                    // The as cast yields null for a missing or non-string value, which the
                    // IsNullOrEmpty check below turns into an empty result.
                    steamInstallPath = key.GetValue("InstallPath") as string;
                    key.Close();
                }
            }
            catch (Exception ex)
            {
                ErrorHandling.Error(ex);
            }

            if (!string.IsNullOrEmpty(steamInstallPath))
            {
                return steamInstallPath + @"\steamapps\common\sid meier's civilization v";
            }

            return string.Empty;
        }
        #endregion

        #region IPropertyGridDescriptor Members
        public void OnEnterDescriptor(PropertyGrid propertyGrid)
        {
            // The grid edits the live Settings object, so changes apply immediately and reach the
            // registry when the launcher closes.
            propertyGrid.SelectedObject = Settings;
        }

        public void OnPropertyChanged(PropertyGrid propertyGrid, PropertyValueChangedEventArgs e)
        {
            // Reset the game if the game build changes.
            if (e.ChangedItem.PropertyDescriptor.Name == "GameBuild" && Settings.GameBuild != (e.OldValue as string))
            {
                NexusFramework.ResetGame(Settings.GameBuild, Path.GetDirectoryName(Settings.GameBuild));
            }
        }
        #endregion
    }
}
