/*
 * Lets the user size a map and then either fill it blank or run a chosen map script through the
 * external generator in Program.NexusMapGenerator. The two trackbars hold the width and height;
 * the text boxes mirror them and push valid typed values back. MapGeneratorReady has to run before
 * script generation is possible: it enables the button, fills the script list and subscribes to
 * the generator's events. For a script run, the option controls' values are sent to the generator
 * first, and the finished temp file is then loaded into the shared Map and deleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Telterex.Framework;
using WorldBuilderEngine;

namespace WorldBuilder
{
    public class GenerateMapScreen : UserControl
    {
        private IContainer components;
        private GroupBox m_grpMapOptions;
        private MapView m_MapView;
        private Button m_btnAccept;
        private Button m_btnGenerateBlankMap;
        private TrackBar m_WidthSlider;
        private TrackBar m_HeightSlider;
        private RichTextBox m_txtHeight;
        private RichTextBox m_txtWidth;
        private Button m_btnTestMapScript;
        private GroupBox groupBox1;
        private ComboBox m_cmbMapScripts;
        private FlowLayoutPanel m_MapScriptOptionsPanel;
        private CheckBox m_chkKeepProgessWindow;

        /// <summary>
        /// Passes through to the map view. The ParentChanged and generate handlers dereference it,
        /// so it is expected to be assigned before the control is parented.
        /// </summary>
        public Map Map
        {
            get { return m_MapView.Map; }
            set { m_MapView.Map = value; }
        }

        /// <summary>
        /// Backed directly by the trackbar. The setter goes through TrackBar.Value, which throws if
        /// the value is outside Minimum..Maximum.
        /// </summary>
        public uint MapHeight
        {
            get { return (uint)m_HeightSlider.Value; }
            set { m_HeightSlider.Value = (int)value; }
        }
        public uint MapWidth
        {
            get { return (uint)m_WidthSlider.Value; }
            set { m_WidthSlider.Value = (int)value; }
        }

        /// <summary>
        /// A public delegate field rather than an event, invoked with null EventArgs when the map
        /// is accepted.
        /// </summary>
        public EventHandler OnMapAccepted;

        /// <summary>
        /// These bounds set the slider ranges and also decide whether typed text is valid.
        /// </summary>
        public const uint MaxMapHeight = 80;
        public const uint MinMapHeight = 20;
        public const uint MaxMapWidth = 128;
        public const uint MinMapWidth = 20;

        public GenerateMapScreen()
        {
            InitializeComponent();

            var filter = new MapRenderFilter();
            filter.RenderGrid = false;
            filter.RenderRivers = true;
            filter.RenderMountains = true;
            filter.RenderNaturalWonders = true;
            filter.RenderFeatures = true;
            filter.RenderResources = true;
            filter.RenderContinentBorders = false;
            filter.RenderUnits = true;
            filter.RenderCities = true;
            filter.RenderCultureBorders = true;
            filter.RenderImprovements = true;
            filter.RenderRoutes = true;

            m_MapView.MapRenderFilter = filter;
            // map preview sizes
            m_HeightSlider.Maximum = (int)MaxMapHeight;
            m_HeightSlider.Minimum = (int)MinMapHeight;
            // Gives ten ticks over the range. Height: (80-20)/10 = 6. Width: (128-20)/10 = 10.8,
            // which integer division truncates to 10.
            m_HeightSlider.TickFrequency = (int)((MaxMapHeight - MinMapHeight) / 10);
            m_WidthSlider.Maximum = (int)MaxMapWidth;
            m_WidthSlider.Minimum = (int)MinMapWidth;
            m_WidthSlider.TickFrequency = (int)((MaxMapWidth - MinMapWidth) / 10);
            // The sliders keep the designer value 20, so ValueChanged never fires here. Seeding
            // the text boxes explicitly fills them with "20" instead of leaving them empty.
            m_txtHeight.Text = MapHeight.ToString();
            m_txtWidth.Text = MapWidth.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout and event wiring. The slider ranges set here are replaced in the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_grpMapOptions = new GroupBox();
            this.groupBox1 = new GroupBox();
            this.m_chkKeepProgessWindow = new CheckBox();
            this.m_MapScriptOptionsPanel = new FlowLayoutPanel();
            this.m_cmbMapScripts = new ComboBox();
            this.m_btnTestMapScript = new Button();
            this.m_txtWidth = new RichTextBox();
            this.m_txtHeight = new RichTextBox();
            this.m_HeightSlider = new TrackBar();
            this.m_WidthSlider = new TrackBar();
            this.m_btnAccept = new Button();
            this.m_btnGenerateBlankMap = new Button();
            this.m_MapView = new MapView();
            this.m_grpMapOptions.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)(this.m_HeightSlider)).BeginInit();
            ((ISupportInitialize)(this.m_WidthSlider)).BeginInit();
            this.SuspendLayout();
            // 
            // m_grpMapOptions
            // 
            this.m_grpMapOptions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_grpMapOptions.Controls.Add(this.groupBox1);
            this.m_grpMapOptions.Controls.Add(this.m_txtWidth);
            this.m_grpMapOptions.Controls.Add(this.m_txtHeight);
            this.m_grpMapOptions.Controls.Add(this.m_HeightSlider);
            this.m_grpMapOptions.Controls.Add(this.m_WidthSlider);
            this.m_grpMapOptions.Controls.Add(this.m_btnAccept);
            this.m_grpMapOptions.Controls.Add(this.m_btnGenerateBlankMap);
            this.m_grpMapOptions.Location = new Point(12, 11);
            this.m_grpMapOptions.MaximumSize = new Size(200, 800);
            this.m_grpMapOptions.Name = "m_grpMapOptions";
            this.m_grpMapOptions.Size = new Size(186, 626);
            this.m_grpMapOptions.TabIndex = 0;
            this.m_grpMapOptions.TabStop = false;
            this.m_grpMapOptions.Text = "Map Options";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.m_chkKeepProgessWindow);
            this.groupBox1.Controls.Add(this.m_MapScriptOptionsPanel);
            this.groupBox1.Controls.Add(this.m_cmbMapScripts);
            this.groupBox1.Controls.Add(this.m_btnTestMapScript);
            this.groupBox1.Location = new Point(6, 352);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(174, 231);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Map Script";
            // 
            // m_chkKeepProgessWindow
            // 
            this.m_chkKeepProgessWindow.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_chkKeepProgessWindow.AutoSize = true;
            this.m_chkKeepProgessWindow.Location = new Point(6, 208);
            this.m_chkKeepProgessWindow.Name = "m_chkKeepProgessWindow";
            this.m_chkKeepProgessWindow.Size = new Size(157, 17);
            this.m_chkKeepProgessWindow.TabIndex = 3;
            this.m_chkKeepProgessWindow.Text = "Keep Debug Window Open";
            this.m_chkKeepProgessWindow.UseVisualStyleBackColor = true;
            this.m_chkKeepProgessWindow.CheckedChanged += new EventHandler(this.m_chkKeepProgessWindow_CheckedChanged);
            // 
            // m_MapScriptOptionsPanel
            // 
            this.m_MapScriptOptionsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_MapScriptOptionsPanel.AutoScroll = true;
            this.m_MapScriptOptionsPanel.BorderStyle = BorderStyle.Fixed3D;
            this.m_MapScriptOptionsPanel.Location = new Point(6, 81);
            this.m_MapScriptOptionsPanel.Name = "m_MapScriptOptionsPanel";
            this.m_MapScriptOptionsPanel.Size = new Size(162, 121);
            this.m_MapScriptOptionsPanel.TabIndex = 2;
            // 
            // m_cmbMapScripts
            // 
            this.m_cmbMapScripts.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_cmbMapScripts.FormattingEnabled = true;
            this.m_cmbMapScripts.Location = new Point(6, 54);
            this.m_cmbMapScripts.Name = "m_cmbMapScripts";
            this.m_cmbMapScripts.Size = new Size(152, 21);
            this.m_cmbMapScripts.TabIndex = 1;
            this.m_cmbMapScripts.SelectedIndexChanged += new EventHandler(this.m_cmbMapScripts_SelectedIndexChanged);
            // 
            // m_btnTestMapScript
            // 
            this.m_btnTestMapScript.Enabled = false;
            this.m_btnTestMapScript.Location = new Point(6, 19);
            this.m_btnTestMapScript.Name = "m_btnTestMapScript";
            this.m_btnTestMapScript.Size = new Size(119, 29);
            this.m_btnTestMapScript.TabIndex = 0;
            this.m_btnTestMapScript.Text = "Loading Generator";
            this.m_btnTestMapScript.UseVisualStyleBackColor = true;
            this.m_btnTestMapScript.Click += new EventHandler(this.m_btnTestMapScript_Click);
            // 
            // m_txtWidth
            // 
            this.m_txtWidth.BackColor = Color.White;
            this.m_txtWidth.ForeColor = Color.Black;
            this.m_txtWidth.Location = new Point(6, 286);
            this.m_txtWidth.Name = "m_txtWidth";
            this.m_txtWidth.Size = new Size(51, 23);
            this.m_txtWidth.TabIndex = 0;
            this.m_txtWidth.Text = "";
            this.m_txtWidth.Leave += new EventHandler(this.m_txtWidth_Leave);
            this.m_txtWidth.TextChanged += new EventHandler(this.m_txtWidth_TextChanged);
            // 
            // m_txtHeight
            // 
            this.m_txtHeight.BackColor = Color.White;
            this.m_txtHeight.ForeColor = Color.Black;
            this.m_txtHeight.Location = new Point(63, 286);
            this.m_txtHeight.Name = "m_txtHeight";
            this.m_txtHeight.Size = new Size(51, 23);
            this.m_txtHeight.TabIndex = 1;
            this.m_txtHeight.Text = "";
            this.m_txtHeight.Leave += new EventHandler(this.m_txtHeight_Leave);
            this.m_txtHeight.TextChanged += new EventHandler(this.m_txtHeight_TextChanged);
            // 
            // m_HeightSlider
            // 
            this.m_HeightSlider.Location = new Point(63, 19);
            this.m_HeightSlider.Maximum = 200;
            this.m_HeightSlider.Minimum = 20;
            this.m_HeightSlider.Name = "m_HeightSlider";
            this.m_HeightSlider.Orientation = Orientation.Vertical;
            this.m_HeightSlider.Size = new Size(45, 261);
            this.m_HeightSlider.TabIndex = 3;
            this.m_HeightSlider.TabStop = false;
            this.m_HeightSlider.TickFrequency = 20;
            this.m_HeightSlider.Value = 20;
            this.m_HeightSlider.ValueChanged += new EventHandler(this.m_HeightSlider_ValueChanged);
            // 
            // m_WidthSlider
            // 
            this.m_WidthSlider.Location = new Point(6, 19);
            this.m_WidthSlider.Maximum = 200;
            this.m_WidthSlider.Minimum = 20;
            this.m_WidthSlider.Name = "m_WidthSlider";
            this.m_WidthSlider.Orientation = Orientation.Vertical;
            this.m_WidthSlider.Size = new Size(45, 261);
            this.m_WidthSlider.TabIndex = 2;
            this.m_WidthSlider.TabStop = false;
            this.m_WidthSlider.TickFrequency = 20;
            this.m_WidthSlider.Value = 20;
            this.m_WidthSlider.ValueChanged += new EventHandler(this.m_WidthSlider_ValueChanged);
            // 
            // m_btnAccept
            // 
            this.m_btnAccept.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_btnAccept.Location = new Point(90, 589);
            this.m_btnAccept.Name = "m_btnAccept";
            this.m_btnAccept.Size = new Size(90, 31);
            this.m_btnAccept.TabIndex = 6;
            this.m_btnAccept.Text = "Accept Map";
            this.m_btnAccept.UseVisualStyleBackColor = true;
            this.m_btnAccept.Click += new EventHandler(this.m_btnAccept_Click);
            // 
            // m_btnGenerateBlankMap
            // 
            this.m_btnGenerateBlankMap.Location = new Point(6, 315);
            this.m_btnGenerateBlankMap.Name = "m_btnGenerateBlankMap";
            this.m_btnGenerateBlankMap.Size = new Size(125, 31);
            this.m_btnGenerateBlankMap.TabIndex = 2;
            this.m_btnGenerateBlankMap.Text = "Generate Blank Map";
            this.m_btnGenerateBlankMap.UseVisualStyleBackColor = true;
            this.m_btnGenerateBlankMap.Click += new EventHandler(this.m_btnGenerate_Click);
            // 
            // m_MapView
            // 
            this.m_MapView.AllowClickCameraControls = true;
            this.m_MapView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_MapView.BackColor = Color.Black;
            this.m_MapView.FixedDisplay = true;
            this.m_MapView.LargeIcons = true;
            this.m_MapView.Location = new Point(204, 11);
            this.m_MapView.Map = null;
            this.m_MapView.MinimumSize = new Size(32, 32);
            this.m_MapView.Name = "m_MapView";
            this.m_MapView.RenderContinentType = false;
            this.m_MapView.SelectedUnit = null;
            this.m_MapView.SelectionStyle = null;
            this.m_MapView.Size = new Size(614, 626);
            this.m_MapView.TabIndex = 1;
            this.m_MapView.VisibilityBox = null;
            this.m_MapView.WorldView = true;
            this.m_MapView.WorldWrap = false;
            this.m_MapView.Zoom = 1F;
            // 
            // GenerateMapScreen
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_MapView);
            this.Controls.Add(this.m_grpMapOptions);
            this.Name = "GenerateMapScreen";
            this.Size = new Size(833, 652);
            this.ParentChanged += new EventHandler(this.GenerateMapScreen_ParentChanged);
            this.m_grpMapOptions.ResumeLayout(false);
            this.m_grpMapOptions.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)(this.m_HeightSlider)).EndInit();
            ((ISupportInitialize)(this.m_WidthSlider)).EndInit();
            this.ResumeLayout(false);
        }

        private void m_btnAccept_Click(object sender, EventArgs e)
        {
            // The field is null until someone assigns a handler.
            if (OnMapAccepted != null)
            {
                OnMapAccepted(this, null);
            }
        }

        private void m_btnGenerate_Click(object sender, EventArgs e)
        {
            // generate new map
            // get values from slider
            // Reads the sliders, not the text boxes, so the size is always within bounds even when
            // the text is red.
            m_MapView.Map.GenerateBlankMap(MapWidth, MapHeight);
            // Resets the camera against the regenerated map.
            m_MapView.ResetView();
        }

        private void m_HeightSlider_ValueChanged(object sender, EventArgs e)
        {
            // Updating the text fires TextChanged. That handler sees the slider already equals the
            // parsed value and does not write it back, so the two updates do not loop.
            m_txtHeight.Text = MapHeight.ToString();
        }

        private void m_WidthSlider_ValueChanged(object sender, EventArgs e)
        {
            m_txtWidth.Text = MapWidth.ToString();
        }

        private void m_txtWidth_TextChanged(object sender, EventArgs e)
        {
            uint width;
            // Example: "150" exceeds 128, so the text turns red and the slider is left alone. "64"
            // moves the slider, whose ValueChanged rewrites "64" and stops. Partial input such as
            // "6" turns red until it reaches 20.
            if (uint.TryParse(m_txtWidth.Text, out width) && width <= MaxMapWidth && width >= MinMapWidth)
            {
                m_txtWidth.ForeColor = SystemColors.ControlText;
                if (MapWidth != width)
                {
                    MapWidth = width;
                }
            }
            else
            {
                // Couldn't convert text to uint or its out of bounds
                m_txtWidth.ForeColor = Color.Red;
            }
        }

        private void m_txtWidth_Leave(object sender, EventArgs e)
        {
            // Leaving the box throws away invalid red text, such as "150", by restoring the
            // slider's last valid value.
            m_txtWidth.Text = MapWidth.ToString(); // set textbox's text to correct width
        }

        private void m_txtHeight_TextChanged(object sender, EventArgs e)
        {
            uint height;
            if (uint.TryParse(m_txtHeight.Text, out height) && height <= MaxMapHeight && height >= MinMapHeight)
            {
                m_txtHeight.ForeColor = SystemColors.ControlText;
                if (MapHeight != height)
                {
                    MapHeight = height;
                }
            }
            else
            {
                // Couldn't convert text to uint or its out of bounds
                m_txtHeight.ForeColor = Color.Red;
            }
        }

        private void m_txtHeight_Leave(object sender, EventArgs e)
        {
            m_txtHeight.Text = MapHeight.ToString(); // set textbox's text to correct height
        }

        /// <summary>
        /// Runs whenever the control gains or changes parent. It copies the current map size into
        /// the sliders, so that size must lie within the slider ranges or the setter throws.
        /// </summary>
        private void GenerateMapScreen_ParentChanged(object sender, EventArgs e)
        {
            // set this when i know its loaded
            MapWidth = m_MapView.Map.MapWidth;
            MapHeight = m_MapView.Map.MapHeight;
            m_MapView.ResetView();

            // The button is only enabled by MapGeneratorReady, so this refreshes the script list
            // only once the generator exists.
            if (m_btnTestMapScript.Enabled)
            {
                UpdateMapScripts();
            }
            // update the nexus map generator to hide the progress window
            if (Program.NexusMapGenerator != null)
            {
                Program.NexusMapGenerator.HideProgressWindow();
            }
        }

        /// <summary>
        /// Pushes each MapScriptOption control's value to the generator before GenerateMap, so the
        /// run uses what the panel shows. The result arrives through OnMapGenerationComplete, which
        /// MapGeneratorReady subscribed.
        /// </summary>
        private void m_btnTestMapScript_Click(object sender, EventArgs e)
        {
            if (m_cmbMapScripts.SelectedItem != null)
            {
                var script = m_cmbMapScripts.SelectedItem;
                // A selected item that is not a MapScript is ignored without any message.
                if (script is NexusModDescriptionMode.MapScript)
                {
                    // set map option values

                    foreach (var item in m_MapScriptOptionsPanel.Controls)
                    {
                        var option = item as MapScriptOption;
                        if (option != null)
                        {
                            Program.NexusMapGenerator.SetMapOption(option.Option.ID, option.Value);
                        }
                    }

                    // generate map
                    var mapscript = (NexusModDescriptionMode.MapScript)script;
                    Program.NexusMapGenerator.GenerateMap(mapscript.File, (int)MapWidth, (int)MapHeight);
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("No map script selected");
            }
        }

        /// <summary>
        /// Each call adds another pair of event subscriptions, so repeated calls would run the
        /// handlers more than once.
        /// </summary>
        public void MapGeneratorReady()
        {
            m_btnTestMapScript.Enabled = true;
            m_btnTestMapScript.Text = "Generate with...";
            UpdateMapScripts();
            // keep the window open check box sync up
            m_chkKeepProgessWindow.Checked = Program.NexusMapGenerator.KeepProgressWindowOpen;
            Program.NexusMapGenerator.GenerationComplete += OnMapGenerationComplete;
            Program.NexusMapGenerator.KeepProgressWindowOpenChanged += NexusMapGenerator_KeepProgressWindowOpenChanged;
        }

        /// <summary>
        /// Rebuilds the list from the mod description and selects the first entry. That selection
        /// fires SelectedIndexChanged, which builds that script's option controls.
        /// </summary>
        private void UpdateMapScripts()
        {
            m_cmbMapScripts.BeginUpdate();
            m_cmbMapScripts.Items.Clear();
            // A null script list leaves the combo empty, and nothing gets selected.
            if (Program.NexusModDescription.MapScripts != null)
            {
                foreach (var item in Program.NexusModDescription.MapScripts)
                {
                    m_cmbMapScripts.Items.Add(item);
                }
            }
            if (m_cmbMapScripts.Items.Count > 0)
            {
                m_cmbMapScripts.SelectedIndex = 0;
            }
            m_cmbMapScripts.EndUpdate();
        }

        /// <summary>
        /// Loads the generated file into the shared map. The file name is then cleared so the map
        /// is no longer tied to the temp file that is deleted next.
        /// </summary>
        public void OnMapGenerationComplete(string sFilename)
        {
            // load map and get options!
            Map.Load(sFilename);
            // end result doesn't have a filename
            Map.FileName = String.Empty;

            m_MapView.ResetView();
            try
            {
                // delete temp file
                File.Delete(sFilename);
            }
            catch(Exception ex)
            {
                // A failed delete is reported at Normal level and not rethrown, so the already
                // loaded map stays in place.
                ErrorHandling.Error(ex, "Failed to delete temp map file!", ErrorLevel.Normal);
            }
        }

        private void m_cmbMapScripts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Old option controls are removed first, so a script with no options, or no selection,
            // leaves the panel empty.
            m_MapScriptOptionsPanel.Controls.Clear();

            if (m_cmbMapScripts.SelectedItem != null)
            {
                var script = m_cmbMapScripts.SelectedItem;
                if (script is NexusModDescriptionMode.MapScript)
                {
                    // build UI controls for map options
                    var mapscript = (NexusModDescriptionMode.MapScript)script;
                    var options = Program.NexusModDescription.MapScriptOptions;
                    Dictionary<string, NexusModDescriptionMode.MapOption> mapscriptoptions;
                    // Options are keyed by the script's File, and the inner dictionary supplies
                    // one MapScriptOption control per option.
                    if(options.TryGetValue(mapscript.File, out mapscriptoptions))
                    {
                        // build controls for each map option
                        foreach (var option in mapscriptoptions.Values)
                        {
                            // add control
                            var optionUI = new MapScriptOption();
                            optionUI.Option = option;
                            m_MapScriptOptionsPanel.Controls.Add(optionUI);
                        }
                    }
                }
            }
        }

        private void m_chkKeepProgessWindow_CheckedChanged(object sender, EventArgs e)
        {
            if (Program.NexusMapGenerator != null)
            {
                // The equality check matters because the generator raises
                // KeepProgressWindowOpenChanged when set. Its handler then finds the values equal
                // and stops, which keeps the two-way sync from bouncing.
                if (m_chkKeepProgessWindow.Checked != Program.NexusMapGenerator.KeepProgressWindowOpen)
                {
                    Program.NexusMapGenerator.KeepProgressWindowOpen = m_chkKeepProgessWindow.Checked;
                }
            }
        }

        private void NexusMapGenerator_KeepProgressWindowOpenChanged(object sender, EventArgs e)
        {
            if (Program.NexusMapGenerator != null)
            {
                // Mirrors the generator's setting into the checkbox. It writes only on a
                // difference, so the CheckedChanged this triggers ends without writing back.
                if (m_chkKeepProgessWindow.Checked != Program.NexusMapGenerator.KeepProgressWindowOpen)
                {
                    m_chkKeepProgessWindow.Checked = Program.NexusMapGenerator.KeepProgressWindowOpen;
                }
            }
        }
    }
}
