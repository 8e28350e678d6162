namespace Telterex.ModBuddy.Pages
{
    partial class PathUpdatesPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnBrowseUserPath = new System.Windows.Forms.Button();
            this.txtUserPath = new System.Windows.Forms.TextBox();
            this.btnBrowseBasePath = new System.Windows.Forms.Button();
            this.txtBasePath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.baseFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.modsFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // btnBrowseUserPath
            // 
            this.btnBrowseUserPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseUserPath.Location = new System.Drawing.Point(350, 67);
            this.btnBrowseUserPath.Name = "btnBrowseUserPath";
            this.btnBrowseUserPath.Size = new System.Drawing.Size(24, 20);
            this.btnBrowseUserPath.TabIndex = 11;
            this.btnBrowseUserPath.Text = "...";
            this.btnBrowseUserPath.UseVisualStyleBackColor = true;
            this.btnBrowseUserPath.Click += new System.EventHandler(this.btnBrowseUserPath_Click);
            // 
            // txtUserPath
            // 
            this.txtUserPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUserPath.Location = new System.Drawing.Point(6, 68);
            this.txtUserPath.Name = "txtUserPath";
            this.txtUserPath.Size = new System.Drawing.Size(338, 20);
            this.txtUserPath.TabIndex = 10;
            this.txtUserPath.TextChanged += new System.EventHandler(this.txtUserPath_TextChanged);
            this.txtUserPath.Validating += new System.ComponentModel.CancelEventHandler(this.txtUserPath_Validating);
            // 
            // btnBrowseBasePath
            // 
            this.btnBrowseBasePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseBasePath.Location = new System.Drawing.Point(350, 16);
            this.btnBrowseBasePath.Name = "btnBrowseBasePath";
            this.btnBrowseBasePath.Size = new System.Drawing.Size(24, 20);
            this.btnBrowseBasePath.TabIndex = 8;
            this.btnBrowseBasePath.Text = "...";
            this.btnBrowseBasePath.UseVisualStyleBackColor = true;
            this.btnBrowseBasePath.Click += new System.EventHandler(this.btnBrowseBasePath_Click);
            // 
            // txtBasePath
            // 
            this.txtBasePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBasePath.Location = new System.Drawing.Point(6, 16);
            this.txtBasePath.Name = "txtBasePath";
            this.txtBasePath.Size = new System.Drawing.Size(338, 20);
            this.txtBasePath.TabIndex = 7;
            this.txtBasePath.TextChanged += new System.EventHandler(this.txtBasePath_TextChanged);
            this.txtBasePath.Validating += new System.ComponentModel.CancelEventHandler(this.txtBasePath_Validating);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Civilization 5 Path:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(118, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "Civilization 5 User Path:";
            // 
            // baseFolderBrowserDialog
            // 
            this.baseFolderBrowserDialog.Description = "Please select the folder.";
            this.baseFolderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
            // 
            // modsFolderBrowserDialog
            // 
            this.modsFolderBrowserDialog.Description = "Select the Civilization 5 Mods folder.";
            this.modsFolderBrowserDialog.RootFolder = System.Environment.SpecialFolder.Personal;
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // PathUpdatesPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnBrowseUserPath);
            this.Controls.Add(this.txtUserPath);
            this.Controls.Add(this.btnBrowseBasePath);
            this.Controls.Add(this.txtBasePath);
            this.Name = "PathUpdatesPage";
            this.Size = new System.Drawing.Size(406, 276);
            this.VisibleChanged += new System.EventHandler(this.PathUpdatesPage_VisibleChanged);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.PathUpdatesPage_Validating);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnBrowseUserPath;
        private System.Windows.Forms.TextBox txtUserPath;
        private System.Windows.Forms.Button btnBrowseBasePath;
        private System.Windows.Forms.TextBox txtBasePath;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.FolderBrowserDialog baseFolderBrowserDialog;
        private System.Windows.Forms.FolderBrowserDialog modsFolderBrowserDialog;
        private System.Windows.Forms.ErrorProvider errorProvider;
    }
}
