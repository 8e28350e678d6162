/*
 * Drives the trigger editor's interaction: toolbar and hotkey commands, timeline playback, time
 * scaling, validation, property edits, context menus and clipboard transfer of trigger keys.
 * Playback runs from the launcher's idle callback. While Playing, each tick moves CurrentTime
 * forward by the elapsed seconds times TimeScale, then ProcessTriggers fires every trigger the
 * cursor passed. Moving the time ruler also pushes the new time to the linked asset's player.
 * Edits to triggers are applied straight to the document and recorded in undoStack with their
 * previous values, and they set Modified. The menu handlers depend on contextNode, contextPoint
 * and popupMode, which the context-menu events in the main file set before a popup is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;

using Granny = Telterex.Framework.Granny;

using Telterex.Framework;
using Telterex.Framework.Scrollables;
using Telterex.Framework.Controls;
using Telterex.Framework.FirePlace;
using Telterex.Framework.Trigger;

using Civ5NexusModes.AssetViewer.Validation;

namespace Civ5NexusModes.AssetViewer
{
	partial class TriggerViewForm
	{
		/// <summary>
		/// Also reached through Ctrl+Z in accelKeys. The Undo and Redo buttons are enabled by
		/// undoStack_StackChanged, not here.
		/// </summary>
		private void butUndo_Click( object sender, EventArgs e )
		{
			undoStack.PerformUndo();
		}

		private void butRedo_Click( object sender, EventArgs e )
		{
			undoStack.PerformRedo();
		}

		#region Menu Actions

		// Handle service requests
		public object GetService( Type serviceType )
		{
			if ( serviceType == typeof( Telterex.Framework.Granny.IGrannyNameProvider ) )
				return this;

			return base.GetService( serviceType );
		}

		public string GetEventCodeName( int eventCode )
		{
			return GNP.GetEventCodeName( eventCode );
		}

		public Granny.EventCodeType FindEventCodeType( int eventCode )
		{
			return GNP.FindEventCodeType( eventCode );
		}

		#region GNP Names Redirector
		public List<Granny.EventCodeType> EventCodes
		{
			get { return GNP.EventCodes; }
		}

		public List<String> BoneNames
		{
			get { return GNP.BoneNames; }
		}

		public List<string> TrackNames
		{
			get { return GNP.TrackNames; }
		}

		public List<string> GetAssets( Granny.AssetResourceType type )
		{
		    return GNP.GetAssets( type );
		}

		/// <summary>
		/// Resolves the name source from the linked parent asset. It is used only when the parent's
		/// contents are an AssetDocument. With no parent, no contents or another content type, it
		/// returns EmptyGrannyNameProvider.Empty, so the redirectors above need no null checks of
		/// their own.
		/// </summary>
		Granny.IGrannyNameProvider GNP
		{
			get 
			{
				if ( ParentAsset != null && ParentAsset.AssetContents != null )
				{
					AssetDocument doc = ParentAsset.AssetContents as AssetDocument;

					if ( doc != null )
						return doc.GrannyNameProvider;
				}

				return Granny.EmptyGrannyNameProvider.Empty;
			}
		}
		#endregion

		#endregion

		#region Playback Parameters

		/// <summary>
		/// Set from the selected animation row by ActivateSelectedAnimation. LoadAsset and
		/// ClearAsset reset it to 0.
		/// </summary>
		[ Browsable( false ) ]
		public int ActiveEventCode { get; private set; }

		private Granny.IGrannyAnimation activeAnimation;

		[ Browsable( false ) ]
		public Granny.IGrannyAnimation ActiveAnimation
		{
			get { return activeAnimation; }
			// The empty BeginUpdate/EndUpdate pair is used only to make the tree redraw its rows
			// against the new active animation.
			private set { activeAnimation = value; timeLineControl.ScrollableTree.BeginUpdate(); timeLineControl.ScrollableTree.EndUpdate(); }
		}

		/// <summary>
		/// Remembered separately from the tree selection. ProcessTriggers and the hotkey adders
		/// therefore keep targeting the animation that was started, even after the user selects
		/// another row.
		/// </summary>
		ScrollableItemTriggerAnimation ActiveAnimationItem { get; set; }
		ScrollableTree.TreeNode ActiveAnimationNode { get; set; }

		private bool playing;

		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool Playing
		{
			get { return playing; }

			set
			{
				// Acts only on a real change. When play starts with the region on and the cursor
				// at or past the region end, playback restarts from time 0, not from RangeStart.
				// Example: region 0.5 to 2.0 with the cursor at 2.0 gives CurrentTime 0.
				if ( playing != value )
				{
					playing = value;

					// reset
					if ( playing && PlayRegion && 
						CurrentTime >= timeLineControl.TimeRuler.RangeStart + 
									   timeLineControl.TimeRuler.RangeDuration )
					{
						CurrentTime = 0;
					}

					// update button
					butTrackPlay.Image = playing ? Properties.Resources.vcr_pause : Properties.Resources.vcr_play;
				}
			}
		}

		#region PlayRegion
		private bool playRegion;

		public bool PlayRegion
		{
			get { return playRegion; }

			set
			{
				playRegion = value;
				// The button's checked state is read back from the ruler, so it shows what the
				// ruler actually accepted. The tree is then refreshed.
				timeLineControl.TimeRuler.TrackRangeVisible = playRegion;
				butTrackRegion.Checked = timeLineControl.TimeRuler.TrackRangeVisible;

				timeLineControl.ScrollableTree.BeginUpdate();
				timeLineControl.ScrollableTree.EndUpdate();
			}
		}
		#endregion

		#region Looping
		private bool looping;

		[ Browsable( false ) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool Looping
			{
			get { return looping; }

			set
			{
				looping = value;
				butTrackLoop.Checked = looping;
			}
		}
		#endregion

		#region Time Range
		/// <summary>
		/// The time ruler holds the value. The setter writes only on change and scrolls the cursor
		/// into view. The ruler's CurrentTimeChanged event then updates the status label and the
		/// player.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public float CurrentTime
		{
			get { return timeLineControl.TimeRuler.CurrentTime; }

			set
			{              
				if ( timeLineControl.TimeRuler.CurrentTime != value )
				{
					timeLineControl.TimeRuler.CurrentTime = value;
					timeLineControl.TimeRuler.EnsureVisible();
				}
			}
		}

		private void butTrackBegin_Click( object sender, EventArgs e )
		{
			// Jumps to the region start when the region is on, otherwise to 0.
			CurrentTime = PlayRegion ? timeLineControl.TimeRuler.RangeStart : 0;
		}

		private void butTrackPlay_Click( object sender, EventArgs e )
		{
			Playing = !Playing;
		}

		private void butTrackStop_Click( object sender, EventArgs e )
		{
			// Pauses first, then rewinds to 0 whatever the region settings are.
			Playing = false;
			CurrentTime = 0;
		}

		private void butTrackEnd_Click( object sender, EventArgs e )
		{
			// Uses the region end when the region is on, otherwise the active animation's length.
			// If neither applies, the cursor does not move.
			if ( PlayRegion )
			{
				CurrentTime = timeLineControl.TimeRuler.RangeStart +
								timeLineControl.TimeRuler.RangeDuration;
			}
			else  if ( ActiveAnimation != null )
			{
				CurrentTime = ActiveAnimation.Duration;
			}
		}

		/// <summary>
		/// Runs on each launcher idle tick. lastPlayTime is refreshed even while paused, so
		/// resuming does not add the paused interval. Example: previous clock 10.00 s, now 10.05 s,
		/// TimeScale 2 gives an advance of 0.1 s.
		/// </summary>
		private void launcher_IdleProcess( object sender, EventArgs e )
		{
			// get elapsed frame time
			float localClock = Ticks.SecondsCount;
			float timeDelta = Playing ? localClock - lastPlayTime : 0.0f;
			lastPlayTime = localClock;

			CurrentTime = CurrentTime + ( timeDelta * TimeScale );

			// restart at the beginning of the time range if playing
			if ( Playing &&
				 PlayRegion &&
				 CurrentTime >= timeLineControl.TimeRuler.RangeStart + 
								timeLineControl.TimeRuler.RangeDuration )
			{
				// Jumps back to RangeStart. playLastTime is set to the same value, so the jump
				// backwards is not treated as forward travel when triggers are processed.
				if ( Looping )
				{
					CurrentTime = timeLineControl.TimeRuler.RangeStart;
					playLastTime = timeLineControl.TimeRuler.RangeStart;
				}
				else
				{
					// Without looping, the cursor is clamped to the region end and playback stops.
					CurrentTime = timeLineControl.TimeRuler.RangeStart +
									timeLineControl.TimeRuler.RangeDuration;

					playLastTime = CurrentTime;

					Playing = false;
				}
			}

			// Called on every tick, playing or not, so dragging the cursor forward by hand also
			// fires the triggers it passes.
			ProcessTriggers();
		}

		/// <summary>
		/// Returns a player only when the parent is an AssetViewForm whose document's Asset
		/// implements IFireAssetPlayback. In every other case it returns null. The parent's
		/// contents are cast to AssetDocument directly.
		/// </summary>
		IFireAssetPlayback Playback
		{
			get
			{
				AssetViewForm vf = ParentAsset as AssetViewForm;

				if ( null != vf )
				{
					AssetDocument ad = (AssetDocument)vf.AssetContents;

					return ad.Asset as IFireAssetPlayback;
				}

				return null;
			}
		}

		/// <summary>
		/// Shows the time in tick format. It then moves the player's local clock to the new time in
		/// TimeOnly tracking, and lastTicks records the wall clock in milliseconds.
		/// </summary>
		void TimeRuler_CurrentTimeChanged( object sender, TimeRulerControl.TimeRulerEventArgs e )
		{
			labelCurrentTime.Text = TimeCode.ToString( e.Time, TimeCodeFormat.Ticks );

			IFireAssetPlayback player = Playback;

			if ( null != player )
			{
				lastTicks = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

				player.SetLocalClock( e.Time );
				player.SetTrackingMode( TrackingMode.TimeOnly );
			}
		}
		#endregion
		
		#region Playing
		/// <summary>
		/// Unlike SelectedAnimation, this returns a value only when the first selected row is
		/// itself an animation row. Double-clicking a sub-track row in the tree therefore does not
		/// start playback.
		/// </summary>
		ScrollableItemTriggerAnimation SelectedAnimationExact
		{
			get
			{
				ScrollableTree.TreeNodeCollection nodes	= timeLineControl.ScrollableTree.SelectedNodes;

				if ( nodes.Count > 0 )
				{
					if ( nodes[0].Item is ScrollableItemTriggerAnimation )
					return (ScrollableItemTriggerAnimation)nodes[0].Item;
				}

				return null;
			}
		}

		/// <summary>
		/// Walks up from the first selected row to the nearest animation row. If no ancestor is
		/// one, the loop ends with node null, and null is returned.
		/// </summary>
		ScrollableTree.TreeNode SelectedAnimationNode
		{
			get
			{
				ScrollableTree.TreeNodeCollection nodes = timeLineControl.ScrollableTree.SelectedNodes;

				if ( nodes.Count > 0 )
				{
					ScrollableTree.TreeNode node = nodes[0];

					for( ; null != node; node = node.Parent )
					{
						if ( node.Item is ScrollableItemTriggerAnimation )
							break;                        
					}

					return node;
				}

				return null;
			}
		}

		ScrollableItemTriggerAnimation SelectedAnimation
		{
			get
			{
				ScrollableTree.TreeNode node = SelectedAnimationNode;

				if ( node != null )
					return (ScrollableItemTriggerAnimation)node.Item;

				return null;
			}
		}

		/// <summary>
		/// The play region is switched on even when no animation is selected. With a selection, the
		/// region becomes 0 to the animation's length. The active item and node are stored, and the
		/// player is told which event code to play.
		/// </summary>
		void ActivateSelectedAnimation()
		{
			PlayRegion = true;

			ScrollableItemTriggerAnimation anim = SelectedAnimation;

			if ( anim != null )
			{
				ActiveEventCode	= anim.EventCode;
				ActiveAnimation	= anim.Animation;

				ActiveAnimationItem = anim;
				ActiveAnimationNode = SelectedAnimationNode;

				timeLineControl.TimeRuler.RangeStart = 0;
				timeLineControl.TimeRuler.RangeDuration = anim.Duration;

				timeLineControl.ScrollableTree.BeginUpdate();
				timeLineControl.ScrollableTree.EndUpdate();

				IFireAssetPlayback player = Playback;

				if ( player != null )
				{
					player.SetPlaybackEventCode( anim.EventCode );
					player.SetTrackingMode( TrackingMode.TimeOnly );
				}
			}
		}

		/// <summary>
		/// Sets each selected key's duration to the full length of its animation. Keys whose
		/// animation row has no loaded animation are skipped. The old durations are collected in
		/// the same order as the triggers, so the undo entry can pair them by index.
		/// </summary>
		void menuSetDuration_Click( object sender, EventArgs e )
		{
			List<ITrigger> triggers = new List<ITrigger>();
			List<object> durations = new List<object>();

			foreach ( ScrollableItemTriggerTrack.TriggerKey key in timeLineControl.TimeTrack.SelectedKeys )
			{
				if ( key.Track.Animation.Animation == null ) continue;
				durations.Add( key.Trigger.Duration );
				key.Trigger.Duration = key.Track.Animation.Animation.Duration;

				triggers.Add( key.Trigger );
			}

			undoStack.Add( new UndoTriggerFields( triggers, "Duration", durations ) );

			Modified = true;
		}

		/// <summary>
		/// Activation must come first: it sets the region and the active animation that Playing and
		/// the idle loop use.
		/// </summary>
		void menuPlayTrack_Click( object sender, EventArgs e )
		{
			ActivateSelectedAnimation();
			Playing = true;
		}
		#endregion

		private void butTrackRegion_Click( object sender, EventArgs e )
		{
			PlayRegion	= !PlayRegion;
		}

		private void butTrackLoop_Click( object sender, EventArgs e )
		{
			Looping	= !Looping;
		}

		#region Time Scaling
		/// <summary>
		/// Alt-click resets the scale to 1.0. A plain click opens the slider just below the button,
		/// with a range of 0.1 to 4.0, starting at the current scale.
		/// </summary>
		private void btnTimeScale_ButtonClick( object sender, EventArgs e )
		{
			if ( KeyHelper.AltPressed )
			{
				TimeScale = 1.0f;
			}
			else
			{
				// create the popup window
				Point loc = toolStrip.PointToScreen( btnTimeScale.Bounds.Location );

				PopupSlider.ShowPopup( loc.X, loc.Y + btnTimeScale.Size.Height, 0.1f, 4.0f, TimeScale, 50 );
			}
		}

		void PopupSlider_CurrentValueChanged( object sender, PopupSlider.PopupSliderEventArgs e )
		{
			TimeScale = e.Current;
		}

		private void txtTimeScale_Leave( object sender, EventArgs e )
		{   
			ApplyCustomTimeScale();
		}

		private void txtTimeScale_KeyDown( object sender, KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Return )
			{
				ApplyCustomTimeScale();
				txtTimeScale.SelectAll();
			}
		}

		/// <summary>
		/// Text that does not parse keeps the old scale. Either way the box is rewritten from
		/// TimeScale with two decimals, and the setter clamps negative values. Examples: "abc"
		/// restores "1.00", and "-3" becomes "0.00".
		/// </summary>
		private void ApplyCustomTimeScale()
		{
			float newScale = 0f;
			if ( float.TryParse( txtTimeScale.Text, out newScale ) )
			{
				TimeScale = newScale;
			}
			txtTimeScale.Text = String.Format( "{0:f2}", TimeScale );
		}
		#endregion

		#region Validation
		/// <summary>
		/// One hidden instance is reused. On its first showing, while its Location is still
		/// Point.Empty, it is centred over this form. Every click restores it, activates it and
		/// reruns all registered tests.
		/// </summary>
		void buttonValidate_Click( object sender, EventArgs e )
		{
			if ( false == validateForm.Visible )
			{					
				if ( Point.Empty == validateForm.Location )
				{
					validateForm.Location = new Point( Location.X +
													   Size.Width / 2 -
													   validateForm.Size.Width / 2,
													   Location.Y +
													   Size.Height / 2 -
													   validateForm.Size.Height / 2 );
				}

				validateForm.Show( this );
			}

			validateForm.WindowState = FormWindowState.Normal;

			validateForm.Activate();

			validateForm.ValidatorProvider.RunTests( this );
		}

		/// <summary>
		/// A user close only hides the window, so the same instance keeps its position and results
		/// for the next Validate click.
		/// </summary>
		void validateForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if ( e.CloseReason == CloseReason.UserClosing )
			{
				e.Cancel = true;
				validateForm.Hide();
			}
		}

		/// <summary>
		/// Called once from the constructor. ValidateTriggers is the only validator registered
		/// here.
		/// </summary>
		void AddValidators()
		{
			validateForm.ValidatorProvider.Add( new ValidateTriggers() );
		}
		#endregion

		#endregion

		#region Trigger Tracks, Time Tracks

		#region Property Changed
		/// <summary>
		/// The grid has already written the new value. The undo entry pairs the selected triggers
		/// with the old values under the edited property's name. The triggers are gathered in
		/// SelectedKeys order, the same order in which SelectedKeys_ItemCountChanged pushed them
		/// into the grid.
		/// </summary>
		void propertyGrid_PropertyValueChanged( object s, PropertyValueChangedEventArgs e )
		{
			List<ITrigger> triggers = new List<ITrigger>();

			foreach( ScrollableItemTriggerTrack.TriggerKey key in timeLineControl.TimeTrack.SelectedKeys )
			{
				triggers.Add( key.Trigger );
			}

			// With several triggers selected, e.OldValue lists each one's old value.
			List<object> oldValues = e.OldValue as List<object>;
			undoStack.Add( oldValues != null ? new UndoTriggerFields( triggers, e.ChangedItem.PropertyDescriptor.Name, oldValues ) : new UndoTriggerFields( triggers, e.ChangedItem.PropertyDescriptor.Name, e.OldValue ) );

			Modified = true;
			timeLineControl.TimeTrack.Invalidate();
		}
		#endregion

		#region TimTrack
		/// <summary>
		/// Records the selected triggers' Time values as they stand when the event fires, as an
		/// undo entry for the Time field.
		/// </summary>
		void TimeTrack_MovingKey( object sender, EventArgs e )
		{
			List<ITrigger> triggers = new List<ITrigger>();
			List<object> times = new List<object>();

			foreach( ScrollableItemTriggerTrack.TriggerKey key in timeLineControl.TimeTrack.SelectedKeys )
			{
				triggers.Add( key.Trigger );
				times.Add( key.Trigger.Time );
			}

			undoStack.Add( new UndoTriggerFields( triggers, "Time", times ) );
		}
		#endregion

		#endregion

		#region Track and Key Popup Menus
		/// <summary>
		/// Indicate when we are closing the GroupPopupMenu.
		/// </summary>
		private void popupTrack_Closing(object sender, ToolStripDropDownClosingEventArgs e)
		{
			ShowMarkTime( false );			
		}

		/// <summary>
		/// Converts the saved right-click X position to a time and shows or hides the marker there.
		/// Only trigger-track rows have a marker; animation rows are ignored.
		/// </summary>
		void ShowMarkTime( bool show )
		{
			if ( contextNode != null )
			{
				ScrollableItemTriggerTrack triggerTrack = contextNode.Item as ScrollableItemTriggerTrack;

				if ( null != triggerTrack )
				{
					triggerTrack.MarkTime = timeLineControl.TimeRuler.XToTime( contextPoint.X );
					triggerTrack.ShowMarkTime = show;
					timeLineControl.TimeTrack.Invalidate();
				}
			}
		}

		/// <summary>
		/// Rebuilds the menu state on every opening. Adding, renaming and removing tracks need edit
		/// rights and a selection. Paste also needs a track row under the cursor and clipboard data
		/// in TrackKeyData format. The Keys submenu is filled with one entry per trigger maker,
		/// each with a 16x16 icon tinted in its type colour.
		/// </summary>
		private void popupTrack_Opening( object sender, CancelEventArgs e )
		{
			ListEvent<IKey>			keys		= timeLineControl.TimeTrack.SelectedKeys;
			ScrollableTree.TreeNodeCollection	nodes		= timeLineControl.ScrollableTree.SelectedNodes;
			ScrollableItemTriggerTrack			trackitem	= null != contextNode ? contextNode.Item as ScrollableItemTriggerTrack : null;

			IFireAssetPlayback					player		= Playback;

			menuAddTrack.Enabled		= EnableEdit && nodes.Count > 0;
			menuRemoveTrack.Enabled		= EnableEdit && nodes.Count > 0 && null != trackitem;
			menuRenameTrack.Enabled		= EnableEdit && nodes.Count > 0;
			menuPasteKey.Enabled		= EnableEdit && nodes.Count > 0 && null != trackitem && Clipboard.ContainsData( TrackKeyData );

			menuKeys.DropDownItems.Clear();
			menuKeys.Enabled = ( popupMode == PopupMode.Track ) && ( null != trackitem );

			if ( document != null )
			{
				foreach( IMaker m in document.TriggerFactory )
				{
					Color color = ReflectionHelper.GetColor( m.Type );

					// create image
					Bitmap image = new Bitmap( 16, 16, PixelFormat.Format32bppArgb );
					using( Graphics g = Graphics.FromImage( image ) )
					{
						DrawingHelper.DrawImage( g, Properties.Resources.time_key0, 0, 0, color );
					}

					// The maker is stored in Tag so the shared AddNewKey click handler knows which
					// trigger type to create.
					ToolStripItem item = menuKeys.DropDownItems.Add( ReflectionHelper.GetDisplayName( m.Type ), image, this.AddNewKey );
						
					item.Enabled = EnableEdit && popupMode == PopupMode.Track;
					item.Tag = m;
				}
			}

			// determine player to see if playing needs to be enabled
			ScrollableItemTriggerAnimation anim = SelectedAnimation;

			menuPlayTrack.Enabled		= nodes.Count > 0 && null != player && null != anim && null != anim.Animation;
			menuSetDuration.Enabled		= nodes.Count > 0 && null != ParentAsset && null != anim && null != anim.Animation;

			// show the mark time
			ShowMarkTime( true );
		}

		/// <summary>
		/// The new key is placed at the time under the original right-click point, not at the
		/// playback cursor.
		/// </summary>
		private void AddNewKey( object sender, EventArgs e )
		{
			// sanity
			if ( null == contextNode )
				return;

			IMaker maker = (IMaker)((ToolStripItem)sender).Tag;

			AddNewKey( contextNode, maker, timeLineControl.TimeRuler.XToTime( contextPoint.X ) );
		}

		/// <summary>
		/// Shared by the Keys submenu and the E, A and T hotkeys. When node is a sub-track row, the
		/// trigger's TrackID comes from the parent animation row's event code and SubTrackID from
		/// the row. Otherwise the IDs keep the maker's defaults.
		/// </summary>
		void AddNewKey( ScrollableTree.TreeNode node, IMaker maker, float time )
		{
			Modified = true;

			ITrigger trigger = (ITrigger)maker.Make();
			ITriggerTrackInfo tinfo = (ITriggerTrackInfo)trigger;

			trigger.Time = time;

			// see where we are adding it
			ScrollableItemTriggerTrack track = node.Item as ScrollableItemTriggerTrack;

			// set the track id
			if ( null != track )
			{
				ScrollableItemTriggerAnimation anim = (ScrollableItemTriggerAnimation)( node.Parent.Item );

				tinfo.TrackID = anim.EventCode;
				tinfo.SubTrackID = track.ID;
			}

			// Adding raises Triggers_AddedItem, which places the key on the matching track row; no
			// key is created here.
			document.Triggers.Add( trigger );

			undoStack.Add( new UndoTriggerCreate( trigger ) );

			timeLineControl.TimeTrack.Invalidate();
		}

		/// <summary>
		/// The grid is cleared first so it stops showing a trigger that is about to leave the
		/// document. The undo entry is recorded before removal, and the RemovedItem event then
		/// takes the key off its track.
		/// </summary>
		void Delete( ScrollableItemTriggerTrack.TriggerKey key )
		{
			propertyGrid.SelectedObject	= null;

			undoStack.Add( new UndoTriggerDelete( key.Trigger ) );

			document.Triggers.Remove( key.Trigger );
		}
		#endregion

		#region Copy Paste
		/// <summary>
		/// Execute cut operation.
		/// </summary>
		private void menuCutKey_Click(object sender, EventArgs e)
		{
			// do copy first
			menuCopyKey_Click( sender, e );

			// delete objects
			menuDeleteKey_Click( sender, e );
		}
	
		/// <summary>
		/// Execute copy operation.
		/// </summary>
		private void menuCopyKey_Click(object sender, EventArgs e)
		{
			// create list of serializable xml objects
			List<ITrigger> triggers = null;

			// Only triggers that implement ISerializableXml are copied. If none qualify, triggers
			// stays null and the clipboard is left as it was.
			foreach ( ScrollableItemTriggerTrack.TriggerKey key in timeLineControl.TimeTrack.SelectedKeys )
			{
				if ( null != key.Trigger as ISerializableXml )
				{
					if ( null == triggers )
						triggers = new List<ITrigger>();

					triggers.Add( key.Trigger );
				}
			}

			// look for any triggers
			if ( null != triggers )
			{
				// create a trigger xml
				XmlDoc xml = new XmlDoc();
				// Each trigger is stored under a node whose "type" attribute is its
				// DataNameAttribute name. Paste passes that name back to TriggerFactory.Make.
				XmlNode root = xml.AddRoot( @"clip_trigger" );

				// save the triggers
				foreach( ISerializableXml sxml in triggers )
				{
					XmlNode node = xml.AddNode( root, @"trigger" );
					xml.SetAttrib( node, @"type", ReflectionHelper.GetAttribute< DataNameAttribute >( sxml ).Name );
					sxml.Save( xml, node );
				}

				string data;

				// The XML is sent through the clipboard as a UTF-8 string, and paste decodes it
				// with the same encoding.
				using( MemoryStream stream = new MemoryStream() )
				{
					xml.Source.Save( stream );

					stream.Flush();

					// write xml to string
					data = System.Text.Encoding.UTF8.GetString( stream.ToArray() );
				}

				// insert text into clipboard
				try
				{
					// A clipboard failure is reported through ErrorHandling and goes no further.
					Clipboard.SetData( TrackKeyData, data );
				}
				catch( Exception ex )
				{
					ErrorHandling.Error( ex, "Error copying triggers to clipboard", ErrorLevel.Error );
				}
			}

		}
		
		/// <summary>
		/// Execute paste operation.
		/// </summary>
		private void menuPasteKey_Click(object sender, EventArgs e)
		{
			// paste text from clipboard
			if ( Clipboard.ContainsData( TrackKeyData ) )
			{
				try
				{
					Modified = true;

					// get the trigger data from the clipboard
					string data = (string)Clipboard.GetData( TrackKeyData );

					// get the scrollable track we are pasting into
					ScrollableItemTriggerTrack track = (ScrollableItemTriggerTrack)contextNode.Item;

					// keep list for selected keys
					List<IKey> selectedKeys = new List<IKey>();

					// create an xml document
					using( MemoryStream stream = new MemoryStream( System.Text.Encoding.UTF8.GetBytes( data ) ) )
					{
						// load xml document
						XmlDoc xml = new XmlDoc( stream );

						// iterate triggers
						XmlNode node = xml.Find( @"trigger" );

						// Reads every sibling "trigger" node in turn. An unknown type throws into
						// the catch below, and triggers already added in this paste stay in the
						// document.
						while( node != null )
						{
							// create trigger
							string name = xml.GetAttrib( node, @"type" );

							ITrigger trigger = document.TriggerFactory.Make( name, document );
							if ( null == trigger )
								throw new Exception( "Invalid trigger type: " + name );

							// load trigger
							ITriggerTrackInfo info		= (ITriggerTrackInfo)trigger;
							ISerializableXml   sxml		= (ISerializableXml)trigger;

							// load xml data
							sxml.Load( xml, node );

							// reset duplicate ids
							if ( document.Triggers.Find( trigger.ID ) != null )
								trigger.ID = 0;

							// set track id
							info.TrackID = track.EventCode;
							// Pasted triggers always go to the track under the context point.
							// Their copied track IDs are replaced.
							info.SubTrackID = track.ID;

							// add new trigger
							document.Triggers.Add( trigger );
							undoStack.Add( new UndoTriggerCreate( trigger ) );

							// create scrollable track
							IKey key = AddTriggerToTrack( trigger );
							// Adding to document.Triggers has already placed the key through
							// AddedItem. AddTriggerToTrack then finds and returns that key instead
							// of creating a second one.
							selectedKeys.Add( key );

							// next node
							node = xml.Sibling( node, @"trigger" );
						}
					}

					// turn off for efficiency
					timeLineControl.ScrollableTree.BeginUpdate();

					// select the new triggers
					timeLineControl.TimeTrack.SelectedKeys.Clear();
					// The selection is replaced with the pasted keys, which also points the
					// property grid at them.
					timeLineControl.TimeTrack.SelectedKeys.AddRange( selectedKeys.ToArray() );

					// update display
					timeLineControl.ScrollableTree.EndUpdate();
				}
				catch( Exception ex )
				{
					ErrorHandling.Error( ex, "Error pasting triggers from clipboard", ErrorLevel.Error );
				}
			}
		}

		/// <summary>
		/// Execute delete operation.
		/// </summary>
		private void menuDeleteKey_Click(object sender, EventArgs e)
		{
			// Loops over a ToArray snapshot, so the loop does not depend on SelectedKeys staying
			// unchanged while triggers are removed.
			if ( EnableEdit && timeLineControl.TimeTrack.SelectedKeys.Count > 0 )
			{
				Modified = true;

				foreach( ScrollableItemTriggerTrack.TriggerKey key in timeLineControl.TimeTrack.SelectedKeys.ToArray() )
				{
					Delete( key );
				}

				timeLineControl.TimeTrack.Invalidate();
			}
		}
		#endregion

		#region Keys Popup Menu
		/// <summary>
		/// Enable/disable the keys popup menu.
		/// </summary>
		private void popupKeys_Opening(object sender, CancelEventArgs e)
		{
			// Copy is allowed in read-only mode. Cut, delete and set-duration also require
			// EnableEdit.
			ListEvent<IKey> keys = timeLineControl.TimeTrack.SelectedKeys;
			
			menuDeleteKey.Enabled = EnableEdit && keys.Count > 0;
			menuCopyKey.Enabled	= keys.Count > 0;
			menuCutKey.Enabled	= EnableEdit && keys.Count > 0;
			menuSetTimeTriggerDuration.Enabled = EnableEdit && keys.Count > 0;
		}

		#endregion

		#region Sim Settings
		/// <summary>
		/// Works like the Validate button: one reused window, centred the first time, then restored
		/// and activated.
		/// </summary>
		private void btnSimSettings_Click( object sender, EventArgs e )
		{
			if ( !simSettingForm.Visible )
			{
				if ( Point.Empty == simSettingForm.Location )
				{
					simSettingForm.Location = new Point( Location.X +
														 Size.Width / 2 -
														 simSettingForm.Size.Width / 2,
														 Location.Y +
														 Size.Height / 2 -
														 simSettingForm.Size.Height / 2 );
				}

				simSettingForm.Show( this );
			}

			simSettingForm.WindowState = FormWindowState.Normal;
			simSettingForm.Activate();
		}
		#endregion

		/// <summary>
		/// Sets each duration to reach the end of its animation row: the row's Duration minus the
		/// trigger's Time, never below 0. Example: length 2.5 with a trigger at 1.0 gives 1.5, and
		/// a trigger at 3.0 gives 0. Modified is set only when at least one key qualifies.
		/// </summary>
		private void menuSetTimeTriggerDuration_Click( object sender, EventArgs e )
		{
			List<ITrigger> triggers = new List<ITrigger>();
			List<object> durations = new List<object>();

			foreach ( ScrollableItemTriggerTrack.TriggerKey key in timeLineControl.TimeTrack.SelectedKeys )
			{
				if ( key.Track.Animation != null )
				{
					Modified = true;

					triggers.Add( key.Trigger );

					durations.Add( key.Trigger.Duration );

					key.Trigger.Duration = Math.Max(0, key.Track.Animation.Duration - key.Trigger.Time);
				}
			}
			undoStack.Add( new UndoTriggerFields( triggers, "Duration", durations ) );
		}

		private void buttonSave_CommandSaveAllPressed( object sender, EventArgs e )
		{
			AssetProviderHelper.SaveAll( this, @"Save Asset" );
		}

		#region Trigger List

		private void btnTriggerSounds_Click( object sender, EventArgs e )
		{
			ShowTriggerList = !ShowTriggerList;
		}

		/// <summary>
		/// Collapsing the second panel of splitterControl1 hides the trigger list. The toolbar
		/// button mirrors the state.
		/// </summary>
		private bool ShowTriggerList
		{
			get { return showTriggerList; }
			set { showTriggerList = value; splitterControl1.Panel2Collapsed = !showTriggerList; btnTriggerSounds.Checked = showTriggerList; }
		}

		/// <summary>
		/// Rebuilds the list for one event code; code 0 leaves it empty with only the caption. The
		/// type checks are independent, so a trigger matching several interfaces gets one row for
		/// each. A transfer shows the event of the effect it refers to by RefID. If that effect is
		/// missing, the event is null and the placeholder caption is shown.
		/// </summary>
		void UpdateSoundList( string name, int ec )
		{
			soundCaption.Caption = name ?? "";

			triggerList.BeginUpdate();
			triggerList.Items.Clear();

			if ( ec != 0 )
			{
                // find all the triggers with the right event code
                foreach ( Granny.Trigger.GrannyTriggerBase t in document.Triggers )
                {
                    if (t.TrackID != ec)
                        continue;
                    
                    if (t is Granny.Trigger.GrannyTriggerSound)
                    {
                        if (t is Granny.Trigger.GrannyTriggerStopSound)
                        {
                            AddTriggerList(t, "", "Trigger Stop Sound");
                        }
                        else
                        {
                            var sound = (Granny.Trigger.GrannyTriggerSound)t;

                            AddTriggerList(t, "<Sound Event not Defined>", sound.Event);
                        }
                    }

                    if( t is Granny.ITriggerEffect )
                    {
                        var effect = (Granny.ITriggerEffect)t;

                        AddTriggerList(t, "<Effect Event not Defined>", effect.Event);
                    }

                    if( t is Granny.ITransferTrigger )
                    {
                        var transfer = (Granny.ITransferTrigger)t;

                        var effect = document.Triggers.Find(transfer.RefID) as Granny.ITriggerEffect;

                        var effectEvent = effect != null ? effect.Event : null;

                        AddTriggerList(t, "<Transfer Effect Event not Defined>", effectEvent);
                    }

                    if (t is Granny.Trigger.GrannyTriggerAction)
                    {
                        AddTriggerList(t, "", "Trigger Action");
                    }
				}
			}

			triggerList.EndUpdate();
		}

		/// <summary>
		/// The placeholder caption appears only when text is null or empty. Tag holds the trigger
		/// so a double-click can select it on the timeline. Triggers whose type has a
		/// ColorProviderAttribute get a key icon tinted in that colour; others get no image.
		/// </summary>
		void AddTriggerList( ITrigger t, string caption, string text )
		{
			// create the scrollable item text
			ScrollableItemText ti = new ScrollableItemText( @"<Event not Defined>", text, this.Font );

			ti.ShowCaption = string.IsNullOrEmpty( text );
			ti.ShowHardLine = true;

			ti.Tag = t;

			// add a trigger color
			ColorProviderAttribute attr = ReflectionHelper.GetAttribute<ColorProviderAttribute>(t);

			if ( attr != null )
			{
				Image image = Properties.Resources.time_key0;

				// create a new image
				Image tintedImage = new Bitmap( image.Width, image.Height, image.PixelFormat );

				// create new image
				using ( Graphics g = Graphics.FromImage( tintedImage ) )
				{
					DrawingHelper.DrawImage( g, image, 0, 0, attr.Color );
				}

				ti.Image = tintedImage;
			}

			// add to the sound list
			triggerList.Items.Add( ti );
		}

		#endregion

		#region ScrollableTree Events
		/// <summary>
		/// Finds the animation row at or above the first selected row and lists that event code's
		/// triggers. Without one, the list is cleared.
		/// </summary>
		void ScrollableTree_SelectedItemChanged( object sender, ScrollableTree.TreeNodeEventArgs e )
		{
			ScrollableTree.TreeNode node = timeLineControl.ScrollableTree.SelectedNodes.Count > 0 ?
										   timeLineControl.ScrollableTree.SelectedNodes[0] : null;

			// find animation item
			while( node != null && false == node.Item is ScrollableItemTriggerAnimation )
				node = node.Parent;

			if ( node != null )
			{
				UpdateSoundList( node.Item.ToString(), ( (ScrollableItemTriggerAnimation)node.Item ).EventCode );
			}
			else
			{
				UpdateSoundList( null, 0 );
			}
		}
		#endregion

		#region TriggerList Events
		/// <summary>
		/// Selects the double-clicked trigger on the timeline and moves the cursor to its time.
		/// </summary>
		void triggerList_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ( null != triggerList.SelectedItem )
			{
				SelectTrigger( (ITrigger)triggerList.SelectedItem.Tag );
			}
		}
		#endregion
	}
}
