/*
 * Wizard page that collects two folder paths, one for the game install and one for the user
 * folder, and enables Next only while both exist on disk. Typing, browsing or showing the page
 * calls ValidateForm, which clears a shared error flag and runs each text box's Validating
 * handler. The handlers set that flag and show an error icon beside the matching browse button.
 * The result is pushed into CanGoNext, which raises PropertyChanged so the host can refresh its
 * buttons.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace Telterex.ModBuddy.Pages
{
    public partial class PathUpdatesPage : UserControl, IUpdateWizardPage
    {
        public PathUpdatesPage()
        {
            InitializeComponent();
        }

        #region IUpdateWizardPage members

        public string Title
        {
            get { return "Update Paths"; }
        }

        public string Description
        {
            get { return "The following paths must be updated."; }
        }

        public UserControl Panel
        {
            get { return this; }
        }

		/// <summary>
		/// Backing field; it starts false, so Next stays disabled until the first validation
		/// passes.
		/// </summary>
		bool canGoNext;
		public bool CanGoNext
		{
			get
			{
				return this.canGoNext;
			}
			set
			{
				this.canGoNext = value;
				this.OnPropertyChanged("CanGoNext");
			}
		}

        public bool CanGoBack
        {
            get { return true; }
        }
        #endregion IUpdateWizardPage members

		#region INPC implementation
		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string name)
		{
			// Copying the delegate first means a handler that unsubscribes between the null check
			// and the call cannot cause a null invocation.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(name));
			}
		}
 
		#endregion

        public string Civ5BasePath
        {
            get { return this.txtBasePath.Text; }
        }

        public string Civ5UserPath
        {
            get { return this.txtUserPath.Text; }
        }

        /// <summary>
        /// Shared between ValidateForm and the Validating handlers: reset before each run and set
        /// by any handler that finds a bad path.
        /// </summary>
        private bool hasError;

        private bool ValidateForm()
        {
            this.hasError = false;
            // The handlers never cancel the event, so ValidateChildren's own result does not
            // reject a bad path; hasError carries that outcome.
            bool result = this.ValidateChildren(ValidationConstraints.Enabled) && !this.hasError;
            this.CanGoNext = result;
            return result;
        }

        private void btnBrowseUserPath_Click(object sender, EventArgs e)
        {
            if (modsFolderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                // Assigning Text raises TextChanged, which revalidates the form.
                this.txtUserPath.Text = modsFolderBrowserDialog.SelectedPath;
            }
        }

        private void btnBrowseBasePath_Click(object sender, EventArgs e)
        {
            if (baseFolderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                this.txtBasePath.Text = baseFolderBrowserDialog.SelectedPath;
            }
        }

        private void txtUserPath_Validating(object sender, CancelEventArgs e)
        {
            // An empty box or a folder that does not exist counts as invalid; the check does not
            // look inside the folder.
            if(string.IsNullOrEmpty(this.txtUserPath.Text) || !Directory.Exists(this.txtUserPath.Text))
            {
                const string error = "Path must point to Civilization 5 User folder.\n " +
                                     "You may have to run Civilization 5 first before this folder is created.";
                // The icon is attached to the browse button rather than the text box; the empty
                // message in the else branch clears it.
                this.errorProvider.SetError(this.btnBrowseUserPath, error);
                this.hasError = true;
            }
            else
            {
                this.errorProvider.SetError(this.btnBrowseUserPath, string.Empty);
            }
        }

        private void txtBasePath_Validating(object sender, CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(this.txtBasePath.Text) || !Directory.Exists(this.txtBasePath.Text))
            {
                const string error = "Path must point to location Civilization 5 is installed at.";
                this.errorProvider.SetError(this.btnBrowseBasePath, error);
                this.hasError = true;
            }
            else
            {
                this.errorProvider.SetError(this.btnBrowseBasePath, string.Empty);
            }
        }

        /// <summary>
        /// Validating the page itself reruns the child checks, but it does not reset hasError,
        /// update CanGoNext or cancel the event.
        /// </summary>
        private void PathUpdatesPage_Validating(object sender, CancelEventArgs e)
        {
            this.ValidateChildren(ValidationConstraints.Enabled);
        }

        private void txtUserPath_TextChanged(object sender, EventArgs e)
        {
            this.ValidateForm();
        }

        private void txtBasePath_TextChanged(object sender, EventArgs e)
        {
            this.ValidateForm();
        }

        /// <summary>
        /// Revalidating when the page is shown or hidden makes Next reflect whatever text the boxes
        /// already hold.
        /// </summary>
        private void PathUpdatesPage_VisibleChanged(object sender, EventArgs e)
        {
            this.ValidateForm();
        }
    }
}
