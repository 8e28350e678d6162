/*
 * Asks for a new enumeration value name of at most 32 characters. OK closes the dialog only when
 * the name is not in NameRestrictions. The cancel button, also bound to Escape, closes it with a
 * Cancel result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WorldBuilder
{
    public class EnumMemberDialog : Form
    {
        /// <summary>
        /// Names already in use; null turns the check off.
        /// </summary>
        public IEnumerable<String> NameRestrictions;

        public String ValueName
        {
            get
            {
                return m_txtValue.Text;
            }
            set
            {
                m_txtValue.Text = value;
            }
        }

        public EnumMemberDialog()
        {
            InitializeComponent();
        }
        private System.ComponentModel.IContainer components;
        private TextBox m_txtValue;
        private Button m_btnOk;
        private Button m_btnCancel;

        private void m_btnOk_Click(object sender, EventArgs e)
        {
            if (NameRestrictions != null)
            {
                foreach (String memberName in NameRestrictions)
                {
                    // Exact, case-sensitive match; a clash shows a message and keeps the dialog
                    // open for another try, and an empty name passes unless it is listed.
                    if (memberName == ValueName)
                    {
                        MessageBox.Show(
                            "A member by this name already exists.",
                            "Invalid Value");
                        return;
                    }
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void EnumMemberDialog_Shown(object sender, EventArgs e)
        {
            // Lets typing start at once without clicking the box.
            m_txtValue.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_txtValue = new System.Windows.Forms.TextBox();
            this.m_btnOk = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_txtValue
            // 
            this.m_txtValue.Location = new System.Drawing.Point(12, 12);
            this.m_txtValue.MaxLength = 32;
            this.m_txtValue.Name = "m_txtValue";
            this.m_txtValue.Size = new System.Drawing.Size(171, 20);
            this.m_txtValue.TabIndex = 0;
            // 
            // m_btnOk
            // 
            this.m_btnOk.Location = new System.Drawing.Point(81, 38);
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new System.Drawing.Size(48, 23);
            this.m_btnOk.TabIndex = 1;
            this.m_btnOk.Text = "OK";
            this.m_btnOk.UseVisualStyleBackColor = true;
            this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(135, 38);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(48, 23);
            this.m_btnCancel.TabIndex = 2;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // EnumMemberDialog
            // 
            this.AcceptButton = this.m_btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(205, 70);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_txtValue);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnumMemberDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Enumeration Value";
            this.Shown += new System.EventHandler(this.EnumMemberDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
