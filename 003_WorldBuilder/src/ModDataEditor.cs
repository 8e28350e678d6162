/*
 * Edits the field list of a CustomType through a list box and three buttons. Add and Edit open one
 * shared FieldBuilderForm dialog, and Remove deletes the selected field. Every change ends in
 * RefreshType, which rebuilds the list from FieldNames and raises FormatEdited. Setting ModData
 * also refreshes the list. The button handlers need both ModData and the field builder to be set.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WorldBuilderEngine;

namespace WorldBuilder
{
	/////////////////////////////////////////////////////////////
	// ModDataEditor - Control for defining mod data
	/////////////////////////////////////////////////////////////
	public class ModDataEditor : UserControl
	{
		// Events
		public event EventHandler FormatEdited;
		// Member data
		private CustomType	m_ModData;
		public CustomType ModData
		{
			get
			{
				return m_ModData;
			}
			set
			{
				m_ModData = value;
				RefreshType();
			}
		}

		private FieldBuilderForm m_FieldBuilder;
		public ModDataEditor()
		{
			InitializeComponent();
			{
				// The dialog is built from the mod's ModuleBuilder, so without a loaded mod at
				// construction m_FieldBuilder stays null.
				if ( Program.Mod != null )
				{
					m_FieldBuilder = new FieldBuilderForm( Program.Mod.ModuleBuilder );
				}
			}
		}
		//
		private void m_btnAdd_Click( object sender, EventArgs e )
		{
			m_FieldBuilder.FieldName = "";
			m_FieldBuilder.EditableFieldName = true;
			// Add hands the current field names to the dialog as NameRestrictions. Edit passes
			// null instead, because there the name cannot be changed.
			m_FieldBuilder.NameRestrictions = m_ModData.FieldNames;
			m_FieldBuilder.DefaultValue = "";
			m_FieldBuilder.RefreshEnumType();
			
			if ( m_FieldBuilder.ShowDialog() == DialogResult.OK )
			{
				m_ModData.AddField( m_FieldBuilder.Field );
				RefreshType();
			}
		}
		//
		private void m_btnRemove_Click( object sender, EventArgs e )
		{
			// The "as string" cast yields null when nothing is selected, and IsNullOrEmpty then
			// skips the removal.
			string sSelection = m_lstFields.SelectedItem as string;
			if ( !String.IsNullOrEmpty( sSelection ) )
			{
				m_ModData.RemoveField( sSelection );
				RefreshType();
			}
		}
		//
		private void m_btnEdit_Click( object sender, EventArgs e )
		{
			string sSelection = m_lstFields.SelectedItem as string;
			if ( !String.IsNullOrEmpty( sSelection ) )
			{
				CustomField field = m_ModData.GetField( sSelection );
				if ( field != null )
				{
					m_FieldBuilder.FieldName = sSelection;
					// The name is locked, so the edited field goes back through AddField under its
					// unchanged name.
					m_FieldBuilder.EditableFieldName = false;
					m_FieldBuilder.NameRestrictions = null;
					m_FieldBuilder.SelectMatchingFieldType( field.FieldType );
					if ( field.DefaultValue != null )
					{
						// Enum defaults are shown to the dialog by their member name through
						// Enum.GetName. Other types use ToString, and a null default becomes an
						// empty string.
						if ( field.FieldType.IsEnum )
						{
							m_FieldBuilder.DefaultValue = Enum.GetName( field.FieldType, field.DefaultValue );
						}
						else
						{
							m_FieldBuilder.DefaultValue = field.DefaultValue.ToString();
						}
					}
					else
					{
						m_FieldBuilder.DefaultValue = "";
					}
					
					if ( m_FieldBuilder.ShowDialog() == DialogResult.OK )
					{
						m_ModData.AddField( m_FieldBuilder.Field );
						RefreshType();
					}
				}
			}
		}
		//
		private void RefreshType()
		{
			// The previous selection is reapplied after the rebuild. If that name is gone, as
			// after Remove, the list ends with no selection.
			object oldSelection = m_lstFields.SelectedItem;
			// BeginUpdate and EndUpdate hold off repainting while all items are cleared and
			// re-added.
			m_lstFields.BeginUpdate();
			m_lstFields.Items.Clear();
			if ( m_ModData != null )
			{
				foreach ( string sField in m_ModData.FieldNames )
				{
					m_lstFields.Items.Add( sField );
				}
			}
			m_lstFields.SelectedItem = oldSelection;
			m_lstFields.EndUpdate();
			// FormatEdited fires on every refresh, including a plain assignment of ModData, not
			// only after a user edit.
			if ( FormatEdited != null )
			{
				FormatEdited( this, EventArgs.Empty );
			}
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.m_btnEdit = new System.Windows.Forms.Button();
			this.m_btnRemove = new System.Windows.Forms.Button();
			this.m_btnAdd = new System.Windows.Forms.Button();
			this.m_lstFields = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// m_btnEdit
			// 
			this.m_btnEdit.Location = new System.Drawing.Point( 174, 8 );
			this.m_btnEdit.Name = "m_btnEdit";
			this.m_btnEdit.Size = new System.Drawing.Size( 56, 27 );
			this.m_btnEdit.TabIndex = 8;
			this.m_btnEdit.Text = "Edit";
			this.m_btnEdit.UseVisualStyleBackColor = true;
			this.m_btnEdit.Click += new System.EventHandler( this.m_btnEdit_Click );
			// 
			// m_btnRemove
			// 
			this.m_btnRemove.Location = new System.Drawing.Point( 111, 8 );
			this.m_btnRemove.Name = "m_btnRemove";
			this.m_btnRemove.Size = new System.Drawing.Size( 57, 27 );
			this.m_btnRemove.TabIndex = 7;
			this.m_btnRemove.Text = "Remove";
			this.m_btnRemove.UseVisualStyleBackColor = true;
			this.m_btnRemove.Click += new System.EventHandler( this.m_btnRemove_Click );
			// 
			// m_btnAdd
			// 
			this.m_btnAdd.Location = new System.Drawing.Point( 56, 8 );
			this.m_btnAdd.Name = "m_btnAdd";
			this.m_btnAdd.Size = new System.Drawing.Size( 49, 27 );
			this.m_btnAdd.TabIndex = 6;
			this.m_btnAdd.Text = "Add";
			this.m_btnAdd.UseVisualStyleBackColor = true;
			this.m_btnAdd.Click += new System.EventHandler( this.m_btnAdd_Click );
			// 
			// m_lstFields
			// 
			this.m_lstFields.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.m_lstFields.FormattingEnabled = true;
			this.m_lstFields.Location = new System.Drawing.Point( 17, 41 );
			this.m_lstFields.Name = "m_lstFields";
			this.m_lstFields.Size = new System.Drawing.Size( 211, 147 );
			this.m_lstFields.TabIndex = 5;
			// 
			// ModDataEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.m_btnEdit );
			this.Controls.Add( this.m_btnRemove );
			this.Controls.Add( this.m_btnAdd );
			this.Controls.Add( this.m_lstFields );
			this.Name = "ModDataEditor";
			this.Size = new System.Drawing.Size( 244, 200 );
			this.ResumeLayout( false );

		}

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Button m_btnEdit;
		private System.Windows.Forms.Button m_btnRemove;
		private System.Windows.Forms.Button m_btnAdd;
		private System.Windows.Forms.ListBox m_lstFields;

		#endregion
	}
}
