using System;
using System.ComponentModel;
using System.Windows.Forms;
using WorldBuilderEngine;

namespace WorldBuilder
{
    partial class FieldBuilderForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_cmbType = new System.Windows.Forms.ComboBox();
            this.m_lblType = new System.Windows.Forms.Label();
            this.m_lblName = new System.Windows.Forms.Label();
            this.m_txtName = new System.Windows.Forms.TextBox();
            this.m_lblDefault = new System.Windows.Forms.Label();
            this.m_txtDefaultValue = new System.Windows.Forms.TextBox();
            this.m_btnOk = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_cmbType
            // 
            this.m_cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbType.FormattingEnabled = true;
            this.m_cmbType.Location = new System.Drawing.Point(44, 33);
            this.m_cmbType.Name = "m_cmbType";
            this.m_cmbType.Size = new System.Drawing.Size(177, 21);
            this.m_cmbType.TabIndex = 0;
            this.m_cmbType.SelectedIndexChanged += new System.EventHandler(this.m_cmbType_SelectedIndexChanged);
            // 
            // m_lblType
            // 
            this.m_lblType.AutoSize = true;
            this.m_lblType.Location = new System.Drawing.Point(7, 36);
            this.m_lblType.Name = "m_lblType";
            this.m_lblType.Size = new System.Drawing.Size(34, 13);
            this.m_lblType.TabIndex = 1;
            this.m_lblType.Text = "Type:";
            // 
            // m_lblName
            // 
            this.m_lblName.AutoSize = true;
            this.m_lblName.Location = new System.Drawing.Point(9, 11);
            this.m_lblName.Name = "m_lblName";
            this.m_lblName.Size = new System.Drawing.Size(38, 13);
            this.m_lblName.TabIndex = 2;
            this.m_lblName.Text = "Name:";
            // 
            // m_txtName
            // 
            this.m_txtName.Location = new System.Drawing.Point(44, 8);
            this.m_txtName.MaxLength = 32;
            this.m_txtName.Name = "m_txtName";
            this.m_txtName.Size = new System.Drawing.Size(177, 20);
            this.m_txtName.TabIndex = 3;
            // 
            // m_lblDefault
            // 
            this.m_lblDefault.AutoSize = true;
            this.m_lblDefault.Location = new System.Drawing.Point(7, 66);
            this.m_lblDefault.Name = "m_lblDefault";
            this.m_lblDefault.Size = new System.Drawing.Size(74, 13);
            this.m_lblDefault.TabIndex = 4;
            this.m_lblDefault.Text = "Default Value:";
            // 
            // m_txtDefaultValue
            // 
            this.m_txtDefaultValue.Location = new System.Drawing.Point(87, 64);
            this.m_txtDefaultValue.Name = "m_txtDefaultValue";
            this.m_txtDefaultValue.Size = new System.Drawing.Size(133, 20);
            this.m_txtDefaultValue.TabIndex = 5;
            this.m_txtDefaultValue.TextChanged += new System.EventHandler(this.m_txtDefaultValue_TextChanged);
            // 
            // m_btnOk
            // 
            this.m_btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOk.Location = new System.Drawing.Point(104, 95);
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new System.Drawing.Size(57, 23);
            this.m_btnOk.TabIndex = 6;
            this.m_btnOk.Text = "OK";
            this.m_btnOk.UseVisualStyleBackColor = true;
            this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(167, 95);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(57, 23);
            this.m_btnCancel.TabIndex = 7;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // FieldBuilderForm
            // 
            this.AcceptButton = this.m_btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(236, 130);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_txtDefaultValue);
            this.Controls.Add(this.m_lblDefault);
            this.Controls.Add(this.m_txtName);
            this.Controls.Add(this.m_lblName);
            this.Controls.Add(this.m_lblType);
            this.Controls.Add(this.m_cmbType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FieldBuilderForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Field Builder";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

		private ComboBox m_cmbType;
		private Label    m_lblType;
		private Label    m_lblName;
		private TextBox  m_txtName;
		private Label    m_lblDefault;
		private TextBox  m_txtDefaultValue;
		private Button   m_btnOk;
		private Button   m_btnCancel;
    }
}
