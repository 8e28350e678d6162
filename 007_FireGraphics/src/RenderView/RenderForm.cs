/*
 * Hosts a 3D view of one asset in a window and keeps it in step with a render client. Commands go
 * out as named messages through SendMessage, while the methods tagged NexusMessage take incoming
 * values, such as state names, shader progress, bounds, bone flags and colors, and mirror them
 * into the controls. Init must run first, because it stores the client; without a client every
 * outgoing message is dropped. SetAsset picks the asset that every later message is keyed by;
 * incoming per-asset messages are ignored unless their id matches it. The tracking mode decides
 * what the event-code and track-mask combos hold and which playback call a selection makes.
 */
namespace FireGraphics.RenderView
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    using Telterex;
    using Telterex.Framework;
    using Telterex.Framework.Camera;
    using Telterex.Framework.FirePlace;
    using Telterex.Framework.Granny;
    using Telterex.Nexus;
    using Telterex.Nexus.Launcher;

    [DisplayName("3D View")]
    [ImageProvider(typeof(Resources.ResourceTag), "viewer.png")]
    public partial class RenderForm : Form, INexusMode, IAssetViewerProvider, IAssetTarget
    {
        /// <summary>
        /// The render client; it stays null before Init and after Shutdown, and SendMessage drops
        /// messages while it is null.
        /// </summary>
        private INexusClient client;
        /// <summary>
        /// Becomes Active on the first ShaderComplete; BeginRender checks it so that completion
        /// handling runs only once on its own.
        /// </summary>
        private Status status = Status.Pending;

        /// <summary>
        /// Backing field of ParentAsset; the setter keeps the AssetChanged subscription on
        /// whichever provider is held here.
        /// </summary>
        private IAssetProvider parentAsset;

        /// <summary>
        /// Renderer settings dialog, created once and reused; it is shown non-modally and closed
        /// when this form closes.
        /// </summary>
        private RendererSettingsForm kRSForm;
        /// <summary>
        /// Bone display options dialog; it holds a reference to akColorTypes through ColorOptions.
        /// </summary>
        private BoneDisplayOptionsForm kBDOF;

        /// <summary>
        /// One color per EColorType value, indexed by the enum's integer value; indexes must be
        /// below COLORTYPE_COUNT.
        /// </summary>
        private Color[] akColorTypes = new Color[(int)EColorType.COLORTYPE_COUNT];

        /// <summary>
        /// Raises CameraUpdate, which pushes the projection and view matrices to the client.
        /// </summary>
        private Telterex.Framework.Camera.CameraState CameraState;
        /// <summary>
        /// Ties camera input on nexusView to CameraState; it is only held here so it stays
        /// referenced.
        /// </summary>
        private Telterex.Framework.Camera.CameraHandler CameraFormHandler;
        /// <summary>
        /// Window bounds that are loaded in ShowIt and saved in FormClosing.
        /// </summary>
        private RenderFormSettings settings;

        /// <summary>
        /// Backing field of the TrackingMode property; only the property's setter keeps the combos
        /// and the button text in step with it.
        /// </summary>
        private TrackingMode trackingMode;

        public RenderForm()
        {
            // Must run before anything below, because the handlers and the camera handler use
            // controls that it creates.
            this.InitializeComponent();

            this.captionControl.AssetProvider = this;
            this.settings = new RenderFormSettings(this);

            this.kRSForm = new RendererSettingsForm();
            this.kRSForm.AlphaModeChanged += new RendererSettingsForm.SettingChangedEventHandler( this.kRSForm_AlphaModeChanged );
            this.kRSForm.ZModeChanged += new RendererSettingsForm.SettingChangedEventHandler( this.kRSForm_ZModeChanged );
            this.kRSForm.BackgroundColorChanged += new RendererSettingsForm.BGColorChangedEventHandler( this.kRSForm_BackgroundColorChanged );

            this.kBDOF = new BoneDisplayOptionsForm();
            // The same array object is shared with the options form, so changes written here reach
            // its ColorOptions without copying.
            this.kBDOF.ColorOptions = this.akColorTypes;
            this.kBDOF.ColorTypeChanged += new ColorTypeChangedEventHandler( this.kBDOF_ColorTypeChanged );

            this.CameraState = new Telterex.Framework.Camera.CameraState();
            this.CameraState.CameraUpdate += new EventHandler( this.CameraState_CameraUpdate );
            this.CameraFormHandler = new Telterex.Framework.Camera.CameraHandler( this.nexusView, this.CameraState );
        }

        /// <summary>
        /// Sends the projection matrix first, then the view matrix, on every camera change.
        /// </summary>
        private void CameraState_CameraUpdate( object? sender, EventArgs e )
        {
            this.SendMessage( "ProjMatrixUpdate", this.CameraState.ProjMatrix.Data );
            this.SendMessage( "ViewMatrixUpdate", this.CameraState.ViewMatrix.Data );
        }

        /// <summary>
        /// Scales each 0–255 channel to 0–1 and forces alpha to 1; for example, (255, 128, 0)
        /// becomes [1.0, 0.502, 0.0, 1.0]. Nothing is sent when the IFireGraphics service is
        /// absent.
        /// </summary>
        private void kRSForm_BackgroundColorChanged( object? sender, Color kColor )
        {
            IFireGraphics kFireGrapics = Context.GetService<IFireGraphics>();
            if (kFireGrapics == null)
            {
                return;
            }

            float[] akValue = new float[4];
            akValue[0] = (float)kColor.R / 255.0f;
            akValue[1] = (float)kColor.G / 255.0f;
            akValue[2] = (float)kColor.B / 255.0f;
            akValue[3] = 1.0f;
            this.SendMessage( "SetBackgroundColor", akValue );
        }

        /// <summary>
        /// Undoes Init: it unregisters the client from its framework, drops the asset and its
        /// parent subscription, closes both dialogs and leaves the viewer list that Init joined.
        /// </summary>
        private void RenderForm_FormClosed( object? sender, FormClosedEventArgs e )
        {
            if( this.client is not null && this.client.Framework is not null )
            {
                this.client.Framework.RemoveClient( this.client );
            }

            // This assigns the property directly rather than calling SetAsset, so no SetAssetId or
            // RequestBounds message goes out here.
            this.Asset = null;
            this.ParentAsset = null;
            this.kRSForm.Close();
            this.kBDOF.Close();
            Context.Get<IAssetViewerManager>().AssetViewers.Remove( this );
        }

        /// <summary>
        /// Order matters: the client must be stored before SetWindow, since SendMessage does
        /// nothing without one.
        /// </summary>
        public void Init( INexusClient client )
        {
            this.client = client;
            this.client.WarnUnhandled = false;

            // Assign the form to the container.
            this.SendMessage( "SetWindow", nexusView );

            // Registers this form as a viewer; FormClosed removes it again.
            Context.Get<IAssetViewerManager>().AssetViewers.Add( this );
            this.ShowIt();
        }

        /// <summary>
        /// Clears the client after hiding the window, so later control events send nothing.
        /// </summary>
        public void Shutdown()
        {
            this.Hide();

            this.client = null;
        }

        #region Nexus Messages
        /// <summary>
        /// Pending until shaders report completion; Active afterwards.
        /// </summary>
        private enum Status
        {
            Pending,
            Active
        }

        /// <summary>
        /// Treats the first BeginRender like a ShaderComplete when no completion was seen; once
        /// Active it does nothing.
        /// </summary>
        [NexusMessage]
        private void BeginRender()
        {
            if (this.status == Status.Pending)
            {
                this.ShaderComplete();
            }
        }

        [NexusMessage]
        private void CurrentStateName( string stateName )
        {
            // Writes the label only when the text differs, using a culture-aware comparison.
            if( this.statusLabel.Text.CompareTo( stateName ) != 0 )
            {
                this.statusLabel.Text = stateName;
            }
        }

        [NexusMessage]
        private void CurrentTrackMode( int trackMode )
        {
            // Goes through the property, so the combos and the button text follow; the playback
            // object is not told, unlike in OnChangeTrackMode.
            TrackingMode = (TrackingMode)trackMode;
        }

        [NexusMessage]
        private void CurrentEventCode( int iEC )
        {
            // Returns early when the current selection already has this code, which avoids another
            // SelectedIndexChanged and another playback call.
            EventCodeType? current = this.cmbEventCodes.SelectedItem as EventCodeType;
            if( current != null && current.Code == iEC )
            {
                return;
            }

            // The loop does not stop at a match, so when several items share the code the last one
            // ends up selected.
            foreach( var ec in this.cmbEventCodes.Items )
            {
                EventCodeType? ect = ec as EventCodeType;
                if( ect != null && ect.Code == iEC )
                {
                    this.cmbEventCodes.SelectedItem = ec;
                }
            }
        }

        /// <summary>
        /// Selects the entry whose text equals the mask; if none matches, the selection stays as it
        /// is.
        /// </summary>
        [NexusMessage]
        private void CurrentTrackMask( string szTrackMask )
        {
            foreach( var tn in this.cmbTrackMasks.Items )
            {
                string? strTN = tn as string;
                if( strTN == szTrackMask )
                {
                    this.cmbTrackMasks.SelectedItem = tn;
                }
            }
        }

        [NexusMessage]
        private void EndRender()
        {
        }

        /// <summary>
        /// Resets the status area and rebuilds both combos; the track-mask list always starts with
        /// "None", then adds the asset's track names.
        /// </summary>
        [NexusMessage]
        private void ShaderComplete()
        {
            this.statusLabel.Text     = "Ready";
            this.statusProgress.Visible = false;
            this.RendererSettings.Enabled = true;

            // Track modes need an asset, so the button stays disabled while none is set.
            this.btnTrackMode.Enabled = this.Asset is not null;

            status = Status.Active;

            this.UpdateEventCodesCombo();

            this.cmbTrackMasks.BeginUpdate();
            this.cmbTrackMasks.Items.Clear();
            this.cmbTrackMasks.Items.Add( "None" );
            this.cmbTrackMasks.SelectedItem = "None";
            if (this.Asset is not null)
            {
                IAssetManager kAssetManager = Context.Get<IAssetManager>();
                // The asset is looked up again by its name in the asset manager to reach its
                // contents; nothing beyond "None" is listed if that lookup or any provider along
                // the chain returns null.
                IAssetProvider kAsset = kAssetManager.Assets.FindByAsset( this.Asset.Name );
                if (kAsset is not null && kAsset.AssetContents is not null)
                {
                    IGrannyFileProvider? pProvider = kAsset.AssetContents as IGrannyFileProvider;
                    if (pProvider is not null)
                    {
                        IGrannyNameProvider? pNameProvider = pProvider.GrannyNameProvider;
                        if (pNameProvider is not null)
                        {
                            foreach (string? trackName in pNameProvider.TrackNames)
                            {
                                this.cmbTrackMasks.Items.Add( trackName );
                            }
                        }
                    }
                }
            }
            this.cmbTrackMasks.EndUpdate();
        }

        /// <summary>
        /// Expects at least four comma-separated fields: label, file path, current step and total
        /// steps. For example, "Build,shaders/lit.fx,3,10" shows "Build: lit.fx" with the bar at 3
        /// of 10. Fewer fields throw IndexOutOfRangeException.
        /// </summary>
        [NexusMessage]
        private void ShaderCallback( string message )
        {
            string[] strs = message.Split( ',' );
            this.statusLabel.Text = string.Format( "{0}: {1}", strs[0], Path.GetFileName( strs[1] ) );
            // Maximum is set before Value because ProgressBar throws when Value lies outside its
            // range; raising the limit first lets the new value fit.
            this.statusProgress.Maximum = Transpose.FromString<int>( strs[3] );
            this.statusProgress.Value = Transpose.FromString<int>( strs[2] );
            this.statusProgress.Visible = true;
        }

        [NexusMessage]
        private void BoundCenter( int id, Vec3 kCenter )
        {
            // A lifted comparison with a null Asset is false, so bounds are ignored while no asset
            // is set.
            if (id == this.Asset?.ID)
            {
                this.CameraState.BoundCenter = kCenter;
            }
        }

        [NexusMessage]
        private void BoundMin( int id, Vec3 kMin )
        {
            if (id == this.Asset?.ID)
            {
                this.CameraState.BoundMinimum = kMin;
            }
        }

        [NexusMessage]
        private void BoundMax( int id, Vec3 kMax )
        {
            if (id == this.Asset?.ID)
            {
                this.CameraState.BoundMaximum = kMax;
            }
        }
        #endregion

        #region IAssetTarget
        /// <summary>
        /// Yields the asset's file name plus a suffix, for example "assets/ship.dat" becomes
        /// "ship.dat (3D View)"; it is empty without an asset.
        /// </summary>
        public string TargetName
        {
            get
            {
                if (this.Asset is null)
                {
                    return string.Empty;
                }

                return Path.GetFileName( this.Asset.Name ) + " (3D View)";
            }
        }
        #endregion

        #region IAssetViewer
        /// <summary>
        /// The window is shown before the saved bounds are applied, so the stored Location
        /// overrides the designer size.
        /// </summary>
        public void ShowIt()
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
            this.Activate();

            this.settings.Load();
        }
        #endregion

        #region Logic
        /// <summary>
        /// Single outlet for outgoing messages; it drops them silently when no client is attached.
        /// </summary>
        private void SendMessage( string message, params object[] args )
        {
            if( this.client is not null )
            {
                this.client.SendMessage( message, args );
            }
        }

        public IAssetProvider ParentAsset
        {
            get
            {
                return parentAsset;
            }
            // Unsubscribes from the old provider before switching; a fresh delegate for the same
            // target and method compares equal, so the removal matches the earlier subscription.
            set
            {
                if (parentAsset is not null)
                {
                    parentAsset.AssetChanged -= new EventHandler( parentAsset_AssetChanged );
                }

                parentAsset = value;

                if (parentAsset is not null)
                {
                    parentAsset.AssetChanged += new EventHandler( parentAsset_AssetChanged );
                }
            }
        }

        /// <summary>
        /// A change in the parent asset clears this view entirely instead of reloading it.
        /// </summary>
        private void parentAsset_AssetChanged( object? sender, EventArgs e )
        {
            this.SetAsset( null, null );
        }

        public IFireAsset? Asset { get; private set; }

        /// <summary>
        /// A null asset clears everything: parent detached, caption empty, buttons disabled, and id
        /// 0 sent for both SetAssetId and RequestBounds. A valid asset sends its own ID, and the
        /// bounds come back through BoundCenter, BoundMin and BoundMax.
        /// </summary>
        public void SetAsset( IFireAsset? asset, IAssetProvider? parent )
        {
            this.Asset = asset;
            bool isValid = asset is not null;

            this.ParentAsset = (true == isValid) ? parent : null;
            btnTrackMode.Enabled = isValid;

            string? name = (true == isValid) ? asset!.Name : "";
            this.captionControl.Caption = Path.GetFileName( name );

            this.SendMessage( "SetAssetId", (true == isValid) ? asset!.ID : 0 );

            this.SendMessage( "RequestBounds", (true == isValid) ? asset!.ID : 0 );

            this.FPSToggle.Enabled = isValid;
        }

        /// <summary>
        /// Shows the dialog once, owned by this form, then refreshes its mode lists from the
        /// IFireGraphics service; without the service the dialog opens with its previous lists.
        /// </summary>
        private void RendererSettings_Click( object? sender, EventArgs e )
        {
            if( !this.kRSForm.Visible )
            {
                this.kRSForm.Show( this );
            }
            this.kRSForm.Activate();

            IFireGraphics kFireGrapics = Context.GetService<IFireGraphics>();
            if (kFireGrapics == null)
            {
                return;
            }

            this.kRSForm.SetAlphaModes( kFireGrapics.AlphaModes, kFireGrapics.CurrentAlphaMode );
            this.kRSForm.SetZModes( kFireGrapics.ZModes, kFireGrapics.CurrentZMode );
        }

        /// <summary>
        /// Converts the chosen display string to its numeric Z mode; strings missing from
        /// ZModesDict send nothing.
        /// </summary>
        private void kRSForm_ZModeChanged( object? sender, string szValue )
        {
            IFireGraphics kFireGrapics = Context.GetService<IFireGraphics>();
            if (kFireGrapics == null)
            {
                return;
            }

            int iZMode;
            if(kFireGrapics.ZModesDict.TryGetValue(szValue, out iZMode))
            {
                this.SendMessage( "SetZMode", iZMode );
            }
        }

        /// <summary>
        /// Same lookup as the Z mode handler, using AlphaModesDict and SetAlphaMode.
        /// </summary>
        private void kRSForm_AlphaModeChanged( object? sender, string szValue )
        {
            IFireGraphics kFireGrapics = Context.GetService<IFireGraphics>();
            if (kFireGrapics == null)
            {
                return;
            }

            int iAlphaMode;
            if(kFireGrapics.AlphaModesDict.TryGetValue(szValue, out iAlphaMode))
            {
                this.SendMessage( "SetAlphaMode", iAlphaMode );
            }
        }

        private void nexusView_Resize( object? sender, EventArgs e )
        {
            this.SendMessage( "WindowResized" );
        }

        /// <summary>
        /// Runs before FormClosed, while the window still has its final bounds.
        /// </summary>
        private void RenderForm_FormClosing( object? sender, FormClosingEventArgs e )
        {
            this.settings.Save();
        }

        /// <summary>
        /// Each bone toggle sends the current asset ID, or 0 without an asset, together with the
        /// item's new checked state.
        /// </summary>
        private void BoneShowPoints_CheckedChanged( object? sender, EventArgs e )
        {
            ToolStripMenuItem? bmi = sender as ToolStripMenuItem;
            this.SendMessage( "BoneShowPoints", this.Asset is not null ? this.Asset.ID : 0, bmi.Checked );
        }

        private void BoneShowAxis_CheckedChanged( object? sender, EventArgs e )
        {
            ToolStripMenuItem? bmi = sender as ToolStripMenuItem;
            this.SendMessage( "BoneShowAxes", this.Asset is not null ? this.Asset.ID : 0, bmi.Checked );
        }

        private void BoneShowConnections_CheckedChanged( object? sender, EventArgs e )
        {
            ToolStripMenuItem? bmi = sender as ToolStripMenuItem;
            this.SendMessage( "BoneShowConnections", this.Asset is not null ? this.Asset.ID : 0, bmi.Checked );
        }

        private void BoneShowLabels_CheckedChanged( object? sender, EventArgs e )
        {
            ToolStripMenuItem? bmi = sender as ToolStripMenuItem;
            this.SendMessage( "BoneShowLabels", this.Asset is not null ? this.Asset.ID : 0, bmi.Checked );
        }

        private void BoneShowPositions_CheckedChanged( object? sender, EventArgs e )
        {
            ToolStripMenuItem? bmi = sender as ToolStripMenuItem;
            this.SendMessage( "BoneShowPositions", this.Asset is not null ? this.Asset.ID : 0, bmi.Checked );
        }

        private void BoneShowIndices_CheckedChanged( object? sender, EventArgs e )
        {
            ToolStripMenuItem? bmi = sender as ToolStripMenuItem;
            this.SendMessage( "BoneShowIndices", this.Asset is not null ? this.Asset.ID : 0, bmi.Checked );
        }

        /// <summary>
        /// Sends the whole filter text on every keystroke.
        /// </summary>
        private void BoneFilter_TextChanged( object? sender, EventArgs e )
        {
            this.SendMessage( "BoneSetFilter", this.Asset is not null ? this.Asset.ID : 0, this.BoneFilter.Text );
        }

        /// <summary>
        /// Setting Checked here raises CheckedChanged, which sends BoneShowPoints back out with the
        /// same value; the sibling handlers below echo in the same way.
        /// </summary>
        [NexusMessage]
        private void BoneShowPointsEnabled( int id, bool bEnable )
        {
            if (id != this.Asset?.ID)
            {
                return;
            }

            this.BoneShowPoints.Checked = bEnable;
        }

        [NexusMessage]
        private void BoneShowAxesEnabled( int id, bool bEnable )
        {
            if (id != this.Asset?.ID)
            {
                return;
            }

            this.BoneShowAxis.Checked = bEnable;
        }

        [NexusMessage]
        private void BoneShowConnectionsEnabled( int id, bool bEnable )
        {
            if (id != this.Asset?.ID)
            {
                return;
            }

            this.BoneShowConnections.Checked = bEnable;
        }

        [NexusMessage]
        private void BoneShowLabelsEnabled( int id, bool bEnable )
        {
            if (id != this.Asset?.ID)
            {
                return;
            }

            this.BoneShowLabels.Checked = bEnable;
        }

        [NexusMessage]
        private void BoneShowPositionsEnabled( int id, bool bEnable )
        {
            if (id != this.Asset?.ID)
            {
                return;
            }

            this.BoneShowPositions.Checked = bEnable;
        }

        [NexusMessage]
        private void BoneShowIndicesEnabled( int id, bool bEnable )
        {
            if (id != this.Asset?.ID)
            {
                return;
            }

            this.BoneShowIndices.Checked = bEnable;
        }

        /// <summary>
        /// Assigning Text raises TextChanged, so the filter is sent back to the client as well.
        /// </summary>
        [NexusMessage]
        private void BoneSetFilter( int id, string szFilter )
        {
            if (id != this.Asset?.ID)
            {
                return;
            }

            this.BoneFilter.Text = szFilter;
        }

        /// <summary>
        /// iColorType must be a valid index into akColorTypes, or the store throws; the array is
        /// handed to the dialog again after each change.
        /// </summary>
        [NexusMessage]
        private void ColorType( int id, int iColorType, Color kColor )
        {
            if (id != this.Asset?.ID)
            {
                return;
            }

            this.akColorTypes[iColorType] = kColor;
            this.kBDOF.ColorOptions = this.akColorTypes;
        }

        private void BoneDisplay_ButtonClick( object? sender, EventArgs e )
        {
            if( !this.kBDOF.Visible )
            {
                this.kBDOF.Show( this );
            }
            this.kBDOF.Activate();
        }

        /// <summary>
        /// The enum value is converted to an int, used both as the array index and as the index
        /// sent in SetColorOption.
        /// </summary>
        private void kBDOF_ColorTypeChanged( object? sender, ColorTypeChangedEventArgs e )
        {
            this.akColorTypes[Convert.ToInt32( e.Type )] = e.Value;
            this.SendMessage( "SetColorOption", this.Asset is not null ? this.Asset.ID : 0, Convert.ToInt32( e.Type ), e.Value );
        }

        /// <summary>
        /// Sends the button's checked state as it stands when Click is handled.
        /// </summary>
        private void FPSToggle_Click( object? sender, EventArgs e )
        {
            ToolStripButton? tsb = sender as ToolStripButton;
            this.SendMessage( "SetFPSEnable", this.Asset is not null ? this.Asset.ID : 0, tsb.Checked );
        }

        /// <summary>
        /// Setting Checked does not raise Click, so unlike the bone flags this is not echoed back.
        /// </summary>
        [NexusMessage]
        private void FPSEnable( int id, bool bEnable )
        {
            if (id != this.Asset?.ID)
            {
                return;
            }

            this.FPSToggle.Checked = bEnable;
        }

        /// <summary>
        /// Rebuilds the menu on each opening, one item per TrackingMode value, with the current
        /// mode checked and the mode stored in each item's Tag.
        /// </summary>
        private void btnTrackMode_DropDownOpening( object? sender, EventArgs e )
        {
            this.btnTrackMode.DropDownItems.Clear();
            var modes = Enum.GetValues( typeof( TrackingMode ) );
            foreach( TrackingMode m in modes )
            {
                var tsmi = (ToolStripMenuItem)this.btnTrackMode.DropDownItems.Add( m.ToString(), null, this.OnChangeTrackMode );
                tsmi.Tag = m;
                tsmi.Checked = m == this.trackingMode;
            }
        }

        /// <summary>
        /// Acts only on a real change: the event-code combo is enabled unless the mode is Forward,
        /// the track-mask combo only in Animate, and the event-code list is rebuilt.
        /// </summary>
        private TrackingMode TrackingMode
        {
            get
            {
                return this.trackingMode;
            }
            set
            {
                if( this.trackingMode != value )
                {
                    this.trackingMode = value;
                    this.btnTrackMode.Text = this.trackingMode.ToString();
                    this.cmbEventCodes.Enabled = this.trackingMode != TrackingMode.Forward;
                    this.cmbTrackMasks.Enabled = this.trackingMode == TrackingMode.Animate;
                    this.UpdateEventCodesCombo();
                }
            }
        }

        /// <summary>
        /// Null when there is no asset or the asset does not support playback, which turns the
        /// playback handlers into no-ops.
        /// </summary>
        private IFireAssetPlayback? Playback => this.Asset as IFireAssetPlayback;

        /// <summary>
        /// Does nothing unless the asset supports playback. The explicit rebuild below also runs
        /// when the chosen mode equals the current one, where the setter does nothing.
        /// </summary>
        private void OnChangeTrackMode( object? sender, EventArgs e )
        {
            IFireAssetPlayback? kPlayback = this.Playback;
            if( kPlayback != null )
            {
                var tsmi = (ToolStripMenuItem)sender;
                this.TrackingMode = (TrackingMode)tsmi.Tag;
                kPlayback.SetTrackingMode( this.TrackingMode );
                this.UpdateEventCodesCombo();
            }
        }

        /// <summary>
        /// Animate lists the asset's event codes from its name provider, Action lists global action
        /// values wrapped as EventCode, and every other mode leaves the list empty.
        /// </summary>
        private void UpdateEventCodesCombo()
        {
            this.cmbEventCodes.BeginUpdate();
            this.cmbEventCodes.Items.Clear();

            switch( this.TrackingMode )
            {
            case TrackingMode.Animate:
                if( this.Asset is not null )
                {
                    IAssetManager assetMgr = Context.Get<IAssetManager>();
                    IAssetProvider? asset = assetMgr.Assets.FindByAsset( this.Asset.Name );
                    if( asset is not null && asset.AssetContents is not null )
                    {
                        IGrannyFileProvider? pProvider = asset.AssetContents as IGrannyFileProvider;
                        if( pProvider is not null )
                        {
                            IGrannyNameProvider? pNameProvider = pProvider.GrannyNameProvider;
                            if( pNameProvider is not null )
                            {
                                foreach( EventCodeType? ect in pNameProvider.EventCodes )
                                {
                                    this.cmbEventCodes.Items.Add( ect );
                                }
                            }
                        }
                    }
                }
                break;
            case TrackingMode.Action:
                ActionValueProvider kActionValues = Context.Get<ActionValueProvider>();
                foreach (ActionValueProvider.ActionValue kActionValue in kActionValues.ActionValues)
                {
                    this.cmbEventCodes.Items.Add(new EventCode(kActionValue.ToString(), kActionValue.Value));
                }
                break;
            default:
                break;
            }

            this.cmbEventCodes.EndUpdate();
        }

        /// <summary>
        /// The item type depends on the mode: EventCodeType in Animate, EventCode in Action. A null
        /// or mismatched selection sends nothing.
        /// </summary>
        private void cmbEventCodes_SelectedIndexChanged( object? sender, EventArgs e )
        {
            IFireAssetPlayback? kPlayback = this.Playback;
            if( kPlayback != null )
            {
                switch( this.TrackingMode )
                {
                case TrackingMode.Forward:
                    break;
                case TrackingMode.Animate:
                    EventCodeType? ect = this.cmbEventCodes.SelectedItem as EventCodeType;
                    if( ect != null )
                    {
                        kPlayback.SetPlaybackEventCode( ect.Code );
                    }
                    break;
                case TrackingMode.Action:
                    EventCode? ec = this.cmbEventCodes.SelectedItem as EventCode;
                    if( ec != null )
                    {
                        // The float code is truncated to an int, so 2.9 becomes 2.
                        kPlayback.SetActionValue((int)ec.Code);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Selecting "None" clears the mask by sending an empty string; any other selection is
        /// passed through as the mask name.
        /// </summary>
        private void cmbTrackMasks_SelectedIndexChanged( object? sender, EventArgs e )
        {
            IFireAssetPlayback? kPlayback = this.Playback;
            string? szTM = this.cmbTrackMasks.SelectedItem as string;
            if( kPlayback != null && szTM != "None" )
            {
                kPlayback.SetPlaybackTrackMask( this.cmbTrackMasks.SelectedItem as string );
            }
            else if( kPlayback != null )
            {
                kPlayback.SetPlaybackTrackMask( "" );
            }
        }

        /// <summary>
        /// Persists the window bounds under this form's module settings key; the default rectangle
        /// stays in effect unless the load replaces Location.
        /// </summary>
        private class RenderFormSettings
        {
            private RenderForm form;

            public RenderFormSettings( RenderForm form )
            {
                this.form = form;
                this.Location = new System.Drawing.Rectangle( 400, 120, 533, 386 );
            }

            public void Load()
            {
                RegistryObject.Load( this, Context.Get<INexusLauncher>().GetModuleSettingsRegkey( this.form ) );
                this.form.Bounds = this.Location;
            }

            public void Save()
            {
                // Bounds are captured only in the Normal state, so closing while minimized or
                // maximized keeps the last normal rectangle.
                if( this.form.WindowState == FormWindowState.Normal )
                {
                    this.Location = this.form.Bounds;
                }
                RegistryObject.Save( this, Context.Get<INexusLauncher>().GetModuleSettingsRegkey( this.form ) );
            }
            public System.Drawing.Rectangle Location { get; set; }
        }
        #endregion

        /// <summary>
        /// Entry type for the Action mode list; the combo shows Name through ToString.
        /// </summary>
        public class EventCode
        {
            /// <summary>
            /// The name-only constructor is the only one that marks an entry Custom; Code stays 0
            /// until it is assigned.
            /// </summary>
            public EventCode(string name)
            {
                Name = name;
                Custom = true;
            }
            public EventCode(string name, float code)
            {
                Name = name;
                Code = code;
            }

            public bool Custom
            {
                get; private set;
            }
            public string Name
            {
                get; private set;
            }
            public float Code
            {
                get; set;
            }
            public override string ToString()
            {
                return Name;
            }
        }
    }
}
