/*
 * A launcher module window that lists script plugins and runs the ones that implement
 * INexusRunScript. On each refresh it compiles every top-level .cs file in the per-user Scripts
 * folder with CSScript. It then collects INexusScript types from those assemblies, from this
 * assembly and from DLLs in the startup folder. Validator plugins are handed, grouped by data
 * name, to an IValidatorSource service if one is registered. Closing the window as a user only
 * hides it. Window bounds and column widths go to the registry on every close and are read back
 * each time the module is clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Telterex.Framework;
using Microsoft.Win32;
using CSScriptLibrary;
using System.Diagnostics;

namespace Telterex.Nexus.Launcher
{
    [Description("Create and execute scripts")]
    [DisplayName("Script Browser")]
    public class ScriptBrowserForm : Form, INexusModule
    {
        /// <summary>
        /// Persists the form's bounds and both column widths under the launcher's per-module
        /// registry key. The constructor defaults match the designer widths of 130 and 250.
        /// </summary>
        class ScriptSettings
        {
            // --------------------------------------------------------------------
            // Constructor
            public ScriptSettings(ScriptBrowserForm form)
            {
                this.form = form;
                Location = new Rectangle(300, 100, 489, 319);
                Column0  = 130;
                Column1  = 250;
            }

            // --------------------------------------------------------------------
            // Load
            public void Load()
            {
                // Needs an INexusLauncher in Context. Columns 0 and 1 are the two headers added in
                // InitializeComponent.
                var context = Context.Get<Telterex.Nexus.Launcher.INexusLauncher>();
                RegistryObject.Load(this, context.GetModuleSettingsRegkey(form));
                form.Bounds = Location;

                form.listView.Columns[0].Width = Column0;
                form.listView.Columns[1].Width = Column1;
            }

            // --------------------------------------------------------------------
            // Save
            public void Save()
            {
                // Bounds are stored only in the Normal state, so a minimized or maximized size
                // never becomes the restore location.
                if (form.WindowState == FormWindowState.Normal)
                    Location = form.Bounds;

                Column0 = form.listView.Columns[0].Width;
                Column1 = form.listView.Columns[1].Width;

                var context = Context.Get<Telterex.Nexus.Launcher.INexusLauncher>();
                RegistryObject.Save(this, context.GetModuleSettingsRegkey(form));
            }

            // --------------------------------------------------------------------
            // Accessors
            public Rectangle Location { get; set; }
            public int Column0 { get; set; }
            public int Column1 { get; set; }

            ScriptBrowserForm form;
        }

        // --------------------------------------------------------------------
        // Members
        PluginFactory scriptFactory;
        /// <summary>
        /// Holds the compiled script assemblies. RefreshScripts clears it before recompiling.
        /// </summary>
        List<Assembly> scriptAssemblies;
        ScriptSettings settings;

        // --------------------------------------------------------------------
        // Controls
        IContainer          components;
        CaptionControl      captionControl;
        ToolStrip           toolStrip;
        ListView            listView;
        StatusStrip         statusStrip1;
        ColumnHeader        columnHeader1;
        ColumnHeader        columnHeader2;
        ToolStripButton     btnRunScript;
        ToolStripSeparator  toolStripSeparator1;
        ToolStripButton     btnScriptDirectory;
        ToolStripButton     btnRefresh;
        ImageList           imageList1;

        // --------------------------------------------------------------------
        // Constructor
        public ScriptBrowserForm()
        {
            InitializeComponent();
            // The factory only gathers types that are assignable to INexusScript.
            scriptFactory   = new PluginFactory(typeof (INexusScript));
            scriptAssemblies= new List<Assembly>();
            settings        = new ScriptSettings(this);
            Button          = new ModuleButton(this, GetType());
            // ScriptPath must be set before RefreshScripts, which also needs the controls built by
            // InitializeComponent.
            ScriptPath      = Path.Combine(ApplicationHelper.LocalUserCommonAppDataPath, "Scripts");
            RefreshScripts();
        }

        // --------------------------------------------------------------------
        // INexusModule Members
        public void OnClickedModule()
        {
            Show();
            WindowState = FormWindowState.Normal;
            Activate();
			// Settings are loaded after Show on every click, so the stored bounds replace whatever
			// the form had.
			settings.Load();
        }

        // --------------------------------------------------------------------
        // Accessors
        public ModuleButton         Button      { get; private set; }
        public INexusCategory       Category    { get; set; }
        public string               ScriptPath { get; private set; }

        // --------------------------------------------------------------------
        // Overrides from Form
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A user close is cancelled and the window hidden, so the same instance can be shown
            // again. Settings are saved for every close reason.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            settings.Save();
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        // --------------------------------------------------------------------------
        // CollectScripts
        void CollectScripts()
        {
            try
            {
                // Only top-level *.cs files are read. If GetFiles throws, for example because the
                // folder does not exist, no scripts are added. AddScript reports its own errors.
                var scriptFiles = Directory.GetFiles(ScriptPath, "*.cs");
                foreach (var file in scriptFiles)
                    AddScript(file, false);
            }
            catch
            {
                // Don't barf.  The user may not have created any scripts.
            }
        }

        // --------------------------------------------------------------------
        // RefreshScripts
        void RefreshScripts()
        {
            // Plugins are cleared first so a refresh does not list types twice. The script list
            // and validators are rebuilt only after all three sources have been scanned.
            scriptAssemblies.Clear();
            scriptFactory   .Plugins. Clear();
            CollectScripts();
            scriptFactory.ScanAssembly(Assembly.GetExecutingAssembly());
            scriptFactory.ScanDirectory(Application.StartupPath, "*.dll");
            RebuildScriptList  ();
            RebuildValidatorList();
        }

        // --------------------------------------------------------------------
        // RebuildValidatorList
        void RebuildValidatorList()
        {
            // Without a registered IValidatorSource, validator plugins are ignored.
            var validatorSource = Context.GetService<IValidatorSource>();
            if (validatorSource == null)
                return;

            // Validator types are grouped by DataNameAttribute.Name, and types without the
            // attribute are skipped. For example, two validators both named "X" become one entry
            // "X" holding two types.
            var dict = new Dictionary<string, List<Type>>();
            foreach (var plugin in scriptFactory.Plugins)
            {
                if (!typeof(IValidator).IsAssignableFrom(plugin))
                    continue;

                var nameAttr = ReflectionHelper.GetAttribute<DataNameAttribute>(plugin);
                if (nameAttr == null)
                    continue;

                List<Type> types;
                if (!dict.TryGetValue(nameAttr.Name, out types))
                {
                    types = new List<Type>();
                    dict.Add(nameAttr.Name, types);
                }

                types.Add(plugin);
            }

            // Rebuild
            var entries = new List<ValidatorSourceEntry>();
            foreach (var pair in dict)
                entries.Add(new ValidatorSourceEntry(pair.Key, pair.Value));

            validatorSource.Rebuild(entries);
        }

        // -------------------------------------------------------------------
        // RebuildScriptList
        void RebuildScriptList()
        {
            listView.BeginUpdate();
            listView.Items.Clear();
            foreach (var plugin in scriptFactory.Plugins)
            {
                // Create the listview item
                var imageIndex = typeof(INexusRunScript).IsAssignableFrom(plugin) ? 0 : 1;

                var item = listView.Items.Add(plugin.GetDisplayName(), imageIndex);
                item.SubItems.Add(plugin.GetDescription());
                item.Tag = plugin;
            }
            listView.EndUpdate();
            // Rebuilding clears the selection, so Run stays disabled until
            // listView_SelectedIndexChanged enables it again.
            btnRunScript.Enabled = false;
        }

        // --------------------------------------------------------------------
        // AddScript
        void AddScript(string scriptFile, bool debug)
        {
            string source;
            // A read failure is reported and the file skipped. An empty file is skipped silently.
            try { source = File.ReadAllText(scriptFile); }
            catch (Exception e)
            {
                ErrorHandling.Error(e, "Script load error: " + Path.GetFileName(scriptFile));
                return;
            }

            if (string.IsNullOrEmpty(source))
                return;

            try
            {
                // The source is compiled in memory with the debug flag passed through;
                // CollectScripts always passes false. A compile error is reported and the file
                // skipped.
                var assembly = CSScript.LoadCode(source, "", debug);
                scriptAssemblies.Add(assembly);
                scriptFactory.ScanAssembly(assembly);
            }
            catch (Exception e)
            {
                ErrorHandling.Error(e, "Script compile error: " + Path.GetFileName(scriptFile));
            }
        }

        // --------------------------------------------------------------------
        // Events
        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so only the first selected item matters. Run is enabled only
            // when its Tag type implements INexusRunScript.
            btnRunScript.Enabled = listView.SelectedItems.Count > 0 &&
                                   typeof(INexusRunScript).IsAssignableFrom(
                                          (Type)listView.SelectedItems[0].Tag);
        }

        private void btnRunScript_Click(object sender, EventArgs e)
        {
            RunSelectedScript();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // A refresh recompiles every script, so a wait cursor is shown until it finishes.
            Cursor = Cursors.WaitCursor;
            RefreshScripts();
            Cursor = Cursors.Default;
        }

        private void btnScriptDirectory_Click(object sender, EventArgs e)
        {
            try
            {
                // The folder is created first so it can be opened even before any script exists.
                // Process.Start on a directory path opens it in the shell.
                Directory.CreateDirectory(ScriptPath);
                Process.Start(ScriptPath);
            }
            catch (Exception ex)
            {
                ErrorHandling.Error(ex, "Error opening scripts directory", ErrorLevel.Warning);
            }
        }

        private void listView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            RunSelectedScript();
        }

        // --------------------------------------------------------------------
        // RunSelectedScript
        void RunSelectedScript()
        {
            if (listView.SelectedItems.Count > 0)
            {
                var type = (Type)listView.SelectedItems[0].Tag;
                // Double-click also reaches here, so entries that are not runnable are filtered
                // again instead of relying on the button state.
                if (!typeof(INexusRunScript).IsAssignableFrom(type))
                    return;

                Cursor = Cursors.WaitCursor;
                try
                {
                    // Each run creates a new instance and disposes it once RunScript returns or
                    // throws. Failures are reported as warnings, and the cursor is always reset.
                    using (var script = (INexusScript)type.CreateInstance())
                        ((INexusRunScript)script).RunScript();
                }
                catch (Exception e)
                {
                    ErrorHandling.Error(e, "Error running script", ErrorLevel.Warning);
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        }

        // --------------------------------------------------------------------
        // InitializeComponent
        void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(ScriptBrowserForm));
            captionControl      = new CaptionControl();
            toolStrip           = new ToolStrip();
            btnRunScript        = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            btnScriptDirectory  = new ToolStripButton();
            btnRefresh          = new ToolStripButton();
            listView            = new ListView();
            columnHeader1       = new ColumnHeader();
            columnHeader2       = new ColumnHeader();
            imageList1          = new ImageList(components);
            statusStrip1        = new StatusStrip();
            toolStrip.SuspendLayout();
            SuspendLayout();

            // captionControl
            captionControl.BackColor   = SystemColors.ControlDark;
            captionControl.Caption     = "";
            captionControl.Dock        = DockStyle.Top;
            captionControl.Image       = Properties.Resources.VSProject_script;
            captionControl.Location    = new Point(0, 0);
            captionControl.Name        = "captionControl";
            captionControl.Size        = new Size(473, 27);
            captionControl.TabIndex    = 1;
            captionControl.Transparent = Color.Magenta;

            // toolStrip
            toolStrip.GripStyle  = ToolStripGripStyle.Hidden;
            toolStrip.Items.AddRange(new ToolStripItem[] {
                btnRunScript,
                toolStripSeparator1,
                btnScriptDirectory,
                btnRefresh });
            toolStrip.Location   = new Point(0, 27);
            toolStrip.Name       = "toolStrip";
            toolStrip.RenderMode = ToolStripRenderMode.System;
            toolStrip.Size       = new Size(473, 25);
            toolStrip.TabIndex   = 2;
            toolStrip.Text       = "toolStrip1";

            // btnRunScript
            btnRunScript.Enabled               = false;
            btnRunScript.Image                 = Properties.Resources.selected;
            btnRunScript.ImageTransparentColor = Color.Magenta;
            btnRunScript.Name                  = "btnRunScript";
            btnRunScript.Size                  = new Size(81, 22);
            btnRunScript.Text                  = "Run Script";
            btnRunScript.Click                += btnRunScript_Click;

            // toolStripSeparator1
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, 25);

            // btnScriptDirectory
            btnScriptDirectory.Image                 = Properties.Resources.open_script;
            btnScriptDirectory.ImageTransparentColor = Color.Magenta;
            btnScriptDirectory.Name                  = "btnScriptDirectory";
            btnScriptDirectory.Size                  = new Size(62, 22);
            btnScriptDirectory.Text                  = "Scripts";
            btnScriptDirectory.ToolTipText           = "Opens the Scripts Directory";
            btnScriptDirectory.Click                += btnScriptDirectory_Click;

            // btnRefresh
            btnRefresh.DisplayStyle          = ToolStripItemDisplayStyle.Image;
            btnRefresh.Image                 = Properties.Resources.refresh_script;
            btnRefresh.ImageTransparentColor = Color.Magenta;
            btnRefresh.Name                  = "btnRefresh";
            btnRefresh.Size                  = new Size(23, 22);
            btnRefresh.Text                  = "Refresh";
            btnRefresh.Click                += btnRefresh_Click;

            // listView
            listView.Columns.AddRange(new ColumnHeader[] { columnHeader1, columnHeader2 });
            listView.Dock                          = DockStyle.Fill;
            listView.FullRowSelect                 = true;
            listView.GridLines                     = true;
            listView.HeaderStyle                   = ColumnHeaderStyle.Nonclickable;
            listView.HideSelection                 = false;
            listView.Location                      = new Point(0, 52);
            listView.MultiSelect                   = false;
            listView.Name                          = "listView";
            listView.Size                          = new Size(473, 209);
            listView.SmallImageList                = imageList1;
            listView.Sorting                       = SortOrder.Ascending;
            listView.TabIndex                      = 3;
            listView.UseCompatibleStateImageBehavior = false;
            listView.View                          = View.Details;
            listView.MouseDoubleClick             += listView_MouseDoubleClick;
            listView.SelectedIndexChanged         += listView_SelectedIndexChanged;

            // columnHeader1
            columnHeader1.Text  = "Name";
            columnHeader1.Width = 130;

            // columnHeader2
            columnHeader2.Text  = "Description";
            columnHeader2.Width = 250;

            // imageList1
            imageList1.ImageStream      = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName(0, "VSProject_script copy.png");
            imageList1.Images.SetKeyName(1, "version_task.png");

            // statusStrip1
            statusStrip1.Location = new Point(0, 261);
            statusStrip1.Name     = "statusStrip1";
            statusStrip1.Size     = new Size(473, 22);
            statusStrip1.TabIndex = 4;
            statusStrip1.Text     = "statusStrip1";

            // ScriptBrowserForm
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode       = AutoScaleMode.Font;
            ClientSize          = new Size(473, 283);
            Controls.Add(listView);
            Controls.Add(statusStrip1);
            Controls.Add(toolStrip);
            Controls.Add(captionControl);
            MinimumSize         = new Size(271, 180);
            Name                = "ScriptBrowserForm";
            Text                = "Script Browser";
            toolStrip.ResumeLayout(false);
            toolStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
