/*
 * Drives the updater as a wizard with three kinds of screen: a task list, the pages the kept tasks
 * provide, and a result list. Create decides which tasks apply, gathers their pages in task order
 * and hooks each page's PropertyChanged so the buttons follow CanGoBack and CanGoNext. pageIndex
 * alone decides what ShowPage builds and what UpdateButtons enables. Finish runs every kept task
 * in order and fills the shared list box with the outcomes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Principal;
using System.Windows.Forms;
using Telterex.ModBuddy.Tasks;
using Telterex.ModBuddy.Updater.Tasks;

namespace Telterex.ModBuddy.Updater
{
    /// <summary>
    /// Lists the tasks that have work to do, walks their pages, then runs each task and shows
    /// whether it succeeded.
    /// </summary>
    public class UpdateWizard : Form
    {
        /// <summary>
        /// Only tasks whose ShouldExecute returned true; Create fills it.
        /// </summary>
        List<IUpdateWizardTask> tasks = new List<IUpdateWizardTask>();
        /// <summary>
        /// The pages of all tasks in one flat list in task order, so page indices run across task
        /// boundaries.
        /// </summary>
        List<IUpdateWizardPage> pages = new List<IUpdateWizardPage>();

        /// <summary>
        /// -1 is the task list, 0..pages.Count-1 the tasks' pages, pages.Count the results.
        /// </summary>
        int pageIndex;

        Label lblTitle = new Label();
        Label lblDescription = new Label();
        Panel content = new Panel();
        ListBox list = new ListBox();
        Button btnBack = new Button();
        Button btnNext = new Button();
        Button btnCancel = new Button();

        /// <summary>
        /// Exposes the live list. The pages were gathered once in Create, so a task added here
        /// later contributes no pages.
        /// </summary>
        public List<IUpdateWizardTask> Tasks
        {
            get { return this.tasks; }
        }

        /// <summary>
        /// True when a kept task needs rights this process lacks. Only Windows elevates through
        /// runas; elsewhere the restart would be this same process again, forever.
        /// </summary>
        public bool NeedsElevation
        {
            get
            {
                // Checked in this order so the Windows identity API is reached only on Windows and
                // only when some task asks for it.
                return Environment.OSVersion.Platform == PlatformID.Win32NT &&
                       this.tasks.Exists(task => task.NeedsElevatedPrivileges) &&
                       !new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        public static UpdateWizard Create()
        {
            UpdateWizard wizard = new UpdateWizard();
            IUpdateWizardTask[] allTasks = { new UpdateAppEnvRegistryTask(), new UpdateMSBuildFilesTask(), new AssociateCommonFiles() };
            foreach (IUpdateWizardTask task in allTasks)
            {
                try
                {
                    if (task.ShouldExecute)
                    {
                        wizard.tasks.Add(task);
                    }
                }
                catch (Exception)
                {
                    // A task that cannot even look (e.g. no Build folder) has nothing to do.
                }
            }

            foreach (IUpdateWizardTask task in wizard.tasks)
            {
                foreach (IUpdateWizardPage page in task.Pages)
                {
                    // Any property change on any page re-evaluates the buttons for whichever page
                    // is current.
                    page.PropertyChanged += (sender, e) => wizard.UpdateButtons();
                    wizard.pages.Add(page);
                }
            }

            // Starts at the task list, which also sets the buttons. With no pages, Next already
            // reads Finish and goes straight to running the tasks.
            wizard.ShowPage(-1);
            return wizard;
        }

        /// <summary>
        /// Private, so instances come only from Create, which fills the tasks and pages before the
        /// first screen is shown.
        /// </summary>
        UpdateWizard()
        {
            this.Text = "ModBuddy Update";
            this.ClientSize = new Size(500, 360);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;

            Panel header = new Panel { Dock = DockStyle.Top, Height = 64, BackColor = Color.White };
            this.lblTitle.SetBounds(12, 10, 470, 20);
            this.lblTitle.Font = new Font(this.Font, FontStyle.Bold);
            this.lblDescription.SetBounds(24, 34, 460, 24);
            header.Controls.Add(this.lblTitle);
            header.Controls.Add(this.lblDescription);

            Panel footer = new Panel { Dock = DockStyle.Bottom, Height = 44 };
            this.btnBack.Text = "< Back";
            this.btnBack.SetBounds(242, 10, 75, 24);
            // From page 0 this goes back to the task list (-1). UpdateButtons disables Back on the
            // task list and on the results screen.
            this.btnBack.Click += (sender, e) => this.ShowPage(this.pageIndex - 1);
            this.btnNext.SetBounds(322, 10, 75, 24);
            this.btnNext.Click += this.btnNext_Click;
            this.btnCancel.SetBounds(412, 10, 75, 24);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            footer.Controls.AddRange(new Control[] { this.btnBack, this.btnNext, this.btnCancel });

            this.content.Dock = DockStyle.Fill;
            this.content.Padding = new Padding(12);
            this.list.Dock = DockStyle.Fill;
            this.list.Name = "list";

            // The Fill panel is added first so it is docked last and gets only the room between
            // the header and the footer.
            this.Controls.Add(this.content);
            this.Controls.Add(header);
            this.Controls.Add(footer);
            this.AcceptButton = this.btnNext;
            this.CancelButton = this.btnCancel;
        }

        void ShowPage(int index)
        {
            this.pageIndex = index;
            // Removing a page's panel does not dispose it, so Back and Next can show the same
            // panel again with its contents intact.
            this.content.Controls.Clear();
            if (index < 0)
            {
                this.lblTitle.Text = "ModBuddy Update";
                this.lblDescription.Text = "The following tasks will be run:";
                this.list.Items.Clear();
                this.tasks.ForEach(task => this.list.Items.Add(task.Name));
                // The same list box serves as both the task list and the results. The results
                // branch below keeps the items that btnNext_Click has just filled in.
                this.content.Controls.Add(this.list);
            }
            else if (index < this.pages.Count)
            {
                IUpdateWizardPage page = this.pages[index];
                this.lblTitle.Text = page.Title;
                this.lblDescription.Text = page.Description;
                page.Panel.Dock = DockStyle.Fill;
                // Parented first: a page may validate itself when it becomes visible.
                this.content.Controls.Add(page.Panel);
            }
            else
            {
                this.lblTitle.Text = "Update Complete";
                this.lblDescription.Text = "Results of each task:";
                this.content.Controls.Add(this.list);
            }

            this.UpdateButtons();
        }

        void UpdateButtons()
        {
            // With two pages: at -1 only Next is enabled; at 0 and 1 the buttons follow the page's
            // CanGoBack and CanGoNext, and 1 shows Finish; at 2 Back and Next are disabled and
            // Cancel becomes Close.
            bool onPage = this.pageIndex >= 0 && this.pageIndex < this.pages.Count;
            this.btnBack.Enabled = onPage && this.pages[this.pageIndex].CanGoBack;
            this.btnNext.Enabled = this.pageIndex < this.pages.Count && (!onPage || this.pages[this.pageIndex].CanGoNext);
            this.btnNext.Text = this.pageIndex >= this.pages.Count - 1 ? "Finish" : "Next >";
            this.btnCancel.Text = this.pageIndex == this.pages.Count ? "Close" : "Cancel";
        }

        void btnNext_Click(object sender, EventArgs e)
        {
            // Before the last page, Next only advances. On the last page, or on the task list when
            // there are no pages, it runs the tasks.
            if (this.pageIndex < this.pages.Count - 1)
            {
                this.ShowPage(this.pageIndex + 1);
                return;
            }

            // Each task reports failure its own way: false, or an exception.
            this.Cursor = Cursors.WaitCursor;
            this.list.Items.Clear();
            // Tasks run one after another in the click handler, so the form stays busy until all
            // of them finish. A failing task does not stop the rest.
            foreach (IUpdateWizardTask task in this.tasks)
            {
                string result;
                try
                {
                    result = task.ExecuteTask() ? "Done" : "Failed";
                }
                catch (Exception ex)
                {
                    result = "Failed: " + ex.Message;
                }

                // Each line pairs the task name with Done, Failed, or Failed: plus the exception
                // message.
                this.list.Items.Add(task.Name + " - " + result);
            }

            this.Cursor = Cursors.Default;
            // pages.Count is the results index, so Back and Next are disabled and Cancel becomes
            // Close, which ends the dialog with DialogResult.Cancel.
            this.ShowPage(this.pages.Count);
        }
    }
}
