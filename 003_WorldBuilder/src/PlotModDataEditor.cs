/*
 * Map-editor tool that shows the mod data of all selected plots together in a property grid, with
 * a dialog for editing the plot mod data format. Init ties the tool to the editor and follows map
 * changes. Activate and Deactivate attach and detach handlers on the current map view and map, and
 * a map switch reruns this pair when the tool was active. Selection updates and command runs
 * refresh the grid, while format changes rebuild the type shown in the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WorldBuilderEngine;
using Telterex.Framework;

namespace WorldBuilder
{
	////////////////////////////////////////////////////////////////
	// PlotModDataEditor - Editing panel for plot mod data
	////////////////////////////////////////////////////////////////
	public class PlotModDataEditor : UserControl, IMapEditorTool
	{
		private MapEditorUI   m_Editor;
		private MapView       m_MapView;
		private Map           m_Map;
		private ClickSelectionStyle m_SelectionStyle = new ClickSelectionStyle();
		/// <summary>
		/// The dialog lives as long as the tool and is given a new CustomType from the map's format
		/// in UpdatePlotFormat.
		/// </summary>
		private ModDataForm   m_ModDataForm = new ModDataForm();
		private bool          m_bActive;
		//
		public PlotModDataEditor()
		{
			InitializeComponent();
			m_SelectionStyle.MultiSelect = true;
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.m_PropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.m_btnEditDataFormat = new System.Windows.Forms.Button();
			this.m_lblWarning = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_PropertyGrid
			// 
			this.m_PropertyGrid.HelpVisible = false;
			this.m_PropertyGrid.Location = new System.Drawing.Point( 13, 13 );
			this.m_PropertyGrid.Name = "m_PropertyGrid";
			this.m_PropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
			this.m_PropertyGrid.Size = new System.Drawing.Size( 208, 214 );
			this.m_PropertyGrid.TabIndex = 0;
			this.m_PropertyGrid.ToolbarVisible = false;
			// 
			// m_btnEditDataFormat
			// 
			this.m_btnEditDataFormat.Location = new System.Drawing.Point( 125, 233 );
			this.m_btnEditDataFormat.Name = "m_btnEditDataFormat";
			this.m_btnEditDataFormat.Size = new System.Drawing.Size( 96, 26 );
			this.m_btnEditDataFormat.TabIndex = 1;
			this.m_btnEditDataFormat.Text = "Edit Data Format";
			this.m_btnEditDataFormat.UseVisualStyleBackColor = true;
			this.m_btnEditDataFormat.Click += new System.EventHandler( this.m_btnEditDataFormat_Click );
			// 
			// m_lblWarning
			// 
			this.m_lblWarning.AutoSize = true;
			this.m_lblWarning.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_lblWarning.Location = new System.Drawing.Point( 10, 272 );
			this.m_lblWarning.Name = "m_lblWarning";
			this.m_lblWarning.Size = new System.Drawing.Size( 210, 28 );
			this.m_lblWarning.TabIndex = 2;
			this.m_lblWarning.Text = "The mod data format for plots is empty.\r\nEdit the data format to add your own fields!";
			this.m_lblWarning.Visible = false;
			// 
			// PlotModDataEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.m_lblWarning );
			this.Controls.Add( this.m_btnEditDataFormat );
			this.Controls.Add( this.m_PropertyGrid );
			this.Name = "PlotModDataEditor";
			this.Size = new System.Drawing.Size( 238, 347 );
			this.ResumeLayout( false );
			this.PerformLayout();

		}

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.PropertyGrid m_PropertyGrid;
		private System.Windows.Forms.Button m_btnEditDataFormat;
		private System.Windows.Forms.Label m_lblWarning;

		#endregion

		//
		public void Init( 
            MapEditorUI editor
		)
		{
			m_Editor = editor;
			// Removing before adding keeps repeated Init calls from subscribing twice. Removing a
			// handler that was never attached does nothing.
			m_Editor.MapChanged -= new EventHandler( m_Editor_MapChanged );
			m_Editor.MapChanged += new EventHandler( m_Editor_MapChanged );
			// Called directly so that the current view and map are picked up at once.
			m_Editor_MapChanged( null, EventArgs.Empty );
		}
		//
		public void Activate()
		{
			// Handlers attach only on a fresh activation with a map present. m_bActive is set
			// either way, so a tool activated with no map stays flagged and gets hooked up by the
			// next m_Editor_MapChanged.
			if( !m_bActive && m_Map != null )
			{
				m_MapView.SelectionStyle = m_SelectionStyle;
				m_MapView.Selection.Updated += new EventHandler( OnPlotSelectionChanged );
				m_MapView.SelectionStyleChanged += new EventHandler( OnSelectionStyleChanged );
				m_Map.CommandManager.CommandRun += new WorldBuilderEngine.CommandManager.CommandRunListener( OnCommandRun );
				m_Map.PlotModDataFormatChanged += new EventHandler( OnPlotModDataFormatChanged );
				UpdatePlotFormat();
			}
			m_bActive = true;
		}
		//
		public void Deactivate()
		{
			if( m_bActive && m_Map != null )
			{
				m_PropertyGrid.SelectedObject = null;
				m_MapView.Selection.Updated -= new EventHandler( OnPlotSelectionChanged );
				m_MapView.SelectionStyleChanged -= new EventHandler( OnSelectionStyleChanged );
				m_Map.CommandManager.CommandRun -= new WorldBuilderEngine.CommandManager.CommandRunListener( OnCommandRun );
				m_Map.PlotModDataFormatChanged -= new EventHandler( OnPlotModDataFormatChanged );
				// The view's style is cleared only if it is still this tool's, so a style set by
				// another tool is left in place.
				if ( m_MapView.SelectionStyle == m_SelectionStyle )
				{
					m_MapView.SelectionStyle = null;
				}
			}
			m_bActive = false;
		}
		//
		private void m_Editor_MapChanged( object sender, EventArgs e )
		{
			// Deactivate has to run before the fields change, so that handlers come off the same
			// view and map they were added to.
			bool bWasActive = m_bActive;
			if ( bWasActive )
			{
				Deactivate();
			}
			m_MapView = m_Editor.ActiveMapView;
			m_Map = m_Editor.ActiveMap;
			if ( bWasActive )
			{
				Activate();
			}
		}
		//
		private void OnPlotSelectionChanged( object sender, EventArgs args )
		{
			UpdatePlotInfo();
		}
		//
		private void OnSelectionStyleChanged( object sender, EventArgs args )
		{
			// Activate assigns its style before subscribing, so only a later style change by
			// someone else turns this tool off.
			Deactivate();
		}
		//
		private void OnCommandRun( CommandManager manager )
		{
			UpdatePlotInfo();
		}
		//
		private void OnPlotModDataFormatChanged( object sender, EventArgs args )
		{
			UpdatePlotFormat();
		}
		//
		private void UpdatePlotFormat()
		{
			if ( m_Map.PlotModDataFormat != null )
			{
				// If the map has no format, the dialog starts from a new type built on the mod's
				// ModuleBuilder.
				m_ModDataForm.ModData = new CustomType( m_Map.PlotModDataFormat );
			}
			else
			{
				m_ModDataForm.ModData = new CustomType( Program.Mod.ModuleBuilder );
			}
			m_lblWarning.Visible = m_ModDataForm.ModData.Empty;
			UpdatePlotInfo();
		}
		//
		private void UpdatePlotInfo()
		{
			// The grid is cleared when nothing is selected, or when the map is null or its plot
			// format is missing or reports Empty.
			if ( m_MapView.Selection.Size == 0 || m_Map == null || m_Map.PlotModDataFormat == null || m_Map.PlotModDataFormat.Empty )
			{
				m_PropertyGrid.SelectedObject = null;
				return;
			}

			try
			{
				// Each selected plot gets one mod data object, so three selected plots give a
				// three-element array. The grid edits these objects as a group.
				int iSelection = m_MapView.Selection.Size;
				object[] modDatas = new object[ iSelection ];
				for ( int i = 0; i < iSelection; ++i )
				{
					modDatas[ i ] = m_Map.GetModDataForPlot( m_MapView.Selection.GetAt( i ) );
				}
				m_PropertyGrid.SelectedObjects = modDatas;
			}
			catch ( Exception e )
			{
				m_PropertyGrid.SelectedObject = null;
				ErrorHandling.Error( e );
			}
		}
		//
		private void m_btnEditDataFormat_Click( object sender, EventArgs e )
		{
			if ( m_Map != null )
			{
				if ( m_ModDataForm.ShowDialog() == DialogResult.OK )
				{
					// Only OK writes the edited type back to the map. Cancel leaves the map's
					// format as it was.
					m_Map.PlotModDataFormat = m_ModDataForm.ModData;
				}
			}
		}
	}
}
