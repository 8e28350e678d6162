namespace WorldBuilder
{
    partial class MapResizerUI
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
            this.m_btnAccept = new System.Windows.Forms.Button();
            this.m_MapView = new WorldBuilderEngine.MapView();
            this.m_btnBottomPlus = new System.Windows.Forms.Button();
            this.m_btnBottomMinus = new System.Windows.Forms.Button();
            this.m_btnTopMinus = new System.Windows.Forms.Button();
            this.m_btnTopPlus = new System.Windows.Forms.Button();
            this.m_btnLeftMinus = new System.Windows.Forms.Button();
            this.m_btnLeftPlus = new System.Windows.Forms.Button();
            this.m_btnRightMinus = new System.Windows.Forms.Button();
            this.m_btnRightPlus = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_btnAccept
            // 
            this.m_btnAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnAccept.Location = new System.Drawing.Point(748, 466);
            this.m_btnAccept.Name = "m_btnAccept";
            this.m_btnAccept.Size = new System.Drawing.Size(90, 31);
            this.m_btnAccept.TabIndex = 1;
            this.m_btnAccept.Text = "Accept Map";
            this.m_btnAccept.UseVisualStyleBackColor = true;
            this.m_btnAccept.Click += new System.EventHandler(this.m_btnAccept_Click);
            // 
            // m_MapView
            // 
            this.m_MapView.AllowClickCameraControls = true;
            this.m_MapView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_MapView.BackColor = System.Drawing.Color.Black;
            this.m_MapView.FixedDisplay = true;
            this.m_MapView.LargeIcons = true;
            this.m_MapView.Location = new System.Drawing.Point(55, 31);
            this.m_MapView.Map = null;
            this.m_MapView.MinimumSize = new System.Drawing.Size(32, 32);
            this.m_MapView.Name = "m_MapView";
            this.m_MapView.RenderContinentType = false;
            this.m_MapView.SelectedUnit = null;
            this.m_MapView.SelectionStyle = null;
            this.m_MapView.Size = new System.Drawing.Size(748, 416);
            this.m_MapView.TabIndex = 2;
            this.m_MapView.VisibilityBox = null;
            this.m_MapView.WorldView = true;
            this.m_MapView.WorldWrap = false;
            this.m_MapView.Zoom = 1F;
            // 
            // m_btnBottomPlus
            // 
            this.m_btnBottomPlus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.m_btnBottomPlus.Location = new System.Drawing.Point(393, 453);
            this.m_btnBottomPlus.Name = "m_btnBottomPlus";
            this.m_btnBottomPlus.Size = new System.Drawing.Size(27, 25);
            this.m_btnBottomPlus.TabIndex = 3;
            this.m_btnBottomPlus.Text = "+";
            this.m_btnBottomPlus.UseVisualStyleBackColor = true;
            this.m_btnBottomPlus.Click += new System.EventHandler(this.m_btnBottomPlus_Click);
            // 
            // m_btnBottomMinus
            // 
            this.m_btnBottomMinus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.m_btnBottomMinus.Location = new System.Drawing.Point(426, 453);
            this.m_btnBottomMinus.Name = "m_btnBottomMinus";
            this.m_btnBottomMinus.Size = new System.Drawing.Size(27, 25);
            this.m_btnBottomMinus.TabIndex = 4;
            this.m_btnBottomMinus.Text = "-";
            this.m_btnBottomMinus.UseVisualStyleBackColor = true;
            this.m_btnBottomMinus.Click += new System.EventHandler(this.m_btnBottomMinus_Click);
            // 
            // m_btnTopMinus
            // 
            this.m_btnTopMinus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.m_btnTopMinus.Location = new System.Drawing.Point(406, 3);
            this.m_btnTopMinus.Name = "m_btnTopMinus";
            this.m_btnTopMinus.Size = new System.Drawing.Size(27, 25);
            this.m_btnTopMinus.TabIndex = 6;
            this.m_btnTopMinus.Text = "-";
            this.m_btnTopMinus.UseVisualStyleBackColor = true;
            this.m_btnTopMinus.Click += new System.EventHandler(this.m_btnTopMinus_Click);
            // 
            // m_btnTopPlus
            // 
            this.m_btnTopPlus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.m_btnTopPlus.Location = new System.Drawing.Point(373, 3);
            this.m_btnTopPlus.Name = "m_btnTopPlus";
            this.m_btnTopPlus.Size = new System.Drawing.Size(27, 25);
            this.m_btnTopPlus.TabIndex = 5;
            this.m_btnTopPlus.Text = "+";
            this.m_btnTopPlus.UseVisualStyleBackColor = true;
            this.m_btnTopPlus.Click += new System.EventHandler(this.m_btnTopPlus_Click);
            // 
            // m_btnLeftMinus
            // 
            this.m_btnLeftMinus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnLeftMinus.Location = new System.Drawing.Point(22, 245);
            this.m_btnLeftMinus.Name = "m_btnLeftMinus";
            this.m_btnLeftMinus.Size = new System.Drawing.Size(27, 25);
            this.m_btnLeftMinus.TabIndex = 8;
            this.m_btnLeftMinus.Text = "-";
            this.m_btnLeftMinus.UseVisualStyleBackColor = true;
            this.m_btnLeftMinus.Click += new System.EventHandler(this.m_btnLeftMinus_Click);
            // 
            // m_btnLeftPlus
            // 
            this.m_btnLeftPlus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnLeftPlus.Location = new System.Drawing.Point(22, 214);
            this.m_btnLeftPlus.Name = "m_btnLeftPlus";
            this.m_btnLeftPlus.Size = new System.Drawing.Size(27, 25);
            this.m_btnLeftPlus.TabIndex = 7;
            this.m_btnLeftPlus.Text = "+";
            this.m_btnLeftPlus.UseVisualStyleBackColor = true;
            this.m_btnLeftPlus.Click += new System.EventHandler(this.m_btnLeftPlus_Click);
            // 
            // m_btnRightMinus
            // 
            this.m_btnRightMinus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnRightMinus.Location = new System.Drawing.Point(809, 245);
            this.m_btnRightMinus.Name = "m_btnRightMinus";
            this.m_btnRightMinus.Size = new System.Drawing.Size(27, 25);
            this.m_btnRightMinus.TabIndex = 10;
            this.m_btnRightMinus.Text = "-";
            this.m_btnRightMinus.UseVisualStyleBackColor = true;
            this.m_btnRightMinus.Click += new System.EventHandler(this.m_btnRightMinus_Click);
            // 
            // m_btnRightPlus
            // 
            this.m_btnRightPlus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnRightPlus.Location = new System.Drawing.Point(809, 214);
            this.m_btnRightPlus.Name = "m_btnRightPlus";
            this.m_btnRightPlus.Size = new System.Drawing.Size(27, 25);
            this.m_btnRightPlus.TabIndex = 9;
            this.m_btnRightPlus.Text = "+";
            this.m_btnRightPlus.UseVisualStyleBackColor = true;
            this.m_btnRightPlus.Click += new System.EventHandler(this.m_btnRightPlus_Click);
            // 
            // MapResizerUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_btnRightMinus);
            this.Controls.Add(this.m_btnRightPlus);
            this.Controls.Add(this.m_btnLeftMinus);
            this.Controls.Add(this.m_btnLeftPlus);
            this.Controls.Add(this.m_btnTopMinus);
            this.Controls.Add(this.m_btnTopPlus);
            this.Controls.Add(this.m_btnBottomMinus);
            this.Controls.Add(this.m_btnBottomPlus);
            this.Controls.Add(this.m_MapView);
            this.Controls.Add(this.m_btnAccept);
            this.Name = "MapResizerUI";
            this.Size = new System.Drawing.Size(855, 511);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button m_btnAccept;
        private WorldBuilderEngine.MapView m_MapView;
        private System.Windows.Forms.Button m_btnBottomPlus;
        private System.Windows.Forms.Button m_btnBottomMinus;
        private System.Windows.Forms.Button m_btnTopMinus;
        private System.Windows.Forms.Button m_btnTopPlus;
        private System.Windows.Forms.Button m_btnLeftMinus;
        private System.Windows.Forms.Button m_btnLeftPlus;
        private System.Windows.Forms.Button m_btnRightMinus;
        private System.Windows.Forms.Button m_btnRightPlus;
    }
}
