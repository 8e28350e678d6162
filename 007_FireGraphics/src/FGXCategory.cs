/*
 * Connects a viewer program to a Nexus launcher. It keeps viewer settings that are loaded from and
 * saved to the registry, owns a NexusFramework, and publishes a graphics facade in the shared
 * Context. Each time the framework reports a connection, a new MainClientMode is added as a
 * client. That client mode sends commands to the viewer as named messages and rebuilds shader,
 * alpha-mode and Z-mode state from the messages the viewer sends back. FireGraphicsImpl forwards
 * calls to the current client mode, most of them only after the viewer reports its shaders
 * complete. A lost connection or a crash asks the user whether to restart the viewer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using FireGraphics.Properties;

using Telterex.Framework;
using Telterex.Framework.FirePlace;

using Telterex.Nexus;
using Telterex.Nexus.Launcher;

namespace FireGraphics
{
    [Description("Misc Graphic Utilties")]
    [DisplayName("Viewer")]
    public class FGXCategory : INexusCategory, INexusFrameworkProvider, IPropertyGridDescriptor
    {

        /// <summary>
        /// File picker the property grid uses for the Executable setting. Its title and filter
        /// match the dialog in PromptUserForGameBuild, so both ways of choosing the module look the
        /// same.
        /// </summary>
        private class ExecutableEditor : FileNameEditor
        {
            override protected void InitializeDialog(OpenFileDialog openFileDialog)
            {
                openFileDialog.Title = "Nexus Viewer Module";
                openFileDialog.Filter = "Executable (*.exe)|*.exe|All Files (*.*)|*.*";
            }
        }

        /// <summary>
        /// Settings object shown in the property grid and loaded and saved by RegistryObject. The
        /// attributes set grid grouping, descriptions and editors. AssetPath has no initializer, so
        /// it is null until the registry or a prompt fills it, which is why the checks use
        /// IsNullOrEmpty.
        /// </summary>
        private class FGXSettings
        {
            public FGXSettings()
            {
                // An empty default fails File.Exists in OnNexusAttach, so a first run prompts for
                // the executable, and PromptUserForGameBuild takes its default-name branch.
                Executable = "";
            }
            [Category("Viewer")]
            [Editor(typeof(ExecutableEditor), typeof(UITypeEditor))]
            [Description("Viewer executable module to use")]
            [DisplayName("Executable")]
            public string Executable
            {
                get;
                set;
            }

            [Description("Base asset path")]
            [DisplayName("AssetPath")]
            [Editor(typeof(FolderNameEditor), typeof(UITypeEditor))]
            [Category("Viewer")]
            public string AssetPath
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Single instance shared by the registry load and save, the property grid and both
        /// prompts. The prompts write into it directly, and changes are saved only when the
        /// launcher closes.
        /// </summary>
        private FGXSettings settings;
        /// <summary>
        /// One flag shared by OnConnectionLost and OnGameCrashed, so at most one restart question
        /// is open at a time.
        /// </summary>
        private bool inLostDialog = false;
        /// <summary>
        /// Assigned only in OnConnectionEstablished and replaced on every new connection. Before
        /// the first connection it is null.
        /// </summary>
        private MainClientMode clientMode;
        private FireGraphicsImpl graphics;

        public FGXCategory()
        {
            settings = new FGXSettings();

            NexusFramework = new NexusFramework();
            NexusFramework.Port = 4320;

            // The facade is added to Context before the launcher lookup. Its constructor also
            // registers an AssetViewerManager.
            graphics = new FireGraphicsImpl(this);
            Context.Add(graphics);
            
            // Loads after the constructor defaults are set, so stored values replace them.
            RegistryObject.Load(settings, Properties.Resources.SettingsRegistryPath);

            // Expects an INexusLauncher to be registered in Context already. The result is used
            // without a check.
            var launcher = Context.Get<INexusLauncher>();

            // Settings are saved once, when the launcher closes, not on each edit.
            launcher.NexusLauncherClosed += new FormClosedEventHandler(launcher_NexusLauncherClosed);

            // These handlers are wired before OnNexusAttach calls Init, so events raised during
            // initialization are not missed.
            NexusFramework.ConnectionLost += new EventHandler(OnConnectionLost);
            NexusFramework.GameCrashed += new EventHandler(OnGameCrashed);
            NexusFramework.ConnectionEstablished += new EventHandler(OnConnectionEstablished);

            ModuleFactory = new ModuleFactory();
            ModuleFactory.Add(new NexusModuleMaker<RenderView.RenderFormModule>(this));
            ModuleFactory.Add(new NexusModuleMaker<RestartViewer>(this));
        }

        
        /// <summary>
        /// The assignment to clientMode is evaluated as the argument, so clientMode already points
        /// at the new instance even if AddClient throws. The failure is then only reported.
        /// </summary>
        void OnConnectionEstablished(object sender, EventArgs e)
        {
            try
            {
                NexusFramework.AddClient(clientMode = new MainClientMode(this));
            }
            catch (Exception x)
            {
                ErrorHandling.Error(x, "Failed to establish Viewer category");
            }
        }

        void launcher_NexusLauncherClosed(object sender, FormClosedEventArgs e)
        {
            RegistryObject.Save(settings, Properties.Resources.SettingsRegistryPath);
        }

        /// <summary>
        /// The flag is set before the modal box and cleared after it closes. A loss or crash raised
        /// while the box is open is dropped instead of opening a second box. Answering Yes restarts
        /// through ResetGame with no arguments.
        /// </summary>
        private void OnConnectionLost(object sender, EventArgs e)
        {
            if (!inLostDialog)
            {
                inLostDialog = true;
                string msg = "Nexus has lost its connection to the viewer!\nWould you like to try restarting the viewer?";
                DialogResult r = MessageBox.Show(msg, "Viewer Failed", MessageBoxButtons.YesNo);
                inLostDialog = false;
                if (r == DialogResult.Yes)
                {
                    NexusFramework.ResetGame();
                }
            }
        }

        /// <summary>
        /// Same pattern and the same flag as OnConnectionLost, so a crash reported while the
        /// connection-lost question is open is ignored.
        /// </summary>
        private void OnGameCrashed(object sender, EventArgs e)
        {
            if (!inLostDialog)
            {
                inLostDialog = true;
                string msg = "The viewer has closed unexpectedly!\nWould you like to restart it?";
                DialogResult r = MessageBox.Show(msg, "Viewer Failed", MessageBoxButtons.YesNo);
                inLostDialog = false;
                if (r == DialogResult.Yes)
                {
                    NexusFramework.ResetGame();
                }
            }
        }

        /// <summary>
        /// Resolves the executable and asset path, then initializes the framework. If the
        /// executable is missing and the user cancels the prompt, Init still runs with empty
        /// strings and the method returns. A chosen file is not checked with File.Exists again.
        /// </summary>
        public void OnNexusAttach(NexusContextEventArgs e)
        {
            if (!File.Exists(settings.Executable))
            {
                if (!PromptUserForGameBuild())
                {
                    MessageBox.Show("Nexus Viewer requires a viewer executable module.", "Warning");
                    NexusFramework.Init("", "", e.InvokeTarget);
                    return;
                }
            }
            // Outside Enterprise, the asset path is tried in order: the stored setting, then the
            // first virtual-space base path, then a user prompt. If all of these fail, Init is
            // still called with whatever path remains.
            if (!Available.Enterprise)
            {
                if (string.IsNullOrEmpty(settings.AssetPath) || !Directory.Exists(settings.AssetPath))
                {
                    // Default to framework's virtual space base path
                    settings.AssetPath = Context.Get<IVirtualSpace>().BasePaths.ElementAtOrDefault(0);

                    // ElementAtOrDefault returns null when there are no base paths, and
                    // IsNullOrEmpty catches that.
                    if (string.IsNullOrEmpty(settings.AssetPath) || !Directory.Exists(settings.AssetPath))
                    {
                        if (!PromptUserForGameAssetPath())
                        {
                            MessageBox.Show("Nexus Viewer requires an asset path. Some functionality may be disabled.", "Warning");
                        }
                    }
                }

                NexusFramework.Init(settings.Executable, settings.AssetPath, e.InvokeTarget);
            }
            else
            {
                // In Enterprise, the asset path is the executable's folder. For example,
                // Tools\Viewer.exe gives Tools. Any stored AssetPath is ignored.
                NexusFramework.Init(settings.Executable, Path.GetDirectoryName(settings.Executable), e.InvokeTarget);
            }
        }

        public void OnNexusDetach()
        {
            NexusFramework.Shutdown();
        }

        /// <summary>
        /// Seeds the dialog from the current setting. The Path calls can throw on a malformed
        /// stored path; that exception is reported and the dialog is still shown. On OK, only the
        /// in-memory setting changes and the method returns true.
        /// </summary>
        bool PromptUserForGameBuild()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            try
            {
                if (!String.IsNullOrEmpty(settings.Executable))
                {
                    dialog.InitialDirectory = Path.GetDirectoryName(settings.Executable);
                    dialog.FileName = Path.GetFileName(settings.Executable);
                }
                else
                {
                    dialog.InitialDirectory = Application.StartupPath;

                    // Path.GetFileName on a bare name returns it unchanged, so the dialog proposes
                    // Viewer.exe in the application's startup folder.
                    dialog.FileName = Path.GetFileName("Viewer.exe");
                }
            }
            catch (Exception e)
            {
                ErrorHandling.Error(e);
            }
            dialog.Title = "Nexus Viewer Module";
            dialog.Filter = "Executable (*.exe)|*.exe|All Files (*.*)|*.*";
            dialog.Multiselect = false;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                settings.Executable = dialog.FileName;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the form's BasePath into the settings only on OK. The path is not checked for
        /// existence here.
        /// </summary>
        bool PromptUserForGameAssetPath()
        {
            PickAssetPathForm pick = new PickAssetPathForm();

            if (pick.ShowDialog() == DialogResult.OK)
            {
                settings.AssetPath = pick.BasePath;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Both properties are set once in the constructor and cannot be replaced from outside.
        /// </summary>
        public ModuleFactory ModuleFactory { get; private set; }
        public NexusFramework NexusFramework { get; private set; }

        #region IPropertyGridDescriptor Members

        /// <summary>
        /// The grid edits the live settings object, so changes apply at once and are persisted on
        /// launcher close.
        /// </summary>
        public void OnEnterDescriptor(System.Windows.Forms.PropertyGrid propertyGrid)
        {
            propertyGrid.SelectedObject = settings;
        }

        /// <summary>
        /// Only an Executable edit restarts the viewer, and only when the value really changed, so
        /// retyping the same path does nothing. The restart passes the executable's folder as the
        /// asset path, as the Enterprise branch of OnNexusAttach does. AssetPath edits never
        /// restart.
        /// </summary>
        public void OnPropertyChanged(System.Windows.Forms.PropertyGrid propertyGrid, PropertyValueChangedEventArgs e)
        {
            if (e.ChangedItem.PropertyDescriptor.Name == "Executable")
            {
                if(settings.Executable != e.OldValue as string)
                    NexusFramework.ResetGame(settings.Executable, Path.GetDirectoryName(settings.Executable));
            }
        }
#endregion
 
       

        /// <summary>
        /// Facade registered in Context for other code to use. Its Initalized flag is driven by the
        /// client mode's shader messages and by Shutdown. Most of its calls are dropped or return
        /// null while the flag is false.
        /// </summary>
        class FireGraphicsImpl : IFireGraphics
        {
            FGXCategory category;

            bool init;

            public event EventHandler GraphicsAttached;
            public event EventHandler GraphicsDetached;
            
            bool m_bShaderDefinitionsLoaded = false;
            public event EventHandler ShadersDefinitionsAttached;

            /// <summary>
            /// Registering AssetViewerManager here is a side effect of building the category, and
            /// it happens before the registry load.
            /// </summary>
            public FireGraphicsImpl(FGXCategory category)
            {
                Context.Add(new AssetViewerManager());
                this.category = category;
            }

            /// <summary>
            /// Each set raises GraphicsAttached for true or GraphicsDetached for false, even when
            /// the value does not change. For example, ShaderCompleteStatus(true) arriving twice
            /// raises GraphicsAttached twice. The handler is copied to a local before the null
            /// check.
            /// </summary>
            public bool Initalized
            {
                set
                {
                    init = value;
                    var handler = init
                                 ? GraphicsAttached
                                 : GraphicsDetached;

                    if (handler != null) handler(this, EventArgs.Empty);
                }
                get { return init; }
            }

            /// <summary>
            /// The event fires only when the property is set to true. Setting it to false only
            /// stores the value.
            /// </summary>
            public bool ShaderDefinitionsLoaded
            {
                get { return m_bShaderDefinitionsLoaded; }
                set
                {
                    m_bShaderDefinitionsLoaded = value;

                    if (m_bShaderDefinitionsLoaded && ShadersDefinitionsAttached != null)
                    {
                        ShadersDefinitionsAttached(this, EventArgs.Empty);
                    }
                }
            }

            /// <summary>
            /// This call is gated on the client mode existing rather than on Initalized, so shader
            /// state can be requested before the viewer reports completion. MainClientMode drops it
            /// if no client is attached yet.
            /// </summary>
            public void RequestShaderState()
            {
                if (category.clientMode != null)
                {
                    category.clientMode.RequestShaderState();
                }
            }

            /// <summary>
            /// Returns null until the shaders are complete, so callers must handle a null asset.
            /// </summary>
            public IFireAsset LoadAsset(string file)
            {
                if (Initalized)
                {
                    return category.clientMode.LoadAsset(file);
                }
                return null; 
            }

            /// <summary>
            /// Returns the client mode's live list, not a copy. ShaderDefinitionsStart clears that
            /// same list and the following messages refill it, so holders see it change.
            /// </summary>
            public List<FSLShaderPackage> ShaderDefinitions
            {
                get
                {
                    if (Initalized)
                    {
                        return category.clientMode.ShaderDefinitions;
                    }
                    return null;
                }
            }

            /// <summary>
            /// Unlike the members gated on Initalized, the alpha and Z mode members read clientMode
            /// directly; before the first connection they give null, 0 and -1.
            /// </summary>
            public List<string> AlphaModes
            {
                get
                {
                    return category.clientMode?.AlphaModes;
                }
            }

            public Dictionary<string, int> AlphaModesDict
            {
                get
                {
                    return category.clientMode?.AlphaModesDict;
                }
            }

            public int CurrentAlphaMode
            {
                get
                {
                    return category.clientMode?.CurrentAlphaMode ?? 0;
                }
            }

            public List<string> ZModes
            {
                get
                {
                    return category.clientMode?.ZModes;
                }
            }

            public Dictionary<string, int> ZModesDict
            {
                get
                {
                    return category.clientMode?.ZModesDict;
                }
            }

            public int CurrentZMode
            {
                get
                {
                    return category.clientMode?.CurrentZMode ?? -1;
                }
            }
            /// <summary>
            /// This and the other forwarding methods below do nothing while Initalized is false.
            /// </summary>
            public void SetAssetLocalClock(IFireAsset asset, float time)
            {
                if (Initalized)
                {
                    category.clientMode.SetAssetLocalClock(asset, time);
                }
            }
            public void ResetPlayback(IFireAsset asset)
            {
                if (Initalized)
                {
                    category.clientMode.ResetPlayback(asset);
                }
            }
            public void SetPlaybackEventCode(IFireAsset asset, int eventCode)
            {
                if (Initalized)
                {
                    category.clientMode.SetPlaybackEventCode(asset, eventCode);
                }
            }
            public void SetPlaybackTrackMask(IFireAsset asset, string szTrackMask)
            {
                if (Initalized)
                {
                    category.clientMode.SetPlaybackTrackMask(asset, szTrackMask);
                }
            }
            public void SetActionValue(IFireAsset asset, int actionValue)
            {
                if (Initalized)
                {
                    category.clientMode.SetActionValue(asset, actionValue);
                }
            }

            public void SetPlaybackAnimationGraph(IFireAsset asset, String szAssetName)
            {
                if (Initalized)
                {
                    category.clientMode.SetPlaybackAnimationGraph(asset, szAssetName);
                }
            }

            /// <summary>
            /// Guarded twice: by Initalized here, and by a client null check in MainClientMode.
            /// </summary>
            public void StopAllSounds()
            {
                if (Initalized)
                {
                    category.clientMode.StopAllSounds();
                }
            }

            public void PlayScriptSound(string script)
            {
                if (Initalized)
                {
                    category.clientMode.PlayScriptSound(script);
                }
            }

            public void Play2DSound(string script)
            {
                if (Initalized)
                {
                    category.clientMode.Play2DSound(script);
                }
            }

            public void Play3DSound(string script)
            {
                if (Initalized)
                {
                    category.clientMode.Play3DSound(script);
                }
            }

            public void StopTrackedSound(string script)
            {
                if (Initalized)
                {
                    category.clientMode.StopTrackedSound(script);
                }
            }

            #region IFireGraphics Members


            public void SetTrackingMode(IFireAsset asset, TrackingMode mode)
            {
                if (Initalized)
                {
                    category.clientMode.SetTrackingMode(asset, mode);
                }
            }

            #endregion
        }

        /// <summary>
        /// One instance per connection. Init stores the client and sends the asset paths. The
        /// public methods send commands keyed by asset ID. The methods tagged NexusMessage take in
        /// viewer replies and rebuild asset status, shader definitions and the alpha and Z mode
        /// tables.
        /// </summary>
        class MainClientMode : INexusMode
        {
            FGXCategory category;
            INexusClient client;
            /// <summary>
            /// Assets loaded through this connection, kept so LoadedAsset can match a reply to its
            /// asset by ID.
            /// </summary>
            ListEventID<IFireAsset> assets = new ListEventID<IFireAsset>();
            List<FSLShaderPackage> m_kShaderDefinitions = null;
            List<string> m_kAlphaModes = null;
            List<string> m_kZModes = null;
            /// <summary>
            /// These defaults of 0 and -1 are the same values FireGraphicsImpl returns when there
            /// is no client mode.
            /// </summary>
            int m_iAlphaMode = 0;
            int m_iZMode = -1;
            /// <summary>
            /// Cursor state for the shader-definition stream: the package, set and variable
            /// currently being built between Begin and End messages.
            /// </summary>
            FSLShaderPackage m_kCurrentPackage = null;
            FSLConstantSet m_kCurrentCS = null;
            FSLSamplerSet m_kCurrentSS = null;
            FSLVariable m_kCurrentVar = null;

            public List<FSLShaderPackage> ShaderDefinitions
            {
                get
                {
                    return m_kShaderDefinitions;
                }
            }

            public List<string> AlphaModes
            {
                get
                {
                    return m_kAlphaModes;
                }
            }

            /// <summary>
            /// Maps an alpha mode name to its index in m_kAlphaModes. It is kept in step by
            /// AlphaModeOption.
            /// </summary>
            Dictionary<string, int> m_kAlphaModeRevMapping = new Dictionary<string, int>();

            public Dictionary<string, int> AlphaModesDict
            {
                get
                {
                    return m_kAlphaModeRevMapping;
                }
            }

            public int CurrentAlphaMode
            {
                get
                {
                    return m_iAlphaMode;
                }
            }

            public List<string> ZModes
            {
                get
                {
                    return m_kZModes;
                }
            }

            Dictionary<string, int> m_kZModeRevMapping = new Dictionary<string, int>();
            public Dictionary<string, int> ZModesDict
            {
                get
                {
                    return m_kZModeRevMapping;
                }
            }

            public int CurrentZMode
            {
                get
                {
                    return m_iZMode;
                }
            }

            /// <summary>
            /// The lists are created here, so this instance's getters are non-null even before any
            /// mode or definition messages arrive.
            /// </summary>
            public MainClientMode(FGXCategory category)
            {
                this.category = category;
                m_kShaderDefinitions = new List<FSLShaderPackage>();
                m_kAlphaModes = new List<string>();
                m_kZModes = new List<string>();
            }

            /// <summary>
            /// Sends the asset search locations framed by AssetPathBegin and AssetPathEnd: every
            /// base path first, then the name of every pak file among the virtual-space
            /// directories.
            /// </summary>
            public void Init(INexusClient client)
            {
                this.client = client;
                client.WarnUnhandled = false;

                IVirtualSpace vs = Context.Get<IVirtualSpace>();
                client.SendMessage("AssetPathBegin");
                foreach (string basePath in vs.BasePaths)
                {
                    client.SendMessage("AssetPathBase", basePath);
                }
                // Keeps only the directories that are VirtualPakFile instances; all other
                // directory types are skipped.
                var pakfiles = vs.Directories.Where(kPakFile => (kPakFile as VirtualPakFile != null))
                            .Select(kPakFile => (kPakFile as VirtualPakFile));
                foreach (var pakfile in pakfiles)
                {
                    client.SendMessage("AssetPathPakFile", pakfile.Name);
                }
                client.SendMessage("AssetPathEnd");
            }

            public void RequestShaderState()
            {
                if (client != null)
                {
                    client.SendMessage("RequestShaderState");
                }
            }


            /// <summary>
            /// The client is cleared first, so sends guarded by a client check stop. Setting
            /// Initalized to false raises GraphicsDetached. Tracked assets are marked None and the
            /// list is emptied, so a late LoadedAsset reply finds nothing to update.
            /// </summary>
            public void Shutdown()
            {
                client = null;
                category.graphics.Initalized = false;
                // reset asset status to none now that client is disconnected
                foreach (FireAssetImpl asset in assets)
                {
                    asset.Status = AssetStatus.None;
                }
                assets.Clear();
            }

            /// <summary>
            /// The asset is tracked and hooked for disposal before the request is sent, so the
            /// reply can be matched by its ID. It is returned at once, and its status changes later
            /// when LoadedAsset arrives.
            /// </summary>
            public IFireAsset LoadAsset(string file)
            {
                FireAssetImpl asset = new FireAssetImpl(category.graphics);
                asset.Name = file;
                asset.AssetDisposed += new EventHandler(asset_AssetDisposed);
                assets.Add(asset);

                client.SendMessage("LoadAsset", file, asset.ID);
                return asset;
            }

            /// <summary>
            /// This and the following sends use client without a check, so they depend on
            /// FireGraphicsImpl gating them on Initalized.
            /// </summary>
            public void SetAssetLocalClock(IFireAsset asset, float time)
            {
                client.SendMessage("SetAssetLocalClock", asset.ID, time);
            }

            public void SetPlaybackEventCode(IFireAsset asset, int eventCode)
            {
                client.SendMessage("SetPlaybackEventCode", asset.ID, eventCode);
            }

            public void SetPlaybackTrackMask(IFireAsset asset, string szTrackMask)
            {
                client.SendMessage("SetPlaybackTrackMask", asset.ID, szTrackMask);
            }

            public void ResetPlayback(IFireAsset asset)
            {
                client.SendMessage("ResetPlayback", asset.ID);
            }

            public void SetActionValue(IFireAsset asset, int actionValue)
            {
                client.SendMessage("SetActionValue", asset.ID, actionValue);
            }

            public void SetPlaybackAnimationGraph(IFireAsset asset, String szAssetName)
            {
                client.SendMessage("SetPlaybackAnimationGraph", asset.ID, szAssetName);

            }

            #region IFireGraphics Members

          

            public void SetTrackingMode(IFireAsset asset, TrackingMode mode)
            {
                // The enum goes over the wire as its integer value.
                client.SendMessage("SetTrackingMode", asset.ID, (int)mode);
            }

            #endregion
            
            /// <summary>
            /// Unlike its neighbors, this method checks client itself.
            /// </summary>
            public void StopAllSounds()
            {
                if (client != null)
                {
                    client.SendMessage("StopAllSounds");
                }
            }

            public void PlayScriptSound(string script)
            {
                client.SendMessage("PlayScriptSound", script);
            }

            public void Play2DSound(string script)
            {
                client.SendMessage("Play2DSound", script);
            }

            public void Play3DSound(string script)
            {
                client.SendMessage("Play3DSound", script);
            }

            public void StopTrackedSound(string script)
            {
                client.SendMessage("StopTrackedSound", script);
            }

            /// <summary>
            /// Removing a new delegate works because delegate equality compares target and method.
            /// The asset leaves local tracking either way, but RemoveAsset is sent only while a
            /// client is connected.
            /// </summary>
            void asset_AssetDisposed(object sender, EventArgs e)
            {
                FireAssetImpl asset = (FireAssetImpl)sender;
                asset.AssetDisposed -= new EventHandler(asset_AssetDisposed);
                assets.Remove(asset);

                if (client != null)
                {
                    client.SendMessage("RemoveAsset", asset.ID);
                }
            }

            /// <summary>
            /// An unknown ID is ignored. This covers, for example, a reply that arrives after
            /// Shutdown or after the asset was disposed.
            /// </summary>
            [NexusMessage]
            void LoadedAsset(int id, bool ok)
            {
                FireAssetImpl asset = (FireAssetImpl)assets.Find(id);
                if (asset != null)
                {
                    asset.Status = ok ? AssetStatus.Complete : AssetStatus.Failed;
                }
            }

            /// <summary>
            /// Marks the graphics facade initialized, which opens the Initalized-gated calls and
            /// raises GraphicsAttached.
            /// </summary>
            [NexusMessage]
            void ShaderComplete()
            {
                category.graphics.Initalized = true;
            }
            /// <summary>
            /// Messages sent under this name are accepted and discarded.
            /// </summary>
            [NexusMessage]
            void ShaderCallback(string message)
            {
            }
            /// <summary>
            /// Start of the definition stream. The expected order is ShaderDefinitionBegin, then
            /// constant or sampler sets whose variables are framed by VariableBegin and
            /// VariableEnd, then ShaderDefinitionEnd for each package, and finally
            /// ShaderDefinitionsComplete.
            /// </summary>
            [NexusMessage]
            void ShaderDefinitionsStart()
            {
                m_kShaderDefinitions.Clear();
                m_kCurrentPackage = null;
            }
            [NexusMessage]
            void ShaderDefinitionBegin(string szName)
            {
                m_kCurrentPackage = new FSLShaderPackage(szName);
            }
            /// <summary>
            /// Unlike ShaderComplete, this can also set the facade back to uninitialized, which
            /// raises GraphicsDetached.
            /// </summary>
            [NexusMessage]
            void ShaderCompleteStatus(bool complete)
            {
                category.graphics.Initalized = complete;
            }
            [NexusMessage]
            void ConstantSetBegin(string szName)
            {
                m_kCurrentCS = new FSLConstantSet(szName);
            }
            /// <summary>
            /// The name argument is not used. The set is attached to whichever package is currently
            /// open, so a package must have begun first.
            /// </summary>
            [NexusMessage]
            void ConstantSetEnd(string szName)
            {
                m_kCurrentPackage.ConstantSets.Add(m_kCurrentCS);
                m_kCurrentCS = null;
            }
            [NexusMessage]
            void SamplerSetBegin(string szName)
            {
                m_kCurrentSS = new FSLSamplerSet(szName);
            }
            /// <summary>
            /// The name argument is not used. The set is attached to the package currently open.
            /// </summary>
            [NexusMessage]
            void SamplerSetEnd(string szName)
            {
                m_kCurrentPackage.SamplerSets.Add(m_kCurrentSS);
                m_kCurrentSS = null;
            }
            [NexusMessage]
            void VariableBegin(string szParameters)
            {
                m_kCurrentVar = new FSLVariable(szParameters);
            }
            /// <summary>
            /// The variable joins the open constant set if there is one, otherwise the open sampler
            /// set. If neither is open, it is dropped.
            /// </summary>
            [NexusMessage]
            void VariableEnd(string szName)
            {
                if (m_kCurrentCS != null)
                {
                    m_kCurrentCS.Variables.Add(m_kCurrentVar);
                }
                else if (m_kCurrentSS != null)
                {
                    m_kCurrentSS.Variables.Add(m_kCurrentVar);
                }
                m_kCurrentVar = null;
            }

            /// <summary>
            /// Adds the finished package to the live list and clears the cursor for the next
            /// ShaderDefinitionBegin.
            /// </summary>
            [NexusMessage]
            void ShaderDefinitionEnd(string szName)
            {
                m_kShaderDefinitions.Add(m_kCurrentPackage);
                m_kCurrentPackage = null;
            }
            /// <summary>
            /// Fires ShadersDefinitionsAttached through the facade once the list is fully rebuilt.
            /// </summary>
            [NexusMessage]
            void ShaderDefinitionsComplete()
            {
                category.graphics.ShaderDefinitionsLoaded = true;
            }
            /// <summary>
            /// Clears the list and the name map together, so the indexes start again at 0.
            /// </summary>
            [NexusMessage]
            void AlphaModeBegin()
            {
                m_kAlphaModes.Clear();
                m_kAlphaModeRevMapping.Clear();
            }
            [NexusMessage]
            void ZModeBegin()
            {
                ZModes.Clear();
                m_kZModeRevMapping.Clear();
            }
            /// <summary>
            /// The index is the count before the add. The first option maps to 0, the second to 1.
            /// Dictionary.Add throws on a duplicate name before the list add runs, so the list and
            /// the map stay aligned.
            /// </summary>
            [NexusMessage]
            void AlphaModeOption(string message)
            {
                m_kAlphaModeRevMapping.Add(message, AlphaModes.Count);
                AlphaModes.Add(message);
            }
            [NexusMessage]
            void ZModeOption(string message)
            {
                m_kZModeRevMapping.Add(message, ZModes.Count);
                ZModes.Add(message);
            }
            /// <summary>
            /// The index is stored as sent, without a check against the number of options received.
            /// </summary>
            [NexusMessage]
            void AlphaMode(int iMode)
            {
                m_iAlphaMode = iMode;
            }
            /// <summary>
            /// The index is stored as sent, replacing the -1 default.
            /// </summary>
            [NexusMessage]
            void ZMode(int iMode)
            {
                m_iZMode = iMode;
            }
        }
    }
}
