namespace WorldBuilder
{
	partial class CityEditor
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
			this.m_radEdit = new System.Windows.Forms.RadioButton();
			this.m_radCreate = new System.Windows.Forms.RadioButton();
			this.m_grpEdit = new System.Windows.Forms.GroupBox();
			this.m_txtHealth = new System.Windows.Forms.TextBox();
			this.m_lblHealth = new System.Windows.Forms.Label();
			this.m_chkOccupied = new System.Windows.Forms.CheckBox();
			this.m_chkPuppet = new System.Windows.Forms.CheckBox();
			this.m_btnEditBuildings = new System.Windows.Forms.Button();
			this.m_cmbCityName = new System.Windows.Forms.ComboBox();
			this.m_chkCityNameLocalized = new System.Windows.Forms.CheckBox();
			this.m_txtPopulation = new System.Windows.Forms.TextBox();
			this.m_lblPopulation = new System.Windows.Forms.Label();
			this.m_btnDelete = new System.Windows.Forms.Button();
			this.m_grpCreate = new System.Windows.Forms.GroupBox();
			this.m_cmbOwner = new System.Windows.Forms.ComboBox();
			this.m_grpEdit.SuspendLayout();
			this.m_grpCreate.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_radEdit
			// 
			this.m_radEdit.AutoSize = true;
			this.m_radEdit.Enabled = false;
			this.m_radEdit.Location = new System.Drawing.Point(3, 86);
			this.m_radEdit.Name = "m_radEdit";
			this.m_radEdit.Size = new System.Drawing.Size(43, 17);
			this.m_radEdit.TabIndex = 7;
			this.m_radEdit.Text = "Edit";
			this.m_radEdit.UseVisualStyleBackColor = true;
			this.m_radEdit.CheckedChanged += new System.EventHandler(this.m_radEdit_CheckedChanged);
			// 
			// m_radCreate
			// 
			this.m_radCreate.AutoSize = true;
			this.m_radCreate.Checked = true;
			this.m_radCreate.Enabled = false;
			this.m_radCreate.Location = new System.Drawing.Point(3, 3);
			this.m_radCreate.Name = "m_radCreate";
			this.m_radCreate.Size = new System.Drawing.Size(56, 17);
			this.m_radCreate.TabIndex = 6;
			this.m_radCreate.TabStop = true;
			this.m_radCreate.Text = "Create";
			this.m_radCreate.UseVisualStyleBackColor = true;
			this.m_radCreate.CheckedChanged += new System.EventHandler(this.m_radCreate_CheckedChanged);
			// 
			// m_grpEdit
			// 
			this.m_grpEdit.Controls.Add(this.m_txtHealth);
			this.m_grpEdit.Controls.Add(this.m_lblHealth);
			this.m_grpEdit.Controls.Add(this.m_chkOccupied);
			this.m_grpEdit.Controls.Add(this.m_chkPuppet);
			this.m_grpEdit.Controls.Add(this.m_btnEditBuildings);
			this.m_grpEdit.Controls.Add(this.m_cmbCityName);
			this.m_grpEdit.Controls.Add(this.m_chkCityNameLocalized);
			this.m_grpEdit.Controls.Add(this.m_txtPopulation);
			this.m_grpEdit.Controls.Add(this.m_lblPopulation);
			this.m_grpEdit.Controls.Add(this.m_btnDelete);
			this.m_grpEdit.Enabled = false;
			this.m_grpEdit.Location = new System.Drawing.Point(3, 109);
			this.m_grpEdit.Name = "m_grpEdit";
			this.m_grpEdit.Size = new System.Drawing.Size(190, 227);
			this.m_grpEdit.TabIndex = 5;
			this.m_grpEdit.TabStop = false;
			// 
			// m_txtHealth
			// 
			this.m_txtHealth.Location = new System.Drawing.Point(73, 110);
			this.m_txtHealth.MaxLength = 50;
			this.m_txtHealth.Name = "m_txtHealth";
			this.m_txtHealth.Size = new System.Drawing.Size(104, 20);
			this.m_txtHealth.TabIndex = 4;
			this.m_txtHealth.TextChanged += new System.EventHandler(this.m_txtHealth_TextChanged);
			this.m_txtHealth.Leave += new System.EventHandler(this.m_txtHealth_Leave);
			// 
			// m_lblHealth
			// 
			this.m_lblHealth.AutoSize = true;
			this.m_lblHealth.Location = new System.Drawing.Point(11, 113);
			this.m_lblHealth.Name = "m_lblHealth";
			this.m_lblHealth.Size = new System.Drawing.Size(58, 13);
			this.m_lblHealth.TabIndex = 9;
			this.m_lblHealth.Text = "Health (%):";
			// 
			// m_chkOccupied
			// 
			this.m_chkOccupied.AutoSize = true;
			this.m_chkOccupied.Location = new System.Drawing.Point(11, 87);
			this.m_chkOccupied.Name = "m_chkOccupied";
			this.m_chkOccupied.Size = new System.Drawing.Size(72, 17);
			this.m_chkOccupied.TabIndex = 3;
			this.m_chkOccupied.Text = "Occupied";
			this.m_chkOccupied.UseVisualStyleBackColor = true;
			this.m_chkOccupied.CheckedChanged += new System.EventHandler(this.m_chkOccupied_CheckedChanged);
			// 
			// m_chkPuppet
			// 
			this.m_chkPuppet.AutoSize = true;
			this.m_chkPuppet.Location = new System.Drawing.Point(11, 64);
			this.m_chkPuppet.Name = "m_chkPuppet";
			this.m_chkPuppet.Size = new System.Drawing.Size(60, 17);
			this.m_chkPuppet.TabIndex = 2;
			this.m_chkPuppet.Text = "Puppet";
			this.m_chkPuppet.UseVisualStyleBackColor = true;
			this.m_chkPuppet.CheckedChanged += new System.EventHandler(this.m_chkPuppet_CheckedChanged);
			// 
			// m_btnEditBuildings
			// 
			this.m_btnEditBuildings.Location = new System.Drawing.Point(11, 162);
			this.m_btnEditBuildings.Name = "m_btnEditBuildings";
			this.m_btnEditBuildings.Size = new System.Drawing.Size(115, 23);
			this.m_btnEditBuildings.TabIndex = 6;
			this.m_btnEditBuildings.Text = "Select Buildings";
			this.m_btnEditBuildings.UseVisualStyleBackColor = true;
			this.m_btnEditBuildings.Click += new System.EventHandler(this.m_btnEditBuildings_Click);
			// 
			// m_cmbCityName
			// 
			this.m_cmbCityName.FormattingEnabled = true;
			this.m_cmbCityName.Location = new System.Drawing.Point(14, 16);
			this.m_cmbCityName.Name = "m_cmbCityName";
			this.m_cmbCityName.Size = new System.Drawing.Size(163, 21);
			this.m_cmbCityName.Sorted = true;
			this.m_cmbCityName.TabIndex = 0;
			this.m_cmbCityName.TextChanged += new System.EventHandler(this.m_cmbCityName_TextChanged);
			// 
			// m_chkCityNameLocalized
			// 
			this.m_chkCityNameLocalized.AutoSize = true;
			this.m_chkCityNameLocalized.Enabled = false;
			this.m_chkCityNameLocalized.Location = new System.Drawing.Point(11, 41);
			this.m_chkCityNameLocalized.Name = "m_chkCityNameLocalized";
			this.m_chkCityNameLocalized.Size = new System.Drawing.Size(122, 17);
			this.m_chkCityNameLocalized.TabIndex = 1;
			this.m_chkCityNameLocalized.Text = "City Name Localized";
			this.m_chkCityNameLocalized.UseVisualStyleBackColor = true;
			// 
			// m_txtPopulation
			// 
			this.m_txtPopulation.Location = new System.Drawing.Point(73, 136);
			this.m_txtPopulation.MaxLength = 50;
			this.m_txtPopulation.Name = "m_txtPopulation";
			this.m_txtPopulation.Size = new System.Drawing.Size(104, 20);
			this.m_txtPopulation.TabIndex = 5;
			this.m_txtPopulation.TextChanged += new System.EventHandler(this.m_txtPopulation_TextChanged);
			this.m_txtPopulation.Leave += new System.EventHandler(this.m_txtPopulation_Leave);
			// 
			// m_lblPopulation
			// 
			this.m_lblPopulation.AutoSize = true;
			this.m_lblPopulation.Location = new System.Drawing.Point(8, 139);
			this.m_lblPopulation.Name = "m_lblPopulation";
			this.m_lblPopulation.Size = new System.Drawing.Size(60, 13);
			this.m_lblPopulation.TabIndex = 2;
			this.m_lblPopulation.Text = "Population:";
			// 
			// m_btnDelete
			// 
			this.m_btnDelete.Location = new System.Drawing.Point(11, 191);
			this.m_btnDelete.Name = "m_btnDelete";
			this.m_btnDelete.Size = new System.Drawing.Size(115, 23);
			this.m_btnDelete.TabIndex = 7;
			this.m_btnDelete.Text = "Delete Selected City";
			this.m_btnDelete.UseVisualStyleBackColor = true;
			this.m_btnDelete.Click += new System.EventHandler(this.m_btnDelete_Click);
			// 
			// m_grpCreate
			// 
			this.m_grpCreate.Controls.Add(this.m_cmbOwner);
			this.m_grpCreate.Enabled = false;
			this.m_grpCreate.Location = new System.Drawing.Point(3, 26);
			this.m_grpCreate.Name = "m_grpCreate";
			this.m_grpCreate.Size = new System.Drawing.Size(190, 54);
			this.m_grpCreate.TabIndex = 4;
			this.m_grpCreate.TabStop = false;
			// 
			// m_cmbOwner
			// 
			this.m_cmbOwner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cmbOwner.FormattingEnabled = true;
			this.m_cmbOwner.Location = new System.Drawing.Point(6, 19);
			this.m_cmbOwner.Name = "m_cmbOwner";
			this.m_cmbOwner.Size = new System.Drawing.Size(171, 21);
			this.m_cmbOwner.TabIndex = 1;
			// 
			// CityEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_radEdit);
			this.Controls.Add(this.m_radCreate);
			this.Controls.Add(this.m_grpEdit);
			this.Controls.Add(this.m_grpCreate);
			this.Name = "CityEditor";
			this.Size = new System.Drawing.Size(311, 403);
			this.m_grpEdit.ResumeLayout(false);
			this.m_grpEdit.PerformLayout();
			this.m_grpCreate.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.RadioButton m_radEdit;
		private System.Windows.Forms.RadioButton m_radCreate;
		private System.Windows.Forms.GroupBox m_grpEdit;
		private System.Windows.Forms.GroupBox m_grpCreate;
		private System.Windows.Forms.ComboBox m_cmbOwner;
		private System.Windows.Forms.Button m_btnDelete;
		private System.Windows.Forms.Label m_lblPopulation;
		private System.Windows.Forms.TextBox m_txtPopulation;
		private System.Windows.Forms.CheckBox m_chkCityNameLocalized;
		private System.Windows.Forms.ComboBox m_cmbCityName;
		private System.Windows.Forms.Button m_btnEditBuildings;
		private System.Windows.Forms.CheckBox m_chkOccupied;
		private System.Windows.Forms.CheckBox m_chkPuppet;
		private System.Windows.Forms.TextBox m_txtHealth;
		private System.Windows.Forms.Label m_lblHealth;
	}
}
