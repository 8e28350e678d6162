/*
 * Compares each .fxsxml file in the virtual space with the state graph it names, and offers to add
 * or remove AnimGraph references so the two agree. RunScript collects the files and shows a modal
 * progress dialog. Once the dialog is shown, a worker thread checks each file and posts progress
 * and completion back to the UI thread through threadEvent. Findings collect in fileEntries, keyed
 * by file path, each holding the loaded document and its planned operations. If any are found and
 * the user accepts the results dialog, fix_up applies them and saves each file, checking it out
 * first when needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using Telterex.Framework;
using Telterex.Framework.Graph;
using Telterex.Framework.Granny;
using Telterex.Nexus;


namespace FireGraphics.Scripts
{
    /// <summary>
    /// Kind of change fix_up makes to one AnimGraph reference.
    /// </summary>
    public enum FileEntryOperation
    {
        Nothing,
        Add,
        Remove
    };

    /// <summary>
    /// Findings for one .fxsxml file: the document loaded during the check, which fix_up later
    /// edits and saves, plus the planned operations.
    /// </summary>
    public class FileEntry
    {
        public FileEntry(XmlDoc doc)
        {
            this.Doc = doc;
            this.Entries = new List<Object>();
        }

        public XmlDoc Doc { get; private set; }
        /// <summary>
        /// Typed as object so ResultsForm can show items through ToString; fix_up treats each item
        /// as a FileEntryMode.
        /// </summary>
        public List<Object> Entries { get; private set; }
    }

    public class FileEntryMode
    {
        /// <summary>
        /// Marks an existing AnimGraph node for removal. It keeps the node so fix_up can delete it
        /// from the same document, and reads its file attribute for display.
        /// </summary>
        public FileEntryMode(XmlDoc doc, XmlNode node)
        {
            this.Node = node;
            this.Asset = doc.GetAttrib(node, "file");
            this.Operation = FileEntryOperation.Remove;
        }

        /// <summary>
        /// Marks an asset that the state graph uses but the file does not reference, so fix_up adds
        /// a new AnimGraph node; Node stays null.
        /// </summary>
        public FileEntryMode(string asset)
        {
            this.Asset = asset;
            this.Operation = FileEntryOperation.Add;
        }

        /// <summary>
        /// For an added asset a.dge this yields "Asset: 'a.dge' Action: Add", which ResultsForm
        /// uses as the child node text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Asset: '{0}' Action: {1}",
                this.Asset, this.Operation.ToString());
        }

        public XmlNode Node { get; private set; }
        public FileEntryOperation Operation { get; private set; }
        public string Asset { get; private set; }
    }

    [DisplayName("Check State to fxsxml references")]
    [Description("Searches all .fxsxml, adds or removes any dge entries missing or unreferenced from the state graph")]
    public class StateDGE2FXSXML : INexusScript, IDisposable, INexusRunScript
    {
        public StateDGE2FXSXML()
        {
            this.fileEntries = new Dictionary<string, FileEntry>();
            this.threadEvent = new UIThreadEventComponent();
        }

        /// <summary>
        /// Runs on the UI thread through threadEvent. It names the file being checked and advances
        /// the bar by one, and Invalidate/Update repaint it immediately.
        /// </summary>
        void UpdateProgressBar(string file) 
        {
            this.pendingForm.CaptionText = Path.GetFileName(file);
            this.pendingForm.ProgressBar.Increment(1);
            this.pendingForm.ProgressBar.Invalidate();
            this.pendingForm.ProgressBar.Update();
        }

        /// <summary>
        /// Setting DialogResult closes the modal progress dialog, so ShowDialog in RunScript
        /// returns OK.
        /// </summary>
        void ThreadComplete() 
        {
            this.pendingForm.AllowUserClose = true;
            this.pendingForm.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Runs off the UI thread, so it touches the form only through PostDelegate. The progress
        /// update is posted before each check, so the caption names the file being processed.
        /// </summary>
        void WorkerThread(object arg) 
        {
            foreach (IVirtualFile file in this.files)
            {
                this.threadEvent.PostDelegate(new UpdateProgressHandler(UpdateProgressBar), file.FullPath);
                this.CheckFxsxmlEntry(file.FullPath);
            }

            this.threadEvent.PostDelegate(new ThreadCompleteHandler(ThreadComplete));
        }

        /// <summary>
        /// The worker starts only once the dialog is on screen, so the form already exists when
        /// posted updates arrive.
        /// </summary>
        void form_Shown(object sender, EventArgs e)
        {
            this.workerThread = new Thread(new ParameterizedThreadStart(WorkerThread));
            this.workerThread.Start();
        }

        /// <summary>
        /// Closing with Cancel makes RunScript skip the results dialog, so findings gathered so far
        /// are not shown or applied.
        /// </summary>
        void pendingForm_CancelButtonPressed(object sender, EventArgs e)
        {
            this.pendingForm.AllowUserClose = true;
            this.pendingForm.DialogResult = DialogResult.Cancel;
            this.workerThread.Abort();
        }

        #region INexusRunScript Members

        /// <summary>
        /// Previous findings are cleared first because fileEntries keeps its contents between runs.
        /// </summary>
        public void RunScript()
        {
            // clear any entries
            this.fileEntries.Clear();

            // get a virtual space list of all of the fxsxml files
            IVirtualSpace space = Context.Get<IVirtualSpace>();
            // Deferred query: it is evaluated again by Count and again by the worker's foreach.
            // The extension match ignores case, so ".FXSXML" also qualifies.
            files = from item in space.Items
                    where item is IVirtualFile && string.Compare(Path.GetExtension(((IVirtualFile)item).Name), ".fxsxml", true) == 0
                    select item as IVirtualFile;

            // number of files
            int count = files.Count();
            // With zero files no dialog or thread is created; a message is shown instead.
            if (count > 0)
            {
                // progress dialog
                this.pendingForm = new PendingForm();
                this.pendingForm.ProgressBar.Value = 0;
                this.pendingForm.ProgressBar.Step = 1;
                // Maximum equals the file count, so one Increment per file fills the bar exactly.
                this.pendingForm.ProgressBar.Maximum = count;
                this.pendingForm.Shown += new EventHandler(form_Shown);
                this.pendingForm.CancelButtonPressed += new EventHandler(pendingForm_CancelButtonPressed);

                // Blocks until ThreadComplete (OK) or the cancel handler (Cancel) closes the
                // dialog.
                if (this.pendingForm.ShowDialog() == DialogResult.OK)
                {
                    // if there were problems
                    if (fileEntries.Count > 0)
                    {
                        // show the results dialog
                        ResultsForm dialog = new ResultsForm(fileEntries);
                        // The count is the number of files with findings, not the number of
                        // operations.
                        dialog.CaptionText = string.Format("Found {0} fxsxml file(s) with issues.dge", fileEntries.Count);
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            // Only accepting with Fix changes files; Cancel leaves every file
                            // untouched.
                            this.fix_up();
                        }
                    } else
                    {
                        // show message that there are no problems
                        string message = string.Format("Checked {0} fxsxml files.  All state graph's dge's are referenced and all used.", count);
                        MessageBox.Show(message, ReflectionHelper.GetDisplayName(this), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            else
            {
                MessageBox.Show("No Files to Check", ReflectionHelper.GetDisplayName(this), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

        /// <summary>
        /// Applies each file's operations to the document loaded during the check and writes it
        /// back to its original path. A controlled file the user does not own is checked out first.
        /// If checkout fails, that file is skipped with a warning and the rest continue. Additions
        /// go under the Asset element with source set to Tool; removals delete the recorded node.
        /// </summary>
        private void fix_up() 
        {
            SourceControlFile file;
            FileEntry entry;
            XmlNode asset, item;
            foreach ( KeyValuePair<string, FileEntry> pair in this.fileEntries)
            {
                file = new SourceControlFile(pair.Key);
                file.Refresh();
                if (file.Controlled && !file.Owner)
                {
                    try
                    {
                        file.Checkout();
                    }
                    catch (Exception ex)
                    {
                        ErrorHandling.Error(ex, "Error checkout file: " + Path.GetFileName(pair.Key), ErrorLevel.Warning);
                        continue;
                    }
                }

                // make some corrections
                entry = pair.Value;
                // Looks up Asset again in the same document instance, so new AnimGraph nodes sit
                // beside the existing ones.
                asset = entry.Doc.Find("Asset");
                foreach (FileEntryMode mode in entry.Entries) 
                {
                    switch (mode.Operation) 
                    {
                        case FileEntryOperation.Add:
                            item = entry.Doc.AddNode(asset, "AnimGraph");
                            entry.Doc.SetAttrib(item, "file", mode.Asset);
                            entry.Doc.SetAttrib(item, "source", "Tool");
                            break;
                        case FileEntryOperation.Remove:
                            entry.Doc.Remove(mode.Node);
                            break;
                    }
                }

                // save it
                try
                {
                    // A save failure is reported as a warning and does not stop the remaining
                    // files.
                    entry.Doc.Save(pair.Key);
                }
                catch (Exception ex)
                {
                    ErrorHandling.Error(ex, "Error saving file: " + Path.GetFileName(pair.Key), ErrorLevel.Warning);
                }
            }
        }

        /// <summary>
        /// Called on the worker thread for one path. It loads the file, finds Asset and
        /// StateMachine, gathers every AnimGraph child of Asset and loads the named state graph. It
        /// records state node assets that no AnimGraph file attribute matches (Add), and AnimGraph
        /// nodes whose file matches no state node asset (Remove). Comparisons ignore case. Any
        /// exception is reported and ends the check for that file.
        /// </summary>
        private void CheckFxsxmlEntry(string file)
        {
            try
            {
                XmlDoc doc = new XmlDoc(file);

                // find the asset
                XmlNode asset = doc.Find("Asset");
                // Throwing sends the file to the catch below, which reports it.
                if (asset == null) throw new IOException("File is not a valid .fxsxml file");

                // find the state machine
                XmlNode state_machine = doc.Find(asset, "StateMachine");
                // Without a StateMachine there is nothing to compare against, so the file produces
                // no findings.
                if (state_machine == null) return; // nothing to process

                // all anim_graphs
                List<XmlNode> anim_graphs = new List<XmlNode>();
                // there could be multiple anim graphs we need to get the state machine
                // it does not check for unique
                XmlNode node = doc.Child(asset, "AnimGraph");
                while (node != null) {
                    anim_graphs.Add(node);
                    node = doc.Sibling(node, "AnimGraph");
                }

                // load the state graph
                string stategraph = doc.GetAttrib(state_machine, "file");
                // If the loader returns nothing usable as IGraph, neither comparison runs for this
                // file.
                IGraph graph = Context.Get<IGrannyLoader>().LoadStateGraph(stategraph, null) as IGraph;
                if (graph != null) 
                {
                    // look for dge's that are references in the state graph that are not referenced in fxsxml
                    foreach(IGraphNode a in graph.Nodes)
                    {
                        IGrannyStateNode state_node = a as IGrannyStateNode;
                        // Nodes with an empty asset are skipped. For example, asset "Walk.dge"
                        // matches an AnimGraph file "walk.dge" because the comparison ignores
                        // case, so no Add is recorded.
                        if (!string.IsNullOrEmpty(state_node.Asset)) 
                        {
                            if (anim_graphs.Find((XmlNode n) => { return string.Compare(doc.GetAttrib(n, "file"), state_node.Asset, true) == 0; }) == null) {
                                FileEntry entry;
                                // The FileEntry is created only on the first finding, so files
                                // with no mismatches never appear in fileEntries. It keeps this
                                // doc so fix_up edits the same instance.
                                if (!this.fileEntries.TryGetValue(file, out entry)) 
                                {
                                    entry = new FileEntry(doc);
                                    fileEntries.Add(file, entry);
                                }
                                entry.Entries.Add(new FileEntryMode(state_node.Asset));
                            }
                        }
                    }

                    // look for dge's referenced in fxsxml but not in the state graph
                    foreach(XmlNode a in anim_graphs) 
                    {
                        string dgefile = doc.GetAttrib(a, "file");
                        if (graph.Nodes.Find((IGraphNode n) => {
                            return string.Compare(dgefile, (n as IGrannyStateNode).Asset, true) == 0; 
                        }) == null)
                        {
                            FileEntry entry;
                            if (!this.fileEntries.TryGetValue(file, out entry))
                            {
                                entry = new FileEntry(doc);
                                this.fileEntries.Add(file, entry);
                            }
                            // Keeps the node itself so fix_up removes that exact element.
                            entry.Entries.Add(new FileEntryMode(doc, a));
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                ErrorHandling.Error(ex, ErrorLevel.Error);
            }
        }

        private Dictionary<string, FileEntry> fileEntries;
        /// <summary>
        /// Deferred query set by RunScript and enumerated by the worker thread.
        /// </summary>
        private IEnumerable<IVirtualFile> files;

        #region Threading

        delegate void ThreadCompleteHandler();
        delegate void UpdateProgressHandler(string file);

        private Thread workerThread;
        /// <summary>
        /// Marshals delegates from the worker thread onto the UI thread.
        /// </summary>
        private UIThreadEventComponent threadEvent;

        #endregion

        #region Progress Dialog

        private PendingForm pendingForm;

        #endregion
    }




}
