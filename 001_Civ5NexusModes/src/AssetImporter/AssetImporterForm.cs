/*
 * Converts an FBX scene into game assets from a single window, with the AssetImportContext as the
 * state that every handler reads and changes. Import exports the scene to a .gr2 file in a
 * temporary folder that belongs to this window, then wraps that file in the context's
 * AssetDocument. From then on, the lists and the property grid edit the context's model and
 * animation manager interfaces directly, and RefreshLists rebuilds the lists after each change.
 * Output runs on the UI thread and pumps messages from its progress callback, so Cancel can stop
 * it by making that callback throw.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Telterex.Framework;
using Telterex.Framework.Export;
using Telterex.Framework.Granny;

using Civ5NexusModes.AssetViewer;

namespace Civ5NexusModes.AssetImporter
{
    /// <summary>
    /// The importer window: Import exports the chosen FBX scene into a temporary model file and
    /// opens it as the import's document (previewed in the viewer when it runs). The model groups
    /// (with their meshes), the animation entries (each cut from the scene's frames) and the
    /// preview range are edited here, Output writes the files into the output folder with a
    /// progress bar that Cancel stops, and Material Editor edits the document's materials.
    /// </summary>
    public class AssetImporterForm : Form
    {
        /// <summary>
        /// Holds the document, the import and output paths and the model and animation manager
        /// interfaces; every handler goes through it, and the document-dependent buttons stay
        /// disabled until Import has set its Document.
        /// </summary>
        private readonly AssetImportContext context = new AssetImportContext();
        /// <summary>
        /// The GUID makes the folder unique to this window, so two importer windows never share
        /// exported files; it is only created by Import and is deleted on close.
        /// </summary>
        private readonly string tempFolder = Path.Combine(Path.GetTempPath(), "AssetImport-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Set by Cancel_Click and read by ShowProgress on the next progress step; Output_Click
        /// resets it before each run.
        /// </summary>
        private bool canceled;
        /// <summary>
        /// True while Output is writing files; UpdateButtons uses it to lock every button except
        /// Cancel, so the messages pumped during the run cannot start a second import or output.
        /// </summary>
        private bool running;
        /// <summary>
        /// While true, the selection and check handlers return at once, so filling or checking
        /// lists in code does not rewrite group meshes or move the grid and viewer selection.
        /// </summary>
        private bool updating;

        private readonly TextBox fbxFile = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox outputFolder = new TextBox { Dock = DockStyle.Fill };
        private readonly ListBox groups = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly CheckedListBox meshes = new CheckedListBox { Dock = DockStyle.Fill, IntegralHeight = false, CheckOnClick = true };
        private readonly ListBox animations = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly Label sceneAnimations = new Label { Dock = DockStyle.Top, AutoSize = true };
        /// <summary>
        /// The 100000 maximum caps both frame boxes; Animations_SelectedIndexChanged clamps entry
        /// frames to it because a NumericUpDown throws when its Value is set above its Maximum.
        /// </summary>
        private readonly NumericUpDown startFrame = new NumericUpDown { Width = 60, Maximum = 100000 };
        private readonly NumericUpDown endFrame = new NumericUpDown { Width = 60, Maximum = 100000 };
        private readonly PropertyGrid properties = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private readonly ProgressBar progress = new ProgressBar { Width = 200 };
        private readonly Label status = new Label { AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
        private readonly Button import, defaultGroup, groupPerMesh, addAnimation, removeAnimation, play, output, cancel, materialEditor;

        public AssetImporterForm()
        {
            Text = "Asset Importer";
            Size = new Size(900, 640);

            TableLayoutPanel files = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 4 };
            files.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            files.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            files.Controls.AddRange(new Control[] { new Label { Text = "FBX file", AutoSize = true }, fbxFile, MakeButton("...", BrowseFbx_Click), import = MakeButton("Import", Import_Click) });
            files.Controls.AddRange(new Control[] { new Label { Text = "Output folder", AutoSize = true }, outputFolder, MakeButton("...", BrowseOutput_Click) });

            TableLayoutPanel lists = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 3 };
            for (int i = 0; i < 3; i++)
            {
                lists.RowStyles.Add(new RowStyle(SizeType.Percent, 33));
            }
            lists.Controls.Add(MakeGroup("Model groups", groups, defaultGroup = MakeButton("Default Group", DefaultGroup_Click), groupPerMesh = MakeButton("One Group per Mesh", GroupPerMesh_Click)));
            lists.Controls.Add(MakeGroup("Meshes (checked: in the selected group)", meshes));
            GroupBox animationBox = MakeGroup("Animations", animations, addAnimation = MakeButton("Add", AddAnimation_Click), removeAnimation = MakeButton("Remove", RemoveAnimation_Click),
                new Label { Text = "Frames", AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, startFrame, endFrame, play = MakeButton("Play", Play_Click));
            animationBox.Controls.Add(sceneAnimations);
            lists.Controls.Add(animationBox);

            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Size = new Size(880, 500), SplitterDistance = 560 };
            split.Panel1.Controls.Add(lists);
            split.Panel2.Controls.Add(properties);

            FlowLayoutPanel bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            bottom.Controls.AddRange(new Control[] { output = MakeButton("Output", Output_Click), progress, cancel = MakeButton("Cancel", Cancel_Click), materialEditor = MakeButton("Material Editor", MaterialEditor_Click), status });

            // The Fill split container is added before the Top and Bottom panels, so WinForms
            // docking lays out those panels first and the split takes only the space left between
            // them.
            Controls.Add(split);
            Controls.Add(files);
            Controls.Add(bottom);

            groups.SelectedIndexChanged += Groups_SelectedIndexChanged;
            meshes.ItemCheck += Meshes_ItemCheck;
            animations.SelectedIndexChanged += Animations_SelectedIndexChanged;
            properties.PropertyValueChanged += Properties_PropertyValueChanged;
            FormClosed += AssetImporterForm_FormClosed;
            // Runs once with no document, so only Import is enabled and Cancel is disabled.
            UpdateButtons();
        }

        private static Button MakeButton(string text, EventHandler click)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            return button;
        }

        /// <summary>A box with the list filling it and the controls in a row below.</summary>
        private static GroupBox MakeGroup(string text, Control list, params Control[] below)
        {
            GroupBox box = new GroupBox { Text = text, Dock = DockStyle.Fill };
            box.Controls.Add(list);
            if (below.Length > 0)
            {
                FlowLayoutPanel row = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
                row.Controls.AddRange(below);
                box.Controls.Add(row);
            }
            return box;
        }

        private void Report(Exception e)
        {
            status.Text = e.Message;
            ErrorHandling.Error(e, e.Message, ErrorLevel.Error);
        }

        private void UpdateButtons()
        {
            // The document buttons need both a document and no output running.
            bool loaded = context.Document != null && !running;
            foreach (Control control in new Control[] { defaultGroup, groupPerMesh, addAnimation, removeAnimation, play, output, materialEditor })
            {
                control.Enabled = loaded;
            }
            import.Enabled = !running;
            cancel.Enabled = running;
        }

        private void BrowseFbx_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "FBX scenes (*.fbx)|*.fbx|All files (*.*)|*.*", FileName = fbxFile.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    fbxFile.Text = dialog.FileName;
                }
            }
        }

        private void BrowseOutput_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = outputFolder.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    outputFolder.Text = dialog.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Exports the whole scene into the temporary folder and makes that file the document;
        /// a missing or unreadable FBX file is reported and the document stays as it was.
        /// </summary>
        private void Import_Click(object sender, EventArgs e)
        {
            string fbx = fbxFile.Text;
            if (!File.Exists(fbx))
            {
                Report(new FileNotFoundException("There is no FBX file \"" + fbx + "\".", fbx));
                return;
            }
            // The output file is named after the FBX file, so importing the same file again
            // overwrites the earlier export in this window's folder.
            Directory.CreateDirectory(tempFolder);
            string gr2 = Path.Combine(tempFolder, Path.GetFileNameWithoutExtension(fbx) + ".gr2");
            if (!GrannyExporterFBX.ExportFBXFile(fbx, gr2, null))
            {
                Report(new InvalidDataException("\"" + fbx + "\" could not be read as an FBX scene."));
                return;
            }

            // The earlier document is disposed only after the new export has succeeded, so a
            // failed import keeps the old one usable.
            if (context.Document != null)
            {
                context.Document.Dispose();
            }
            context.ImportFilename = fbx;
            context.Document = new AssetDocument(context.CreateTempXML(gr2));
            // Frame count is duration over time step times oversampling: for example, a duration
            // of 2.0 with a step of 1/30 and oversampling 1 gives 60 frames, so the label reads
            // "Walk (60 frames)".
            sceneAnimations.Text = "Scene: " + string.Join(", ", context.Document.Animations.Select(a => string.Format("{0} ({1} frames)", a.Name, Math.Round(a.Duration / (a.TimeStep * a.Oversampling)))));
            RefreshLists();
            // The frame boxes start at the range the animation manager reports for the new
            // document.
            startFrame.Value = context.AnimationManagerInterface.StartFrame;
            endFrame.Value = context.AnimationManagerInterface.EndFrame;
            status.Text = "Imported " + Path.GetFileName(fbx);
            UpdateButtons();
        }

        /// <summary>
        /// Fills the lists from the document's interfaces, keeping the selections and what the
        /// grid shows while it is still listed (else the grid shows the selected group).
        /// </summary>
        private void RefreshLists()
        {
            // Remembers the grid's object and both selections, because clearing the lists loses
            // the selections.
            updating = true;
            object shown = properties.SelectedObject;
            int group = groups.SelectedIndex, animation = animations.SelectedIndex;
            groups.Items.Clear();
            groups.Items.AddRange(context.ModelManagerInterface.ModelGroupList.ToArray());
            meshes.Items.Clear();
            meshes.Items.AddRange(context.ModelManagerInterface.MeshList.ToArray());
            animations.Items.Clear();
            animations.Items.AddRange(context.AnimationManagerInterface.AnimationList.ToArray());
            // The group index is clamped into the new list: -1 with three groups becomes 0, 5 with
            // three groups becomes 2, and with no groups Min(0, -1) leaves no selection.
            groups.SelectedIndex = Math.Min(Math.Max(group, 0), groups.Items.Count - 1);
            // Unlike groups, an animation index of -1 stays -1, so no animation is selected by
            // default.
            animations.SelectedIndex = Math.Min(animation, animations.Items.Count - 1);
            updating = false;
            // The grid keeps its object only if that object is still listed, compared as the same
            // item; otherwise, for example after a removal, it falls back to the selected group,
            // or to null when there are no groups.
            if (shown == null || (!groups.Items.Contains(shown) && !animations.Items.Contains(shown)))
            {
                properties.SelectedObject = groups.SelectedItem;
            }
            ShowMeshes();
        }

        /// <summary>Checks the meshes of the selected group.</summary>
        private void ShowMeshes()
        {
            ModelGroupEntry group = groups.SelectedItem as ModelGroupEntry;
            updating = true;
            for (int i = 0; i < meshes.Items.Count; i++)
            {
                // The mesh list holds the mesh names as strings, and a box is checked only when
                // the selected group's Meshes contains that name; with no group, every box is
                // cleared.
                meshes.SetItemChecked(i, group != null && group.Meshes.Contains((string)meshes.Items[i]));
            }
            updating = false;
        }

        private void Groups_SelectedIndexChanged(object sender, EventArgs e)
        {
            ModelGroupEntry group = groups.SelectedItem as ModelGroupEntry;
            if (updating || group == null)
            {
                return;
            }
            ShowMeshes();
            properties.SelectedObject = group;
            // Selecting a group also selects it through the model manager, bracketed by
            // StartSelect and EndSelect.
            context.ModelManagerInterface.StartSelect();
            context.ModelManagerInterface.SelectGroup(group);
            context.ModelManagerInterface.EndSelect();
        }

        private void Meshes_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ModelGroupEntry group = groups.SelectedItem as ModelGroupEntry;
            if (updating || group == null)
            {
                return;
            }
            // ItemCheck fires before the box changes, so the new state is read from e.NewValue.
            // Removing first and adding only on Checked keeps each name in the group at most once.
            string mesh = (string)meshes.Items[e.Index];
            group.Meshes.Remove(mesh);
            if (e.NewValue == CheckState.Checked)
            {
                group.Meshes.Add(mesh);
            }
        }

        private void DefaultGroup_Click(object sender, EventArgs e)
        {
            context.ModelManagerInterface.AddDefaultGroup();
            RefreshLists();
        }

        private void GroupPerMesh_Click(object sender, EventArgs e)
        {
            context.ModelManagerInterface.AddOneGroupPerMesh();
            RefreshLists();
        }

        private void Animations_SelectedIndexChanged(object sender, EventArgs e)
        {
            AnimationEntry entry = animations.SelectedItem as AnimationEntry;
            if (updating || entry == null)
            {
                return;
            }
            properties.SelectedObject = entry;
            // Both frame boxes take the entry's range, clamped to their maximum, so Play and Add
            // start from it.
            startFrame.Value = Math.Min(entry.StartFrame, startFrame.Maximum);
            endFrame.Value = Math.Min(entry.EndFrame, endFrame.Maximum);
        }

        /// <summary>
        /// A new entry takes the preview's frames and the first scene animation name no entry has
        /// yet (else "Animation" and a number).
        /// </summary>
        private void AddAnimation_Click(object sender, EventArgs e)
        {
            IAnimationManagerToolInterface manager = context.AnimationManagerInterface;
            // Takes the first scene animation name that no entry uses: with scene animations Idle
            // and Run and an entry named Idle, the new entry is Run; when every name is taken and
            // two entries exist, it becomes "Animation3".
            string name = context.Document.Animations.Select(a => a.Name).FirstOrDefault(n => !manager.AnimationList.Any(entry => entry.AnimationName == n));
            manager.AnimationList.Add(new AnimationEntry(manager)
            {
                AnimationName = name ?? "Animation" + (manager.AnimationList.Count + 1),
                StartFrame = (int)startFrame.Value,
                EndFrame = (int)endFrame.Value
            });
            RefreshLists();
            // The new entry was appended to AnimationList, and RefreshLists lists entries in that
            // order, so the last item is the one just added.
            animations.SelectedIndex = animations.Items.Count - 1;
        }

        private void RemoveAnimation_Click(object sender, EventArgs e)
        {
            if (animations.SelectedItem != null)
            {
                context.AnimationManagerInterface.AnimationList.Remove((AnimationEntry)animations.SelectedItem);
                // Clearing the grid first makes RefreshLists fall back to showing the selected
                // group.
                properties.SelectedObject = null;
                RefreshLists();
            }
        }

        private void Properties_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // A grid edit can change how an item lists, for example its name, so the lists are
            // rebuilt and keep their selections.
            RefreshLists();
        }

        /// <summary>Plays the frames in the viewer (each end the manager is given replays the range).</summary>
        private void Play_Click(object sender, EventArgs e)
        {
            context.AnimationManagerInterface.StartFrame = (int)startFrame.Value;
            context.AnimationManagerInterface.EndFrame = (int)endFrame.Value;
        }

        private void Output_Click(object sender, EventArgs e)
        {
            string folder = outputFolder.Text;
            // Only an empty path is refused here; an existing or new folder is created and handed
            // to the context.
            if (folder.Length == 0)
            {
                Report(new ArgumentException("Choose the output folder."));
                return;
            }
            Directory.CreateDirectory(folder);
            context.OutputFolder = folder;
            canceled = false;
            running = true;
            UpdateButtons();
            try
            {
                // CreateOutputFiles calls ShowProgress on each step; Cancel ends the run through
                // the OperationCanceledException that ShowProgress throws.
                context.CreateOutputFiles(ShowProgress);
                status.Text = "Written to " + folder;
            }
            catch (OperationCanceledException)
            {
                status.Text = "Canceled";
            }
            catch (Exception ex)
            {
                Report(ex);
            }
            finally
            {
                // A stopped export leaves the exporter's hook pointing at this import.
                GrannyExporterFBX.ProgressUpdate = null;
                // The finally block unlocks the buttons whether the run finished, was canceled or
                // failed.
                running = false;
                UpdateButtons();
            }
        }

        /// <summary>Shows the step and task and lets Cancel be clicked; after it, stops the output.</summary>
        private void ShowProgress(int step, progress_window window)
        {
            // The maximum is at least 1 and the value is clamped because ProgressBar throws
            // outside its range: TotalSteps 0 with step 3 gives Maximum 1 and Value 1.
            progress.Maximum = Math.Max(window.TotalSteps, 1);
            progress.Value = Math.Max(0, Math.Min(step, progress.Maximum));
            status.Text = window.TaskName;
            // Pumps messages so the Cancel click can reach Cancel_Click while the output runs on
            // this thread.
            Application.DoEvents();
            if (canceled)
            {
                // Marks the progress window canceled before throwing, so its own state agrees with
                // the stop.
                window.Canceled = true;
                throw new OperationCanceledException();
            }
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            canceled = true;
        }

        private void MaterialEditor_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors from the material editor are reported in the status line instead of
                // reaching the caller.
                new TelterexMaterialEditor(context.Document).ShowIt();
            }
            catch (Exception ex)
            {
                Report(ex);
            }
        }

        /// <summary>Drops the document (so the viewer's return loads no preview for it) and the temporary files.</summary>
        private void AssetImporterForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            AssetDocument document = context.Document;
            // Nulls the context's document before disposing it, so nothing reached through the
            // context sees a disposed document.
            context.Document = null;
            if (document != null)
            {
                document.Dispose();
            }
            if (Directory.Exists(tempFolder))
            {
                // Deletes the whole per-window folder, with every export this window made.
                Directory.Delete(tempFolder, true);
            }
        }
    }
}
