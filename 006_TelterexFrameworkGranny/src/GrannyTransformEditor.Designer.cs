namespace Telterex.Framework.Granny
{
    partial class GrannyTransformEditor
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
            this.TransformSelection = new Telerik.WinControls.UI.RadDropDownButton();
            this.Position = new Telerik.WinControls.UI.RadMenuItem();
            this.Orientation = new Telerik.WinControls.UI.RadMenuItem();
            this.ScaleShearR0 = new Telerik.WinControls.UI.RadMenuItem();
            this.ScaleShearR1 = new Telerik.WinControls.UI.RadMenuItem();
            this.ScaleShearR2 = new Telerik.WinControls.UI.RadMenuItem();
            this.Component0 = new System.Windows.Forms.NumericUpDown();
            this.Component1 = new System.Windows.Forms.NumericUpDown();
            this.Component2 = new System.Windows.Forms.NumericUpDown();
            this.Component3 = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.TransformSelection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Component0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Component1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Component2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Component3)).BeginInit();
            this.SuspendLayout();
            // 
            // TransformSelection
            // 
            this.TransformSelection.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.TransformSelection.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.Position,
            this.Orientation,
            this.ScaleShearR0,
            this.ScaleShearR1,
            this.ScaleShearR2});
            this.TransformSelection.Location = new System.Drawing.Point(3, 0);
            this.TransformSelection.Name = "TransformSelection";
            this.TransformSelection.ShowArrow = false;
            this.TransformSelection.Size = new System.Drawing.Size(30, 22);
            this.TransformSelection.TabIndex = 0;
            this.TransformSelection.Text = "radDropDownButton1";
            this.TransformSelection.Click += new System.EventHandler(this.TransformSelection_Click);
            // 
            // Position
            // 
            this.Position.Image = global::Telterex.Framework.Granny.Properties.Resources.Transform_Position;
            this.Position.Name = "Position";
            this.Position.Text = "Position";
            // 
            // Orientation
            // 
            this.Orientation.Image = global::Telterex.Framework.Granny.Properties.Resources.Transform_Orientation;
            this.Orientation.Name = "Orientation";
            this.Orientation.Text = "Orientation";
            // 
            // ScaleShearR0
            // 
            this.ScaleShearR0.Image = global::Telterex.Framework.Granny.Properties.Resources.Transform_ScaleShear1;
            this.ScaleShearR0.Name = "ScaleShearR0";
            this.ScaleShearR0.Text = "ScaleShear Row #1";
            // 
            // ScaleShearR1
            // 
            this.ScaleShearR1.Image = global::Telterex.Framework.Granny.Properties.Resources.Transform_ScaleShear2;
            this.ScaleShearR1.Name = "ScaleShearR1";
            this.ScaleShearR1.Text = "ScaleShear Row #2";
            // 
            // ScaleShearR2
            // 
            this.ScaleShearR2.Image = global::Telterex.Framework.Granny.Properties.Resources.Transform_ScaleShear3;
            this.ScaleShearR2.Name = "ScaleShearR2";
            this.ScaleShearR2.Text = "ScaleShear Row #3";
            // 
            // Component0
            // 
            this.Component0.DecimalPlaces = 3;
            this.Component0.Location = new System.Drawing.Point(39, 0);
            this.Component0.Name = "Component0";
            this.Component0.Size = new System.Drawing.Size(54, 20);
            this.Component0.TabIndex = 1;
            // 
            // Component1
            // 
            this.Component1.DecimalPlaces = 3;
            this.Component1.Location = new System.Drawing.Point(99, 0);
            this.Component1.Name = "Component1";
            this.Component1.Size = new System.Drawing.Size(54, 20);
            this.Component1.TabIndex = 2;
            // 
            // Component2
            // 
            this.Component2.DecimalPlaces = 3;
            this.Component2.Location = new System.Drawing.Point(159, 0);
            this.Component2.Name = "Component2";
            this.Component2.Size = new System.Drawing.Size(54, 20);
            this.Component2.TabIndex = 3;
            // 
            // Component3
            // 
            this.Component3.DecimalPlaces = 3;
            this.Component3.Location = new System.Drawing.Point(219, 0);
            this.Component3.Name = "Component3";
            this.Component3.Size = new System.Drawing.Size(54, 20);
            this.Component3.TabIndex = 4;
            // 
            // GrannyTransformEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Component3);
            this.Controls.Add(this.Component2);
            this.Controls.Add(this.Component1);
            this.Controls.Add(this.Component0);
            this.Controls.Add(this.TransformSelection);
            this.Name = "GrannyTransformEditor";
            this.Size = new System.Drawing.Size(281, 22);
            ((System.ComponentModel.ISupportInitialize)(this.TransformSelection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Component0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Component1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Component2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Component3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Telerik.WinControls.UI.RadDropDownButton TransformSelection;
        private Telerik.WinControls.UI.RadMenuItem Position;
        private Telerik.WinControls.UI.RadMenuItem Orientation;
        private Telerik.WinControls.UI.RadMenuItem ScaleShearR0;
        private System.Windows.Forms.NumericUpDown Component0;
        private System.Windows.Forms.NumericUpDown Component1;
        private System.Windows.Forms.NumericUpDown Component2;
        private System.Windows.Forms.NumericUpDown Component3;
        private Telerik.WinControls.UI.RadMenuItem ScaleShearR1;
        private Telerik.WinControls.UI.RadMenuItem ScaleShearR2;
    }
}
