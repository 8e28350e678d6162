/*
 * Wraps a ModDataEditor in a fixed-size dialog with OK and Cancel buttons and exposes the editor's
 * CustomType as ModData. The caller sets ModData, shows the dialog, and reads ModData back when
 * the result is OK.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WorldBuilderEngine;

namespace WorldBuilder
{
	//////////////////////////////////////////////////////////////
	// ModDataForm - Designer for mod data for plots
	//////////////////////////////////////////////////////////////
	public class ModDataForm : Form
	{
		private ModDataEditor m_Editor;
		//
		public CustomType ModData
		{
			get
			{
				return m_Editor.ModData;
			}
			set
			{
				m_Editor.ModData = value;
			}
		}
		//
		public ModDataForm()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.m_btnOK = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.m_Editor = new WorldBuilder.ModDataEditor();
			this.SuspendLayout();
			// 
			// m_btnOK
			// 
			this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_btnOK.Location = new System.Drawing.Point( 103, 201 );
			this.m_btnOK.Name = "m_btnOK";
			this.m_btnOK.Size = new System.Drawing.Size( 60, 28 );
			this.m_btnOK.TabIndex = 5;
			this.m_btnOK.Text = "OK";
			this.m_btnOK.UseVisualStyleBackColor = true;
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.Location = new System.Drawing.Point( 169, 201 );
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size( 60, 28 );
			this.m_btnCancel.TabIndex = 6;
			this.m_btnCancel.Text = "Cancel";
			this.m_btnCancel.UseVisualStyleBackColor = true;
			// 
			// m_Editor
			// 
			this.m_Editor.Location = new System.Drawing.Point( 0, 0 );
			this.m_Editor.ModData = null;
			this.m_Editor.Name = "m_Editor";
			this.m_Editor.Size = new System.Drawing.Size( 239, 195 );
			this.m_Editor.TabIndex = 7;
			// 
			// ModDataForm
			// 
			this.AcceptButton = this.m_btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_btnCancel;
			this.ClientSize = new System.Drawing.Size( 239, 232 );
			this.Controls.Add( this.m_Editor );
			this.Controls.Add( this.m_btnCancel );
			this.Controls.Add( this.m_btnOK );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ModDataForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Mod Data Fields";
			this.ResumeLayout( false );

		}

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Button m_btnOK;
		private System.Windows.Forms.Button m_btnCancel;

		#endregion
	}
}
