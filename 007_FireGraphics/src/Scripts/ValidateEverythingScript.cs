/*
 * Runs every registered validator against each .fxsxml file in the virtual space and its dependent
 * assets, then shows the combined report. The constructor prepares one ValidateForm in report mode
 * and fills its provider with validators from all registered providers. RunScript refreshes the
 * space, clears earlier results and shows a progress dialog. Once the dialog is shown, a worker
 * thread loads each file and gathers its state graph, trigger systems, animation graphs and event
 * codes into a PropertyBag. It then runs the tests with that bag as sender, and the report opens
 * when all files are done.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Threading;
using System.Windows.Forms;
using System.IO;

using Telterex.Framework;
using Telterex.Framework.Graph;
using Telterex.Framework.Granny;
using Telterex.Nexus;

namespace FireGraphics.Scripts
{
    [DisplayName ("Validate Everything")]
    [Description ("Validates all .fxsxml and depenent assets")]
    class ValidateEverythingScript : INexusScript, IDisposable, INexusRunScript
    {
        public ValidateEverythingScript()
        {
            // create the validate form
            this.validateForm = new ValidateForm();
            this.validateForm.ValidatorProvider = new ValidatorProvider();
            // Status updates stay off while tests run on the worker thread; RunScript turns them
            // on after the run completes.
            this.validateForm.ValidatorProvider.UpdateStatus = false;
            // The initial sender is this script; ValidateFileEntry replaces it with each file's
            // property bag.
            this.validateForm.Sender = this;
            this.validateForm.Text = "Validate Asset";
            this.validateForm.ValidatorProvider.Name = ReflectionHelper.GetDisplayName(this);
            this.validateForm.ReportMode = true;

            this.threadEvent = new UIThreadEventComponent();

            // AddValidators is called only here, so the validator set is fixed when the script is
            // constructed.
            this.AddValidators();
        }

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

        #region Progress Dialog

        private PendingForm pendingForm;

        /// <summary>
        /// Runs on the UI thread through threadEvent and repaints the bar immediately after
        /// advancing it by one.
        /// </summary>
        void UpdateProgressBar(string file)
        {
            this.pendingForm.CaptionText = Path.GetFileName(file);
            this.pendingForm.ProgressBar.Increment(1);
            this.pendingForm.ProgressBar.Invalidate();
            this.pendingForm.ProgressBar.Update();
        }

        /// <summary>
        /// Closes the modal progress dialog so ShowDialog in RunScript returns OK.
        /// </summary>
        void ThreadComplete()
        {
            this.pendingForm.AllowUserClose = true;
            this.pendingForm.DialogResult = DialogResult.OK;
        }

        #endregion

        #region Threading

        private Thread workerThread;

        /// <summary>
        /// Touches the form only through PostDelegate; each file's progress update is posted before
        /// it is validated.
        /// </summary>
        void WorkerThread(object arg)
        {
            foreach (IVirtualFile file in this.files)
            {
                this.threadEvent.PostDelegate(new UpdateProgressHandler(UpdateProgressBar), file.FullPath);
                this.ValidateFileEntry(file.FullPath);
            }
            this.threadEvent.PostDelegate(new ThreadCompleteHandler(ThreadComplete));
        }

        delegate void ThreadCompleteHandler();
        delegate void UpdateProgressHandler(string file);

        #endregion

        #region INexusRunScript Members

        public void RunScript()
        {
            // get a list of everything
            IVirtualSpace space = Context.Get<IVirtualSpace>();
            // Refreshing first means the query below sees the space's current contents.
            space.Refresh(); // remote possibility, there could be some changes
            files = from item in space.Items
                    where item is IVirtualFile && string.Compare(Path.GetExtension(((IVirtualFile)item).Name), ".fxsxml", true) == 0
                    select item as IVirtualFile;

            // clean up
            this.validateForm.ValidatorProvider.Clear();

            // number of files
            int count = files.Count();
            // With zero files no dialog or thread is created; a message is shown instead.
            if (count > 0)
            {
                pendingForm = new PendingForm();
                pendingForm.ProgressBar.Value = 0;
                pendingForm.ProgressBar.Step = 1;
                pendingForm.ProgressBar.Maximum = count;
                pendingForm.Shown += new EventHandler(form_Shown);
                pendingForm.CancelButtonPressed += new EventHandler(pendingForm_CancelButtonPressed);

                // A cancelled run shows no report.
                if (pendingForm.ShowDialog() == DialogResult.OK)
                {
                    // show the results
                    this.validateForm.ValidatorProvider.UpdateStatus = true;
                    // Status updates are enabled and the caption is refreshed only after every
                    // file has been tested.
                    this.validateForm.ValidatePanel.UpdateStatusCaption();
                    // Show is modeless, so RunScript returns while the report stays open.
                    this.validateForm.Show();
                }
            } else
            {
                MessageBox.Show("No files to check", ReflectionHelper.GetDisplayName(this), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        void pendingForm_CancelButtonPressed(object sender, EventArgs e)
        {
            this.pendingForm.AllowUserClose = true;
            this.pendingForm.DialogResult = DialogResult.Cancel;
            // Closing with Cancel makes RunScript skip the report.
            this.workerThread.Abort();
        }

        void form_Shown(object sender, EventArgs e)
        {
            // The worker starts only once the dialog is shown, so posted updates have a form to
            // reach.
            this.workerThread = new Thread(new ParameterizedThreadStart(WorkerThread));
            this.workerThread.Start();
        }
        #endregion


        /// <summary>
        /// Builds one PropertyBag per file and runs the validators on it. If the .fxsxml itself
        /// fails to load, an error is reported and the file is skipped. A failure while collecting
        /// dependencies is reported, but the tests still run on whatever was gathered before it.
        /// </summary>
        private void ValidateFileEntry(string file)
        {
            XmlDoc doc;
            try
            {
                doc = XmlDoc.LoadFromVirtualSpace(file);
            }
            catch (Exception ex)
            {
                ErrorHandling.Error(ex, "Error reading file: " + Path.GetFileName(file), ErrorLevel.Error);
                return;
            }

            PropertyBag data = new PropertyBag();
            data.Clear();
            data.Add("fxsxml", file);
            // Each key gets two values, first the path and then the loaded object; the same
            // pattern is used for every dependency below.
            data.Add("fxsxml", doc);

            // check to see if it has a state graph
            IGrannyLoader loader = Context.Get<IGrannyLoader>();

            List<Int32> eventCodes = new List<Int32>();
            List<string> animGraphs = new List<string>();

            XmlNode node;

            node = doc.Find("Asset");
            // Without an Asset element nothing is collected, but the tests still run with empty
            // code and graph lists.
            if (node != null)
            {
                try 
                {
                    // get and load the state graph
                    XmlNode stategraph_node = doc.Find(node, "StateMachine");
                    if (stategraph_node != null) 
                    {
                        string stategraph = doc.GetAttrib(stategraph_node, "file");
                        data.Add("fsmxml", stategraph);
                        data.Add("fsmxml", loader.LoadStateGraph(stategraph, null));
                    }

                    // get and load all trigger systems
                    XmlNode trigger_node = doc.Child(node, "TimedTrigger");
                    while (trigger_node != null)
                    {
                        string tsmxml = doc.GetAttrib(trigger_node, "file");
                        // A trigger system is keyed by its own file name, e.g. "x.tsmxml" holds
                        // that path and the loaded system.
                        data.Add(tsmxml, tsmxml);
                        data.Add(tsmxml, loader.LoadTriggerSystem(tsmxml, null));

                        trigger_node = doc.Sibling(trigger_node, "TimedTrigger");
                    }

                    // get all anims
                    XmlNode anim_node = doc.Child(node, "AnimGraph");
                    while (anim_node != null) {
                        // get the anim file
                        string dgefile = doc.GetAttrib(anim_node, "file");
                        data.Add(dgefile, dgefile);

                        // load the anim graph which will also load all anims
                        IGraph dge = loader.LoadAnimationGraph(dgefile, null);
                        data.Add(dgefile, dge);
                        animGraphs.Add(dgefile);

                        anim_node = doc.Sibling(anim_node, "AnimGraph");
                    }

                    // get all event codes from the anims
                    XmlNode animation_node = doc.Child(node, "Animation");
                    while (animation_node != null)
                    {
                        // Example: an ec value "12,,x,40" splits into "12", "x" and "40"; the
                        // empty part is dropped and "x" fails to parse, so only 12 and 40 are
                        // added.
                        string[] ec = doc.GetAttrib(animation_node, "ec").Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
                        ec.ForEach<string>( (a) => {
                            int code;
                            if (int.TryParse(a, out code)) eventCodes.Add(code);
                        });

                        // next anim
                        animation_node = doc.Sibling(animation_node, "Animation");
                    }
                }
                catch (Exception ex)
                {
                    ErrorHandling.Error(ex, "Error collecting data: " + Path.GetFileName(file), ErrorLevel.Error);
                }
            }

            // supply the event codes for any sound ended even validator
            data.Add("fxsxml", eventCodes);
            // Added outside the try, so both lists are present even when collection stopped early,
            // possibly with only part of their items.
            data.Add("fxsxml", animGraphs);

            // save the results
            validateForm.ValidatorProvider.SaveResults = true;
            validateForm.Sender = data;
            // Runs on the worker thread; the same ValidateForm and provider serve every file, with
            // SaveResults set before each run.
            validateForm.RunTests();
        }

        /// <summary>
        /// Copies every validator from every registered provider into this form's provider, so all
        /// of them run against each file.
        /// </summary>
        private void AddValidators() 
        {
            IValidatorRegistry validators = Context.Get<IValidatorRegistry>();
            foreach(ValidatorProvider provider in validators.Providers)
            {
                foreach (IValidator validator in provider.Validators)
                {
                    validateForm.ValidatorProvider.Add(validator);
                }
            }
        }

        private ValidateForm validateForm;
        /// <summary>
        /// Deferred query set by RunScript and enumerated by the worker thread.
        /// </summary>
        private IEnumerable<IVirtualFile> files;

        private UIThreadEventComponent threadEvent;
    }
}
