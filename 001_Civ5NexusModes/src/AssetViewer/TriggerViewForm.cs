/*
 * Hosts the editor window for animation trigger files (.ftsxml). It holds one trigger document,
 * which may be linked to a parent asset that supplies event codes, animations, bone usage and
 * playback. LoadAsset and ClearAsset replace the document. They also rehook its Triggers add and
 * remove events, reset playback and undo state, and rebuild the timeline. UpdateTimeLine builds
 * one animation row per event code, with a sub-track row under it per trigger category. Keys are
 * kept in step with the document through AddTriggerToTrack and RemoveTriggerFromTrack. The form
 * registers with the asset manager and the launcher's idle loop, and unregisters when closed.
 * Saving writes bone usage to the parent before the trigger file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.IO;
using System.Windows.Forms;

using Telterex.Framework;
using Telterex.Framework.Controls;
using Telterex.Framework.Scrollables;
using Telterex.Framework.FirePlace;
using Telterex.Framework.Trigger;

using Civ5NexusModes.AssetViewer;
using Civ5NexusModes.AssetViewer.Validation;

using Granny = Telterex.Framework.Granny;

namespace Civ5NexusModes.AssetViewer
{
	/// <summary>
	/// Editor window for animation trigger files.
	/// </summary>
	[AssetType(".ftsxml")]
	[DisplayName("TriggerView")]
    [ImageProvider(typeof(Resources.ResourceTag), "res_trigger.png")]
	[Filter("Trigger Files (*.ftsxml)|*.ftsxml|All Files (*.*)|*.*")]
	[Telterex.Framework.Layout.LayoutWindow( "TriggerView" )]
	public partial class TriggerViewForm	: Form
									, IAssetProvider
									, IAssetTarget
									, Granny.IGrannyNameProvider
									, IServiceProvider
									, Telterex.Framework.Layout.ILayoutWindow
                                    , ISelectAssetItem
	{
        private const int DelaySendMs = 0;

		/// <summary>
		/// Clipboard format name shared by copy, paste and the paste menu's enable check.
		/// </summary>
		private const string TrackKeyData = "TriggerTrackKeyData";

		#region Asset Members
		/// <summary>
		/// Null means no file is attached, and Asset then returns an empty string.
		/// </summary>
		SourceControlFile						m_kSCCFile;
		bool									modified;
		IAssetProvider							parentAsset;
		/// <summary>
		/// Replaced only in LoadAsset and ClearAsset, always between BindDocument(false) and
		/// BindDocument(true), so only the current document drives the timeline.
		/// </summary>
		ITriggerSystem							document;
		#endregion

		#region Members
		/// <summary>
		/// Shown by Save when no parent asset is linked. LoadAsset resets its "don't show again"
		/// flag.
		/// </summary>
		DontShowAgainPopup						noParentPopup;
		UndoCollection							undoStack;
		TriggerViewSettings						settings;
		ValidateForm							validateForm;
		GameSimSettingsForm						simSettingForm;

		/// <summary>
		/// Launcher clock in seconds at the previous idle tick, used to measure real elapsed time.
		/// </summary>
		float									lastPlayTime;
		long									lastTicks;
		/// <summary>
		/// Timeline time up to which triggers have already been fired. ProcessTriggers fires only
		/// what lies between this and the current time.
		/// </summary>
		float									playLastTime;
		float									timeScale;
		/// <summary>
		/// Index into the time-sorted triggers; ProcessTriggers recomputes it on every call.
		/// </summary>
		int										playCurrentTrigger;
		#endregion

		#region Events

		#region ModifiedChanged
		/// <summary>
		/// Event called when the modified state has changed.
		/// </summary>
		public event EventHandler ModifiedChanged;

		#endregion

		#region AssetChanged
		/// <summary>
		/// Event called when the asset changed.
		/// </summary>
		public event EventHandler AssetChanged;

		#endregion

		#region EnableEditChanged
		/// <summary>
		/// Event called when the enable edit state changed.
		/// </summary>
		public event EventHandler EnableEditChanged;

		#endregion

		#region ParentAssetChanged
		/// <summary>
		/// Event called when the parent asset changed.
		/// </summary>
		public event EventHandler ParentAssetChanged;

		protected virtual void OnParentAssetChanged( EventArgs e )
		{
			EventHandler handler = ParentAssetChanged;

			if ( handler != null )
				handler( this, e );
		}

		#endregion

		#endregion

		#region Context Menus
		
		/// <summary>
		/// Set by the tree and time-track context-menu handlers before a popup opens. The point is
		/// in client coordinates of whichever control was clicked, and the menus use its X with
		/// XToTime.
		/// </summary>
		ScrollableTree.TreeNode					contextNode;
		Point									contextPoint;

		/// <summary>
		/// Track mode, set by a right-click on the time track, is the only mode that enables adding
		/// keys from the popup.
		/// </summary>
		private enum PopupMode
		{
			None,
			Tree,
			Track,
		}

		PopupMode								popupMode;

		#endregion

		#region Constructor

		/// <summary>
		/// The order matters. InitializeComponent must create the controls first. btnShowEmptyAnims
		/// and btnAddEntry must exist before ShowEmptyAnimations rebuilds the timeline and before
		/// Asset = "" calls ClearAsset, which sets EnableEdit and so touches btnAddEntry. TimeScale
		/// is set last so the button shows "1.00".
		/// </summary>
		public TriggerViewForm()
		{
			InitializeComponent();

			captionControl.AssetProvider = this;
			propertyGrid.ServiceProvider = this;

			settings = new TriggerViewSettings( this );
			undoStack = new UndoCollection();
			undoStack.StackChanged += undoStack_StackChanged;
			undoStack.PerformedRedo += undoStack_PerformedAction;
			undoStack.PerformedUndo += undoStack_PerformedAction;

			// Checked in ProcessCmdKey ahead of normal key handling. Space toggles play, B
			// rewinds, and E, A and T add effect, sound and transfer keys at the cursor.
			accelKeys = new AccelKey[]
			{
				new AccelKey( Keys.Control | Keys.Z, this.butUndo_Click ) ,
				new AccelKey( Keys.Control | Keys.Y, this.butRedo_Click ) ,

				new AccelKey( Keys.Control | Keys.X, this.menuCutKey_Click ) ,
				new AccelKey( Keys.Control | Keys.C, this.menuCopyKey_Click ) ,
				new AccelKey( Keys.Delete, this.menuDeleteKey_Click ) ,

				new AccelKey( Keys.Space, this.butTrackPlay_Click ) ,
				new AccelKey( Keys.B, this.butTrackBegin_Click ) ,
								
				new AccelKey( Keys.E, this.addTriggerEffect ) ,
				new AccelKey( Keys.A, this.addTriggerAudio ) ,
				new AccelKey( Keys.T, this.addTriggerTransfer) ,
			};

			simSettingForm = new GameSimSettingsForm();
			simSettingForm.FormClosing += simSettingForm_FormClosing;

			// setup the validate form
			validateForm = new ValidateForm();
			validateForm.ValidatorProvider = new ValidatorProvider();
			validateForm.Sender = this;
			validateForm.Text = "Validate Triggers";
			validateForm.FormClosing += validateForm_FormClosing;

			validateForm.ValidatorProvider.Name = ReflectionHelper.GetDisplayName( this );
			AddValidators();


			popupMode = PopupMode.None;

			noParentPopup = new DontShowAgainPopup();
			noParentPopup.Text = "No Linked Asset";
			noParentPopup.MessageHtml = @"<p><b><color name=""red"">Warning no linked asset</color></b></p><p>Any newly created <i>Transfer Triggers</i> will not contain any tangent information.</p><p>Any newly created <i>Effect Triggers</i> will not have their bone usage updated.</p>";

			// Registered so other windows can find this editor by file. FormClosed removes it.
			Context.Get<IAssetManager>().Assets.Add( this );

			Telterex.Nexus.Launcher.INexusLauncher nexus = Telterex.Framework.Context.Get<Telterex.Nexus.Launcher.INexusLauncher>();
			// Launcher shutdown goes through the same handler as closing the form, so unsaved
			// changes are offered for saving.
			nexus.NexusLauncherClosing += TriggerViewForm_FormClosing;
			nexus.IdleProcess += launcher_IdleProcess;

			// setup the time track events
			timeLineControl.TimeTrack.SelectedKeys.ItemCountChanged += this.SelectedKeys_ItemCountChanged;
			timeLineControl.TimeTrack.MovingKeyEnd += this.TimeTrack_MovingKeyEnd;
			timeLineControl.TimeTrack.ModifiedAction += this.TimeTrack_ModifiedAction;
			timeLineControl.TimeTrack.ContextMenuKey += TimeTrack_ContextMenuKey;
			timeLineControl.TimeTrack.MovingKey += this.TimeTrack_MovingKey;
			timeLineControl.TimeTrack.MouseDoubleClick += this.TimeTrack_MouseDoubleClick;

			// setup the scrollable tree events
			timeLineControl.ScrollableTree.SelectedItemChanged += new ScrollableTree.TreeNodeEventHandler( ScrollableTree_SelectedItemChanged );
			timeLineControl.ScrollableTree.ContextMenuItem += this.ScrollableTree_ContextMenuItem;
			timeLineControl.ScrollableTree.MouseDoubleClick += this.ScrollableTree_MouseDoubleClick;
			// Double-clicking is used for playback, so it must not also expand tree nodes.
			timeLineControl.ScrollableTree.EnableExpandDoubleClick = false;

			// setup the time ruler events
			timeLineControl.TimeRuler.CurrentTimeChanged += this.TimeRuler_CurrentTimeChanged;

			// create time scaling slider
			PopupSlider = new PopupSlider();
			PopupSlider.CurrentValueChanged += PopupSlider_CurrentValueChanged;

			// add show empty animations button
			ToolStrip toolStrip = timeLineControl.ToolStrip;

			btnShowEmptyAnims = (ToolStripButton)toolStrip.Items.Add( "Show Empty Animations", Properties.Resources.good, this.OnShowEmptyAnimations );
			btnShowEmptyAnims.DisplayStyle = ToolStripItemDisplayStyle.Image;

			toolStrip.Items.Add( new ToolStripSeparator() );

			// add event code entry
			btnAddEntry = (ToolStripButton)toolStrip.Items.Add( "Add Event Code", Properties.Resources.new_trigger, this.OnAddEventCodeEntry );
			btnAddEntry.DisplayStyle = ToolStripItemDisplayStyle.Image;
			// Enabled later by EnableEdit, which is why it starts disabled.
			btnAddEntry.Enabled = false;
			btnAddEntry.ToolTipText = "Add Custom Event Code";

			ShowEmptyAnimations = false;

			// An empty path makes the setter call ClearAsset, which gives the window a fresh,
			// editable, empty document.
			Asset = "";

			TimeScale = 1.0f;
		}

		/// <summary>
		/// Hides instead of closing, so the settings window and its position are reused.
		/// </summary>
		void simSettingForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				simSettingForm.Hide();
			}
		}

		/// <summary>
		/// Creates an effect trigger in the sub-track named "Effect" of the active or selected
		/// animation.
		/// </summary>
		private void addTriggerEffect(object sender, EventArgs e)
		{
			if ( document != null )
				addHotTriggerKey( document.TriggerFactory.Find("FTimedTriggerEffect"), "Effect" );
		}

		private void addTriggerAudio(object sender, EventArgs e)
		{
			if ( document != null )
				addHotTriggerKey( document.TriggerFactory.Find("FTimedTriggerSound"), "Sound" );
		}

        /// <summary>
        /// Items that are not ITrigger are ignored.
        /// </summary>
        public void SelectAssetItem(object item)
        {
            var trigger = item as ITrigger;
            if ( trigger != null )
                SelectTrigger( trigger );
        }

        /// <summary>
        /// The FindNode predicate does the work. On the first key whose trigger ID matches, it
        /// expands every ancestor row, selects only that key and moves the cursor to the trigger's
        /// time. The matching row is then scrolled into view. If nothing matches, the tree and
        /// selection are left as they were.
        /// </summary>
        public void SelectTrigger( ITrigger trigger )
        {
            ScrollableTree tree = timeLineControl.ScrollableTree;

            tree.BeginUpdate();

            ScrollableTree.TreeNode selectNode = tree.FindNode( ( ScrollableTree.TreeNode a ) =>
            {
                if ( a.Item is ScrollableItemTriggerTrack )
                {
                    ScrollableItemTriggerTrack track = (ScrollableItemTriggerTrack)a.Item;

                    foreach( ScrollableItemTriggerTrack.TriggerKey key in track.Keys )
                    {
                        if ( key.Trigger.ID == trigger.ID )
                        {
                            for( ScrollableTree.TreeNode parentNode = a.Parent; parentNode != null; parentNode = parentNode.Parent )
                            {
                                tree.ExpandNode( parentNode, true );
                            }

                            timeLineControl.TimeTrack.SelectedKeys.Clear();
                            timeLineControl.TimeTrack.SelectedKeys.Add( key );
                            CurrentTime = key.Trigger.Time;

                            return true;
                        }
                    }
                }

                return false;
            });

            tree.EndUpdate();

            if ( selectNode != null )
                tree.EnsureVisible( selectNode );
        }

		private void addTriggerTransfer(object sender, EventArgs e)
		{
			if ( document != null )
				addHotTriggerKey( document.TriggerFactory.Find("FTimedTriggerTransfer"), "Transfer" );
		}

		/// <summary>
		/// Prefers the animation being played over the tree selection. It looks for the child row
		/// whose text equals name, falls back to the first child, and adds the key at the cursor
		/// time. With no animation row, nothing is added.
		/// </summary>
		private void addHotTriggerKey( IMaker maker, string name )
		{
			ScrollableTree.TreeNode parentNode = ActiveAnimationNode;

			if ( parentNode == null )
				parentNode = SelectedAnimationNode;

			if ( parentNode != null )
			{
				var node = parentNode.Children.Find( delegate( ScrollableTree.TreeNode a )
				{
					return ((ScrollableItemTree)a.Item).Text.CompareTo( name ) == 0;
				});

				if ( node == null )
					node = parentNode.Children[0];

				AddNewKey( node, maker, timeLineControl.TimeRuler.CurrentTime );
			}
		}

		#endregion

		#region Public Properties - IAssetTarget

		public Form LayoutForm
		{
			get { return this; }
		}

		/// <summary>
		/// Only the file name part of the full asset path.
		/// </summary>
		public string TargetName
		{
			get { return Path.GetFileName( Asset ); }
		}

		#endregion

		#region Public Properties - Time Scale

		PopupSlider PopupSlider { get; set; }

		[ Browsable( false ) ]
		public float TimeScale
		{
			get { return timeScale; }
			// Negative values are clamped to 0, and 0 freezes playback because the idle tick
			// multiplies elapsed time by it. The button shows the scale with two decimals.
			set { timeScale = Math.Max( value, 0.0f ); btnTimeScale.Text = String.Format( "{0:f2}", timeScale ); }
		}
		#endregion

		#region ScrollableTree and TimeTrack Events
		/// <summary>
		/// Starts playback only when the row double-clicked is an animation row itself.
		/// </summary>
		private void ScrollableTree_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if ( SelectedAnimationExact != null )
			{
				ActivateSelectedAnimation();
				Playing = true;
			}
		}

		/// <summary>
		/// Starts playback only when no key is selected, so double-clicking a key does not start
		/// playback.
		/// </summary>
		private void TimeTrack_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if ( SelectedAnimation != null && timeLineControl.TimeTrack.SelectedKeys.Count == 0 )
			{
				ActivateSelectedAnimation();
				Playing = true;
			}
		}

		#endregion

		#region Add Event Code Methods

		/// <summary>
		/// The new event code gets a track with four default sub-tracks, IDs 1 to 4, and the root
		/// rows are re-sorted. When a parent is linked and empty animations are hidden,
		/// AddTrackToTree adds no row for a code not already in the tree, though the track stays in
		/// the document.
		/// </summary>
		private void OnAddEventCodeEntry( Object sender, EventArgs e )
		{
			NewEventCodeForm form = new NewEventCodeForm( document );

			if ( form.ShowDialog( this ) == DialogResult.OK )
			{
				TriggerTrack track = new TriggerTrack( form.EventCode );
				document.Tracks.Add( track );

				// add default sub tracks
				track.SubTracks.Add( new TriggerTrack.SubTrack( @"Sound", 1 ) );
				track.SubTracks.Add( new TriggerTrack.SubTrack( @"Effect", 2 ) );
				track.SubTracks.Add( new TriggerTrack.SubTrack( @"Transfer", 3 ) );
				track.SubTracks.Add( new TriggerTrack.SubTrack( @"Action", 4 ) );
							
				ScrollableTree tree = timeLineControl.ScrollableTree;
				tree.BeginUpdate();

				AddTrackToTree(tree, track);
				SortRootChildren(tree);

				tree.EndUpdate();

				Modified = true;
			}
		}
		#endregion

		#region Show Empty Animations
		private ToolStripButton btnShowEmptyAnims;
		private ToolStripButton btnAddEntry;
		private bool showEmptyAnimations;

		private bool ShowEmptyAnimations
		{
			get { return showEmptyAnimations; }
			// Each toggle rebuilds the whole timeline.
			set { showEmptyAnimations = value; btnShowEmptyAnims.Checked = showEmptyAnimations; UpdateTimeLine(); }
		}

		private void OnShowEmptyAnimations( Object sender, EventArgs e )
		{
			ShowEmptyAnimations = !ShowEmptyAnimations;
		}
		#endregion

		#region UndoStack Events
		/// <summary>
		/// Undo or redo actions whose style includes Tick or Delete clear the grid, so it does not
		/// keep showing an object those actions touched.
		/// </summary>
		private void undoStack_PerformedAction( object sender, UndoEventArgs e )
		{
			if ( ( e.Style & ( UndoActionStyle.Tick | UndoActionStyle.Delete ) ) != 0 )
				propertyGrid.SelectedObject = null;
		}

		AccelKey[] accelKeys;

		/// <summary>
		/// A key that matches an entry in accelKeys is consumed here and not passed on.
		/// </summary>
		protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
		{
			if ( KeyHelper.ProcessCmdKeys( this, EventArgs.Empty, keyData, accelKeys ) )
			{
				return true;
			}

			return base.ProcessCmdKey( ref msg, keyData );
		}

		/// <summary>
		/// Keeps the Undo and Redo buttons in step with the stack. It also redraws the keys and
		/// grid, since undo writes straight into trigger fields.
		/// </summary>
		void undoStack_StackChanged( object sender, EventArgs e )
		{
			butRedo.Enabled = undoStack.CanRedo;
			butUndo.Enabled = undoStack.CanUndo;

			timeLineControl.TimeTrack.Invalidate();
			propertyGrid.Refresh();
		}


		/// <summary>
		/// A right-click in the tree clears the key selection and uses Tree mode, so the track menu
		/// opens with the Keys submenu disabled.
		/// </summary>
		private void ScrollableTree_ContextMenuItem( object sender, ScrollableTree.TreeNodeEventArgs e )
		{
			contextNode = e.Node;
			contextPoint = timeLineControl.ScrollableTree.PointToClient( Cursor.Position );
			popupMode = PopupMode.Tree;

			timeLineControl.TimeTrack.SelectedKeys.Clear();
			timeLineControl.TimeTrack.Invalidate();

			popupTrack.Show( Cursor.Position );
		}

		/// <summary>
		/// Opens the key menu when keys are selected, otherwise the track menu. Both take their
		/// position from the saved context point.
		/// </summary>
		void TimeTrack_ContextMenuKey( object sender, ScrollableTree.TreeNode node, EventArgs e )
		{
			// save context info
			contextPoint = timeLineControl.TimeTrack.PointToClient( Cursor.Position );
			contextNode = node;
			popupMode = PopupMode.Track;

			if ( timeLineControl.TimeTrack.SelectedKeys.Count > 0 )
				popupKeys.Show( Cursor.Position );
			else
				popupTrack.Show( Cursor.Position );
		}

		void TimeTrack_ModifiedAction( object sender, EventArgs e )
		{
			Modified = true;
			propertyGrid.Refresh();
		}

		void TimeTrack_MovingKeyEnd( object sender, EventArgs e )
		{
			propertyGrid.Refresh();
		}

		/// <summary>
		/// Pushes every selected key's trigger into the grid, so several selected keys are edited
		/// together. This is why PropertyValueChanged can report a list of old values.
		/// </summary>
		void SelectedKeys_ItemCountChanged( object sender, EventArgs e )
		{
			propertyGrid.BeginSelected();

			foreach( IKey k in timeLineControl.TimeTrack.SelectedKeys )
			{
				ScrollableItemTriggerTrack.TriggerKey triggerKey = (ScrollableItemTriggerTrack.TriggerKey)k;

				propertyGrid.PushSelected( triggerKey.Trigger );
			}

			propertyGrid.EndSelected();			
		}

		#endregion

		#region ShowProperties/Show TriggerList

		private bool showProperties;
		private bool showTriggerList;

		private bool ShowProperties
		{
			get { return showProperties; }
			// Collapsing the second panel of splitterControl hides the property grid. The button
			// mirrors the state.
			set { showProperties = value; splitterControl.Panel2Collapsed = !showProperties; butShowProperties.Checked = showProperties; }
		}

		private void butShowProperties_Click(object sender, EventArgs e)
		{
			ShowProperties = !ShowProperties;
		}

		#endregion

		#region ParentAsset

		/// <summary>
		/// The old parent is unhooked before it is replaced, so its AssetChanged no longer reaches
		/// this form. The titles and timeline are then rebuilt, since event codes and animations
		/// come from the parent.
		/// </summary>
		public IAssetProvider ParentAsset
		{
			get
			{
				return parentAsset;
			}

			set
			{
				if ( parentAsset != null )
					parentAsset.AssetChanged -= parentAsset_AssetChanged;

				parentAsset = value;

				UpdateParentAssets();
				UpdateAssetTitles();
				UpdateTimeLine();

				if ( parentAsset != null )
					parentAsset.AssetChanged += parentAsset_AssetChanged;

				OnParentAssetChanged( EventArgs.Empty );
			}
		}

		/// <summary>
		/// When the parent's asset changes, the link is dropped. The timeline is then rebuilt from
		/// the trigger document alone.
		/// </summary>
		void parentAsset_AssetChanged( object sender, EventArgs e )
		{
			ParentAsset = null;
		}

		#endregion

		#region IAssetProvider Members

		public object AssetContents
		{
			get { return document; }
		}

		public SourceControlFile FileAsset
		{
			get { return m_kSCCFile; }
		}

		/// <summary>
		/// Asset is set before ParentAsset because ClearAsset (reached through an empty path) sets
		/// ParentAsset to null. In that order the given parent is kept.
		/// </summary>
		public void SetAsset( string asset, IAssetProvider parentAsset )
		{
			Asset = asset;
			ParentAsset = parentAsset;
		}

		public string Asset
		{
			get
			{
				return null == m_kSCCFile ? "" : m_kSCCFile.File.FullName;
			}

			// A non-empty path is first looked up among loaded providers. A match is brought to
			// the front instead of loading the file again; otherwise the file is loaded here.
			private set
			{
				if ( value != null && value.Length > 0 )
				{
					// look to see if this asset is already loaded
					IAssetProvider provider = Context.Get<IAssetManager>().Assets.FindByAsset( value );

					// show this window
					if ( provider != null )
					{
						provider.ShowIt();
					}
					else
					{
						// asset is not already loaded
						LoadAsset( value );
					}
				}
				else
				{
					ClearAsset();
				}
			}
		}

        /// <summary>
        /// Fires the triggers of the active (or selected) animation that lie between playLastTime
        /// and the current time, inclusive at both ends. Example: triggers at 0.2, 0.5 and 0.9 with
        /// playLastTime 0.4 and the cursor at 0.95 give a start index of 1, so 0.5 and 0.9 fire. If
        /// time has not moved forward, it only resyncs playLastTime, so rewinding fires nothing.
        /// </summary>
        private void ProcessTriggers()
        {
            float offset      = timeLineControl.TimeRuler.CurrentTime;
            float frameOffset = offset - playLastTime;

			if ( frameOffset <= 0.0f )
			{
                playLastTime = offset;
				return;
			}

			ScrollableItemTriggerAnimation animationTrack = ActiveAnimationItem;

			if ( animationTrack == null )
				animationTrack = SelectedAnimation;

			if ( animationTrack != null )
			{
                int eventCode = animationTrack.EventCode;

                TriggerCollection triggers = new TriggerCollection();

                // Every trigger whose TrackID matches is taken, whatever its sub-track, and the
                // list is re-sorted on each call.
                foreach( ITrigger t in document.Triggers )
                {
                    ITriggerTrackInfo trackInfo = t as ITriggerTrackInfo;

                    if ( trackInfo != null && eventCode == trackInfo.TrackID )
                        triggers.Add( t );
                }

                // sort the triggers by time
                triggers.Sort( (ITrigger a, ITrigger b) => { return Math.Sign( a.Time - b.Time ); } );

                int count = triggers.Count;

                playCurrentTrigger = 0;

                // find where the previous frame was at
                for( int i = 0; i < count; i++ )
                {
                    if ( triggers[i].Time >= playLastTime )
                        break;

                    playCurrentTrigger++;
                }

                // process the trigger
                {
                    if ( playCurrentTrigger >= 0 && playCurrentTrigger < count )
                    {
                        ITrigger t = triggers[playCurrentTrigger];

                        if ( t.Time <= offset )
                        {
                            for( int i = playCurrentTrigger; i < count; i++ )
                            {
                                t = triggers[i];

                                // bail once we are passed the end frame time
                                if ( t.Time > offset )
                                    break;

                                ProcessTrigger( t );

                                playCurrentTrigger++;
                            }
                        }
                    }
                }
			}

            playLastTime = offset;
        }

        /// <summary>
        /// The trigger is handed to the ITriggerHandler registered in Context.
        /// </summary>
        private void ProcessTrigger( ITrigger t )
        {
            Context.Get<ITriggerHandler>().ActivateTrigger( t );
        }

		/// <summary>
		/// If the loader returns null, an error is shown and the current document is left
		/// untouched. Otherwise the old document is unhooked before the swap and the new one hooked
		/// after. Edit mode is turned off, and the active animation, playback markers and undo
		/// history are reset. ParentAsset is not changed.
		/// </summary>
		bool LoadAsset( string pending_asset )
		{
			// load the triggers file
			ITriggerSystem loaded = Context.Get<Granny.IGrannyLoader>().LoadTriggerSystem( pending_asset , this );

			// check for problems loading
			if ( null == loaded )
			{
				MessageBox.Show( "Error loading animation trigger file file check error log", openFileDialog.Title, MessageBoxButtons.OK, MessageBoxIcon.Error );
				return false;
			}

			BindDocument( false );
			document = loaded;
			BindDocument( true );

			// reset asset
			m_kSCCFile = new SourceControlFile( pending_asset );
			Modified = false;
			EnableEdit = false;
			ActiveAnimation = null;
			ActiveEventCode = 0;

			ActiveAnimationItem = null;
			ActiveAnimationNode = null;

			undoStack.Clear();

			playLastTime = 0;
			playCurrentTrigger = 0;

			noParentPopup.DontShowAgain = false;

			propertyGrid.SelectedObject	= null;

			// update user interface
			UpdateAssetTitles();
			UpdateTimeLine();

			// raise change event
			if ( AssetChanged != null )
				AssetChanged( this, EventArgs.Empty );

			// return loaded
			return true;
		}

		#region Asset Document Binding

		/// <summary>
		/// Null-safe, so ClearAsset and LoadAsset can call it before any document exists.
		/// </summary>
		void BindDocument( bool bind )
		{
			if ( document != null )
			{
				if ( bind )
				{
					document.Triggers.AddedItem += Triggers_AddedItem;
					document.Triggers.RemovedItem += Triggers_RemovedItem;
				}
				else
				{
					document.Triggers.AddedItem -= Triggers_AddedItem;
					document.Triggers.RemovedItem -= Triggers_RemovedItem;
				}
			}
		}

		/// <summary>
		/// Handles the single item and, when present, each trigger in the batch collection.
		/// </summary>
		void Triggers_RemovedItem( object sender, ListEvent<ITrigger>.ListEventArgs e )
		{
			RemoveTriggerFromTrack( e.Item );

            if( e.Collection != null )
                foreach( ITrigger t in e.Collection )
                    RemoveTriggerFromTrack( t );
		}

		void Triggers_AddedItem( object sender, ListEvent<ITrigger>.ListEventArgs e )
		{
			AddTriggerToTrack( e.Item );

            if( e.Collection != null )
                foreach( ITrigger t in e.Collection )
                    AddTriggerToTrack( t );
		}

		IScrollableItem FindTriggerTrack( ITrigger trigger )
		{
			IKey fkey;
			return FindTriggerTrack( trigger, out fkey );
		}

		/// <summary>
		/// Scans every trigger-track row for a key holding this exact trigger instance and returns
		/// the row, with the key through fkey. Both are null when none is found.
		/// </summary>
		IScrollableItem FindTriggerTrack( ITrigger trigger, out IKey fkey )
		{
			IKey foundkey = null;

			// search for the trigger track
			ScrollableTree.TreeNode node = timeLineControl.ScrollableTree.FindNode( delegate( ScrollableTree.TreeNode a )
			{
				ScrollableItemTriggerTrack item = a.Item as ScrollableItemTriggerTrack;

				if ( item != null )
				{
					foreach( ScrollableItemTriggerTrack.TriggerKey key in item.Keys )
					{
						if ( key.Trigger == trigger )
						{
							foundkey = key;
							return true;
						}
					}
				}

				// continue looking
				return false;
			} );

			fkey = foundkey;
			return null != node ? node.Item : null;
		}

		void RemoveTriggerFromTrack( ITrigger trigger )
		{
			// lookup the scrollable item
			IScrollableItem item = FindTriggerTrack( trigger );

			if ( null != item )
			{
				ScrollableItemTriggerTrack track = (ScrollableItemTriggerTrack)item;

				track.Keys.Remove( track.Keys.Find( delegate( IKey key )
				{
					return ((ScrollableItemTriggerTrack.TriggerKey)key).Trigger == trigger;
				} ) );
			}
		}

		/// <summary>
		/// Calling this for a trigger that already has a key returns that key. Otherwise the key
		/// goes on the row whose sub-track ID and parent event code match the trigger's. If no such
		/// row is shown, nothing is added and null is returned.
		/// </summary>
		IKey AddTriggerToTrack( ITrigger trigger )
		{
			IKey fkey;
			IScrollableItem item = FindTriggerTrack( trigger, out fkey );

			// add it if it already doesn't exist
			if ( null == item )
			{
				ITriggerTrackInfo ti = (ITriggerTrackInfo)trigger;

				ScrollableTree.TreeNode node = timeLineControl.ScrollableTree.FindNode( delegate( ScrollableTree.TreeNode a )
				{
					ScrollableItemTriggerTrack subTrack = a.Item as ScrollableItemTriggerTrack;

					if ( subTrack != null )
					{
						ScrollableItemTriggerAnimation anim = (ScrollableItemTriggerAnimation)a.Parent.Item;

						if ( subTrack.ID == ti.SubTrackID &&
							anim.EventCode == ti.TrackID )
							return true;
					}

					return false;
				} );

				// Lookup parent tracks
				if ( null != node )
				{
					ScrollableItemTriggerTrack track = (ScrollableItemTriggerTrack)node.Item;

					// add the key to the tree
					IKey key = track.AddKey( trigger );
					timeLineControl.TimeTrack.Invalidate();

					return key;
				}
			}

			return fkey;
		}
		#endregion

		/// <summary>
		/// The window caption gets " (Modified)" while there are unsaved changes. The status link
		/// shows the parent's file name, or "No Link".
		/// </summary>
		void UpdateAssetTitles()
		{
			string title;

			title = Path.GetFileNameWithoutExtension( Asset );

			if ( Modified )
				title += " (Modified)";

			captionControl.Caption = title;
			this.Text = StringHelper.GetAssetTitle( Asset, "Animation Triggers" );

			stripSourceStatus.AssetProvider = this;

			stripLinkedAsset.Text = null != ParentAsset ? Path.GetFileName( ParentAsset.Asset ) : "No Link";
		}

		public bool Modified
		{
			get
			{
				return modified;
			}

			// Titles are updated and ModifiedChanged is raised only when the value really changes.
			set
			{
				if ( modified != value )
				{
					modified = value;
					UpdateAssetTitles();

					if ( ModifiedChanged != null )
						ModifiedChanged( this, EventArgs.Empty );
				}
			}
		}


		public bool EnableEdit
		{
			get
			{
				return timeLineControl.AllowEdit;
			}

			// Has no change check: each assignment redraws the keys, updates the Add Event Code
			// button and grid read-only state, and raises EnableEditChanged.
			set
			{
				timeLineControl.AllowEdit = value;
				timeLineControl.TimeTrack.Invalidate();
				btnAddEntry.Enabled = value;

				propertyGrid.ReadOnly = !timeLineControl.AllowEdit;

				if ( EnableEditChanged != null )
					EnableEditChanged( this, EventArgs.Empty );
			}
		}

		/// <summary>
		/// Every showing reapplies the saved bounds and splitter positions through settings.Load.
		/// </summary>
		public void ShowIt()
		{
			Show();
			WindowState = System.Windows.Forms.FormWindowState.Normal;

			Activate();

			settings.Load();
		}

		/// <summary>
		/// The new document is an empty system from the loader, and it is editable. Setting
		/// ParentAsset to null already rebuilds the timeline once; the document is hooked
		/// afterwards and the timeline is rebuilt again.
		/// </summary>
		public void ClearAsset()
		{
			BindDocument( false );

			m_kSCCFile	= null;
			document	= Context.Get<Granny.IGrannyLoader>().CreateTriggerSystem( this );

			Modified	= false;
			EnableEdit = true;
			ParentAsset	= null;

			ActiveAnimation = null;
			ActiveEventCode = 0;

			ActiveAnimationItem = null;
			ActiveAnimationNode = null;

			playLastTime = 0;
			playCurrentTrigger = 0;

			BindDocument( true );
			undoStack.Clear();

			UpdateAssetTitles();
			UpdateTimeLine();

			propertyGrid.SelectedObject	= null;

			// fire loaded event
			if ( AssetChanged != null )
				AssetChanged( this, EventArgs.Empty );
		}

		public void Reload()
		{
			if ( !LoadAsset( Asset ) )
				ClearAsset();
		}

		/// <summary>
		/// Bone usage goes to the parent before the trigger file. If the parent cannot be made
		/// editable, SaveBoneUsage throws: the file is not written and Modified stays set. Only a
		/// successful save clears the undo history.
		/// </summary>
		public void Save()
		{
			if ( null == ParentAsset && false == noParentPopup.DontShowAgain )
				noParentPopup.ShowDialog( this );

			try
			{
				SaveBoneUsage();

				Granny.IGrannyLoader loader = Context.Get<Granny.IGrannyLoader>();
				loader.SaveTriggerSystem( document, Asset, ParentAsset );
			}
			catch ( Exception e )
			{
				ExceptionLogger.Log( e );
				MessageBox.Show( "Error saving file. Check path name.", "Save Animation Triggers" );
				return;
			}
			
			undoStack.Clear();

			Modified	= false;
			UpdateAssetTitles();
		}

		/// <summary>
		/// The new path is attached before saving and stays attached even if Save fails.
		/// </summary>
		public void SaveAs( string file )
		{
			m_kSCCFile = new SourceControlFile( file );
			Save();
		}

		/// <summary>
		/// Collects the bone of every trigger that implements IBoneProvider; the list may contain
		/// repeats. The parent is marked modified and updated only when at least one bone is not
		/// yet in its usage, and then the whole list is passed.
		/// </summary>
		void SaveBoneUsage()
		{
			if ( null == parentAsset )
				return;

			AssetDocument		asset	= (AssetDocument)parentAsset.AssetContents;

			List<string>		bones = null;
			bool				hasNewBones = false;

			foreach( ITrigger t in document.Triggers )
			{
				Granny.IBoneProvider bone = t as Granny.IBoneProvider;

				if ( null != bone )
				{
                    if( bones == null )
					    bones = new List<string>();

					bones.Add( bone.Bone );

					hasNewBones |= !asset.HasBoneUsage( bone.Bone );
				}
			}

			if ( hasNewBones )
			{
				if ( !ToolStripSourceControlFile.EnableEdit( parentAsset ) )
					throw new IOException( "BoneUsage not saved" );

				parentAsset.Modified = true;
				asset.UpdateBonesUsage( bones );
			}
		}

		/// <summary>
		/// If SaveModified returns false, the close is cancelled. Also used for launcher shutdown.
		/// </summary>
		private void TriggerViewForm_FormClosing( object sender, FormClosingEventArgs e )
		{
			if ( !AssetProviderHelper.SaveModified( this, "Save Animation Triggers" ) )
			{
				e.Cancel = true;
				return;
			}

			// The helper windows' own FormClosing handlers decide how these Close calls end.
			simSettingForm.Close();
			validateForm.Close();

			settings.Save();
		}

		/// <summary>
		/// Drops the document and its event hooks, unregisters from the asset manager and detaches
		/// from the launcher, so the idle loop no longer calls a closed form.
		/// </summary>
		void TriggerViewForm_FormClosed( object sender, FormClosedEventArgs e )
		{
			ClearAsset();
			Context.Get<IAssetManager>().Assets.Remove( this );

			Telterex.Nexus.Launcher.INexusLauncher nexus = Telterex.Framework.Context.Get<Telterex.Nexus.Launcher.INexusLauncher>();
			nexus.NexusLauncherClosing -= TriggerViewForm_FormClosing;
			nexus.IdleProcess -= launcher_IdleProcess;
		}

		void UpdateParentAssets()
		{
			ScrollableTree list = timeLineControl.ScrollableTree;

			list.BeginUpdate();         
			list.EndUpdate();
		}

		/// <summary>
		/// Rebuilds the tree from scratch, and it also changes the document. With a parent
		/// AssetDocument, every parent event code gets a row, and its track is created or given the
		/// four standard sub-tracks. Next, a trigger whose sub-track is missing from its track gets
		/// a new sub-track named after its type. Finally all tracks are added and the root rows are
		/// sorted by event code.
		/// </summary>
		void UpdateTimeLine()
		{
			ScrollableTree tree = timeLineControl.ScrollableTree;

			tree.BeginUpdate();

			tree.Clear();

			// don't do anything if we don't have a document
			if ( document != null )
			{
				// add codes from nsz file
				if ( null != ParentAsset && ParentAsset.AssetContents is AssetDocument )
				{
					AssetDocument assetDocument = (AssetDocument)ParentAsset.AssetContents;

					foreach( int eventCode in assetDocument.EventCodes )
					{
						// create track
						ScrollableItemTriggerAnimation item = new ScrollableItemTriggerAnimation( this, Font, eventCode );
						item.Image = Properties.Resources.trigger;

						tree.Add( item );

						// search for trigger track
						TriggerTrack track = document.Tracks.Find( eventCode );

						// if missing track, fill it with default tracks
						if ( null == track )
						{
							track = new TriggerTrack( eventCode );
							document.Tracks.Add( track );

							// add default sub tracks
							track.SubTracks.Add( new TriggerTrack.SubTrack( @"Sound", 1 ) );
							track.SubTracks.Add( new TriggerTrack.SubTrack( @"Effect", 2 ) );
							track.SubTracks.Add( new TriggerTrack.SubTrack( @"Transfer", 3 ) );
							track.SubTracks.Add( new TriggerTrack.SubTrack( @"Action", 4 ) );
						}
						else
						{			
							// make sure track has common types
							AddEmptySubTrack( track, @"Sound" );
							AddEmptySubTrack( track, @"Effect" );
							AddEmptySubTrack( track, @"Transfer" );
							AddEmptySubTrack( track, @"Action" );
						}

					}
				}

				// create missing triggers tracks from loaded document
				foreach( ITrigger trigger in document.Triggers )
				{
					ITriggerTrackInfo triggerInfo = (ITriggerTrackInfo)trigger;

					// lookup the track for this track
					TriggerTrack track = document.Tracks.Find( triggerInfo.TrackID );

					if ( track != null &&
						 track.SubTracks.Find( triggerInfo.SubTrackID ) == null )
					{
						// build name of trigger
						string name =  ReflectionHelper.GetDisplayName( triggerInfo );

						// add new sub track
						TriggerTrack.SubTrack subTrack = AddEmptySubTrack( track, name );

						// The trigger is re-pointed to the new sub-track, so it lands on a visible
						// row.
						triggerInfo.SubTrackID = subTrack.ID;
					}
				}

				// add the tracks
				foreach( TriggerTrack track in document.Tracks )
				{				
					AddTrackToTree(tree, track);
				}

				SortRootChildren(tree);
			}

			tree.EndUpdate();
		}

		/// <summary>
		/// Looks the sub-track up by exact name. A new one gets the highest existing ID plus one,
		/// or 1 when the track has none. Example: IDs 1, 2 and 4 give 5.
		/// </summary>
		TriggerTrack.SubTrack AddEmptySubTrack( TriggerTrack track, string name )
		{
			// add missing sub track
			TriggerTrack.SubTrack subTrack = track.SubTracks.Find( delegate( TriggerTrack.SubTrack a )
			{
				return String.Compare( a.Name, name ) == 0;
			});

			if ( null == subTrack )
			{
				subTrack = new TriggerTrack.SubTrack( name, track.SubTracks.Select( s => s.ID ).DefaultIfEmpty( 0 ).Max() + 1 );
				track.SubTracks.Add( subTrack );
			}

			return subTrack;
		}

		void SortRootChildren( ScrollableTree tree )
		{
			// sort by tracks
			tree.Root.Sort( delegate( ScrollableTree.TreeNode a, ScrollableTree.TreeNode b )
			{
				return Math.Sign( ((ScrollableItemTriggerAnimation)a.Item).EventCode - ((ScrollableItemTriggerAnimation)b.Item).EventCode );
			} );
		}

		/// <summary>
		/// Reuses the root row for this track's event code if there is one. A missing row is
		/// created only when no parent is linked or empty animations are shown. The animation row
		/// is made visible when some sub-track has keys and an animation is loaded. Sub-track rows
		/// are sorted by display text.
		/// </summary>
		void AddTrackToTree( ScrollableTree tree, TriggerTrack track )
		{
			ScrollableTree.TreeNode trackNode = tree.Root.Find( delegate( ScrollableTree.TreeNode a )
			{
				return ( ( ScrollableItemTriggerAnimation )a.Item ).EventCode == track.ID;
			} );

			if ( null == trackNode )
			{
                if ( null != parentAsset && false == ShowEmptyAnimations )
					return;

				ScrollableItemTriggerAnimation animationItem = new ScrollableItemTriggerAnimation( this, Font, track.ID );
				animationItem.Image = Properties.Resources.trigger;
				trackNode = tree.Add( animationItem );
			}

			// add child tracks
			foreach( TriggerTrack.SubTrack subTrack in track.SubTracks )
			{
				ScrollableItemTriggerAnimation info = (ScrollableItemTriggerAnimation)trackNode.Item;

				ScrollableItemTriggerTrack subTrackItem = new ScrollableItemTriggerTrack( Font, subTrack, info, document );
				tree.Add( trackNode, subTrackItem );

				// show child tracks with content only if there is an animation
				if ( ((IList)subTrackItem.Keys).Count > 0 && info.Animation != null )
				{
					info.Visible = true;
				}
			}

			// sort child tracks
			trackNode.Children.Sort(
				delegate( ScrollableTree.TreeNode a, ScrollableTree.TreeNode b )
				{
					return string.Compare( a.Item.ToString(), b.Item.ToString() );
				} );
		}

		#endregion

		#region Open/Save Commands

		/// <summary>
		/// If the user cancels the save prompt, the current document stays.
		/// </summary>
		private void buttonOpen_CommandNewPressed( object sender, EventArgs e )
		{
			if ( AssetProviderHelper.SaveModified( this, "Save Animation Triggers" ) )
				ClearAsset();
		}

		private void buttonOpen_CommandOpenByFile( object sender, EventArgs e )
		{
			if ( !AssetProviderHelper.SaveModified( this, "Save Animation Triggers" ) )
				return;

			// The virtual-file browser reuses the dialog's filter, and the one-based FilterIndex
			// is reduced by one. Only the first selected file is opened. The parent link is
			// cleared before loading, so the new file is not tied to the old parent.
			OpenVirtualFileForm form = new OpenVirtualFileForm();
			form.FileFilters = openFileDialog.Filter;
			form.FilterIndex = openFileDialog.FilterIndex - 1;

			if ( form.ShowDialog() == DialogResult.OK )
			{
				foreach( IVirtualItem item in form.SelectedItems )
				{
					IVirtualFile file = item as IVirtualFile;

					if ( file != null )
					{
						ParentAsset = null;
						Asset = file.FullPath;
						break;
					}
				}
			}
		}

		private void buttonOpen_CommandOpenPressed( object sender, EventArgs e )
		{
			if ( !AssetProviderHelper.SaveModified( this, "Save Animation Triggers" ) )
				return;

			// Reloads only when a different path is chosen. The parent link is dropped before
			// loading.
			openFileDialog.FileName = Asset;

			if ( openFileDialog.ShowDialog() == DialogResult.OK && Asset.CompareTo( openFileDialog.FileName ) != 0 )
			{
				ParentAsset = null;
				Asset = openFileDialog.FileName;
			}
		}

		private void buttonSave_CommandSaveAsPressed( object sender, EventArgs e )
		{
			AssetProviderHelper.Save( this, "Save Animation Triggers", SaveMethod.SaveAs );
		}

		private void buttonSave_CommandSavePressed( object sender, EventArgs e )
		{
			AssetProviderHelper.Save( this, "Save Animation Triggers", SaveMethod.Save );
		}

		#endregion

		#region Settings

		/// <summary>
		/// Carries the window layout and playback toggles between sessions, stored under the
		/// launcher's settings key for this form. Most properties read and write the form directly,
		/// while Location, Split0 and Split1 are applied only in Load.
		/// </summary>
		private class TriggerViewSettings
		{
			private TriggerViewForm form;

			public TriggerViewSettings( TriggerViewForm form )
			{
				this.form = form;
				// Default bounds, used until a stored value replaces them.
				Location = new Rectangle( 200, 400, 779, 411 );
			}

			public void Load()
			{
				RegistryObject.Load( this, Context.Get<Telterex.Nexus.Launcher.INexusLauncher>().GetModuleSettingsRegkey( form ) );

				form.Bounds = Location;
				form.splitterControl.SplitterDistance = Split0;
				form.timeLineControl.SplitterDistance = Split1;
			}

			public void Save()
			{
				// Bounds and splitter positions are captured only in the Normal window state, so a
				// minimized or maximized size is never stored. The toggles are saved in any state.
				if ( form.WindowState == FormWindowState.Normal )
				{
					Location = form.Bounds;
					Split0 = form.splitterControl.SplitterDistance;
					Split1 = form.timeLineControl.SplitterDistance;
				}

				RegistryObject.Save( this, Context.Get<Telterex.Nexus.Launcher.INexusLauncher>().GetModuleSettingsRegkey( form ) );
			}

			public Rectangle Location { get; set; }

			public bool Looping
			{
				get { return form.Looping; }
				set { form.Looping = value; }
			}

			public bool PlayRegion
			{
				get { return form.PlayRegion; }
				set { form.PlayRegion = value; }
			}

			public bool ShowTriggerList
			{
				get { return form.ShowTriggerList; }
				set { form.ShowTriggerList = value; }
			}

			public int Split0 { get; set; }

			public int Split1 { get; set; }

			public bool ShowProperties
			{
				get { return form.ShowProperties; }
				set { form.ShowProperties = value; }
			}
		}

		#endregion
	}
}
