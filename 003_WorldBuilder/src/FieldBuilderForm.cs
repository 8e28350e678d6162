/*
 * A dialog for defining one custom field: the user enters a name, picks one of four field types
 * and gives a default value, and a CustomField is built from them. The type combo holds the
 * IFieldType objects themselves, and its selection decides which default-value editor is shown:
 * the text box, a true/false combo, or an enum-member combo with an EnumBuilderControl below it.
 * DefaultValue reads and writes whichever editor matches the selection. Validation colours the
 * text box on every type change and text edit, and runs again on OK together with the name checks.
 * After OK, callers read Field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection.Emit;
using System.Windows.Forms;
using WorldBuilderEngine;

namespace WorldBuilder
{
    public partial class FieldBuilderForm : Form
    {
        /// <summary>
        /// One selectable field type. Instances go straight into m_cmbType, so each ToString
        /// supplies the text shown in the list.
        /// </summary>
        private interface IFieldType
        {
            /// <summary>
            /// Used by SelectMatchingFieldType to match a type and by the form to detect the
            /// boolean editor.
            /// </summary>
            Type               DataType      { get; }
            /// <summary>
            /// Every implementation rejects null.
            /// </summary>
            Boolean            Validate      (String s);
            /// <summary>
            /// The parsing implementations fall back to a default instead of throwing when sDefault
            /// does not parse.
            /// </summary>
            CustomField GenerateField (String sName, String sDefault);
        }

        private class BoolField : IFieldType
        {
            public Type DataType
            {
                get { return typeof(bool); }
            }
            public Boolean Validate(String s)
            {
                bool b;
                // Boolean.TryParse ignores case and surrounding whitespace, so " TRUE " is
                // accepted.
                return (s != null && Boolean.TryParse(s, out b));
            }
            public CustomField GenerateField(String sName, String sDefault)
            {
                bool b;
                // An unparsable default quietly becomes false, so Validate on OK is what actually
                // rejects bad input.
                if (!Boolean.TryParse(sDefault, out b))
                {
                    b = false;
                }
                return new CustomField(typeof(bool), sName, b);
            }

            public override string ToString()
            {
                return "Boolean";
            }
        }

        private class FloatField : IFieldType
        {
            public Type DataType
            {
                get { return typeof(float); }
            }

            public Boolean Validate(String s)
            {
                float f;
                // Parsing uses the current culture, so whether "1,5" or "1.5" is accepted depends
                // on the user's locale.
                return (s != null && Single.TryParse(s, out f));
            }

            public CustomField GenerateField(String sName, String sDefault)
            {
                float f;
                if (!Single.TryParse(sDefault, out f))
                {
                    f = 0.0f;
                }
                return new CustomField(typeof(float), sName, f);
            }

            public override string ToString()
            {
                return "Number";
            }
        }

        private class StringField : IFieldType
        {
            public Type DataType
            {
                get { return typeof(String); }
            }

            public Boolean Validate(String s)
            {
                // Any non-null text is valid, including an empty string.
                return (s != null);
            }

            public CustomField GenerateField(String sName, String sDefault)
            {
                return new CustomField(typeof(String), sName, sDefault);
            }

            public override string ToString()
            {
                return "Text";
            }
        }

        private class EnumField : IFieldType
        {
            /// <summary>
            /// The same object is given to m_EnumBuilder, so members edited in that control are the
            /// ones Validate and GenerateField see.
            /// </summary>
            public CustomEnum Enum;

            public EnumField(ModuleBuilder module)
            {
                Enum = new CustomEnum(module);
            }

            public Type DataType
            {
                get
                {
                    // A type is generated from the current members on every read, including the
                    // read in GenerateField.
                    return Enum.GenerateType();
                }
            }

            public Boolean Validate(String s)
            {
                return (s != null && Enum.Members.Contains(s));
            }

            public CustomField GenerateField(String sName, String sDefault)
            {
                // The default is stored as the member's index, not its name. For example, members
                // {Red, Green} with "Green" give 1, and an unknown name gives 0.
                int iDefault = Enum.Members.IndexOf(sDefault);
                if (iDefault == -1)
                {
                    iDefault = 0;
                }

                return new CustomField(DataType, sName, iDefault);
            }

            public override string ToString()
            {
                return "Enumeration";
            }
        }

        //  Publics ---------------------------------------------------------------
        public IEnumerable<String> NameRestrictions;

        public String FieldName
        {
            get { return m_txtName.Text; }
            set { m_txtName.Text = value; }
        }

        public Boolean EditableFieldName
        {
            get { return m_txtName.Enabled; }
            set { m_txtName.Enabled = value; }
        }

        /// <summary>
        /// The value comes from the editor that matches the current type selection. The combo
        /// branches return null when nothing is selected.
        /// </summary>
        public String DefaultValue
        {
            get
            {
                //  Return default value of correct control for type
                IFieldType fieldType = m_cmbType.SelectedItem as IFieldType;
                if (fieldType == m_EnumField)
                {
                    return m_cmbEnumDefaultValue.SelectedItem as String;
                }
                else if (fieldType != null && fieldType.DataType == typeof(bool))
                {
                    return m_cmbBoolDefaultValue.SelectedItem as String;
                }
                else
                {
                    return m_txtDefaultValue.Text;
                }
            }
            // Select the type before setting this. If the value is not in the matching combo's
            // items, that combo keeps its current selection.
            set
            {
                //  Set default value of correct control for type
                IFieldType fieldType = m_cmbType.SelectedItem as IFieldType;
                if (fieldType == m_EnumField)
                {
                    m_cmbEnumDefaultValue.SelectedItem = value;
                }
                else if (fieldType != null && fieldType.DataType == typeof(bool))
                {
                    m_cmbBoolDefaultValue.SelectedItem = value;
                }
                else
                {
                    m_txtDefaultValue.Text = value;
                }
            }
        }

        /// <summary>
        /// Builds a new CustomField on every read and returns null when no type is selected. The
        /// getter does no validation; m_btnOk_Click does that.
        /// </summary>
        public CustomField Field
        {
            get
            {
                IFieldType fieldType = m_cmbType.SelectedItem as IFieldType;
                if (fieldType != null)
                {
                    return fieldType.GenerateField(FieldName, DefaultValue);
                }

                return null;
            }
        }

        //  Privates --------------------------------------------------------------
        private EnumField        m_EnumField;
        /// <summary>
        /// Built in code and laid exactly over m_txtDefaultValue, so visibility alone decides which
        /// editor the user sees.
        /// </summary>
        private ComboBox         m_cmbEnumDefaultValue;
        private ComboBox         m_cmbBoolDefaultValue;
        private EnumBuilderControl   m_EnumBuilder;

        //  Public methods --------------------------------------------------------
        public FieldBuilderForm(ModuleBuilder module)
        {
            // This must run first, because the controls built in code copy the positions and sizes
            // of the designer controls.
            InitializeComponent();

            m_EnumBuilder         = new EnumBuilderControl();
            m_cmbEnumDefaultValue = new ComboBox();
            m_cmbBoolDefaultValue = new ComboBox();
            m_EnumField           = new EnumField(module);

            // The list order matters, because index 0 (Number) is selected at the end of the
            // constructor.
            m_cmbType.Items.Add(new FieldBuilderForm.FloatField());
            m_cmbType.Items.Add(new FieldBuilderForm.BoolField());
            // The same instance is kept in m_EnumField, so the identity comparisons with the
            // selection work.
            m_cmbType.Items.Add(m_EnumField);
            m_cmbType.Items.Add(new FieldBuilderForm.StringField());

            
            //  m_EnumBuilder
            this.Controls.Add(m_EnumBuilder);
            // Puts the builder 10 pixels below the default box; with the designer's y of 64 and
            // height of 20, this gives y 94.
            m_EnumBuilder.Location = new System.Drawing.Point(m_lblDefault.Location.X, m_txtDefaultValue.Location.Y + m_txtDefaultValue.Height + 10);
            m_EnumBuilder.Visible = false;
            m_EnumBuilder.Enum = m_EnumField.Enum;
            m_EnumBuilder.EnumMembersChanged += new EventHandler(OnEnumMembersChanged);

            //  m_cmbEnumDefaultValue
            this.Controls.Add(m_cmbEnumDefaultValue);
            // Both combos overlay the text box.
            m_cmbEnumDefaultValue.Location = m_txtDefaultValue.Location;
		    m_cmbEnumDefaultValue.Size = m_txtDefaultValue.Size;
            m_cmbEnumDefaultValue.DropDownStyle = ComboBoxStyle.DropDownList;
		    m_cmbEnumDefaultValue.Visible = false;

            //  m_cmbBoolDefaultValue
            this.Controls.Add(m_cmbBoolDefaultValue);
            m_cmbBoolDefaultValue.Location = m_txtDefaultValue.Location;
            m_cmbBoolDefaultValue.Size = m_txtDefaultValue.Size;
            m_cmbBoolDefaultValue.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cmbBoolDefaultValue.Items.Add("true");
            m_cmbBoolDefaultValue.Items.Add("false");
            // Starts on "true", so a boolean field defaults to true unless the user changes it.
            m_cmbBoolDefaultValue.SelectedIndex = 0;
            m_cmbBoolDefaultValue.Visible = false;

            // Set last, because it raises SelectedIndexChanged, and that handler sets the
            // visibility of the combos created above.
            m_cmbType.SelectedIndex = 0;
        }

        /// <summary>
        /// Rebuilds the enum default list from the current members. It keeps the previous choice if
        /// that member still exists, otherwise it selects the first one. For example, with {A, B,
        /// C} and B chosen, removing B moves the selection to A.
        /// </summary>
        private void OnEnumMembersChanged(object sender, EventArgs e)
        {
            // Captured before Clear, because Clear drops the selection.
            String sValue = m_cmbEnumDefaultValue.SelectedItem as String;

            m_cmbEnumDefaultValue.BeginUpdate();
            m_cmbEnumDefaultValue.Items.Clear();

            foreach (String sName in m_EnumField.Enum.Members)
            {
                m_cmbEnumDefaultValue.Items.Add(sName);
            }

            if (m_EnumField.Enum.Members.Contains(sValue))
            {
                m_cmbEnumDefaultValue.SelectedItem = sValue;
            }
            else if (m_cmbEnumDefaultValue.Items.Count > 0)
            {
                m_cmbEnumDefaultValue.SelectedIndex = 0;
            }

            m_cmbEnumDefaultValue.EndUpdate();
        }

        /// <summary>
        /// Empties the shared enum's members, then makes the builder control redisplay them.
        /// </summary>
        public void RefreshEnumType()
        {
            m_EnumField.Enum.Members.Clear();
            m_EnumBuilder.RefreshMemberList();
        }

        public void SelectMatchingFieldType(Type t)
        {
            // Clears leftover members first, so an enum starts from only its own names and any
            // other type leaves the enum empty.
            RefreshEnumType();

            if (t.IsEnum)
            {
                // Enum.GetNames returns the names ordered by their underlying values.
                String[] enumMembers = Enum.GetNames(t);
                foreach(String enumMember in enumMembers)
                {
                    m_EnumField.Enum.Members.Add(enumMember);
                }

                m_EnumBuilder.RefreshMemberList();
                m_cmbType.SelectedItem = m_EnumField;
            }
            else
            {
                foreach (Object obj in m_cmbType.Items)
                {
                    IFieldType fieldType = obj as IFieldType;
                    // The enum entry is skipped, so its generating DataType getter is not called.
                    // If nothing matches, the current selection stays as it is.
                    if (fieldType != null && fieldType != m_EnumField && fieldType.DataType == t)
                    {
                        m_cmbType.SelectedItem = obj;
                        return;
                    }
                }
            }
        }

        private void m_cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs first because DefaultValue already follows the new selection.
            UpdateDefaultValueValidity();

            //  Update visible controls based on selected type
            IFieldType fieldType = m_cmbType.SelectedItem as IFieldType;
            if (fieldType != null)
            {
                bool isEnum = (m_cmbType.SelectedItem is EnumField);
                if (m_EnumBuilder != null && isEnum != m_EnumBuilder.Visible)
                {
                    // Acting only when visibility really changes keeps the height changes paired.
                    // Number to Enumeration adds the builder's height, Enumeration to Text removes
                    // it, and Number to Text leaves the size alone.
                    m_EnumBuilder.Visible = isEnum;
                    if (isEnum)
                    {
                        Height += m_EnumBuilder.Height;
                    }
                    else
                    {
                        Height -= m_EnumBuilder.Height;
                    }
                }
                bool isBool = (fieldType.DataType == typeof(bool));

                // Exactly one editor is visible: the enum combo, the bool combo, or the text box
                // for numbers and text.
                m_txtDefaultValue.Visible     = (!isEnum && !isBool);
                m_cmbEnumDefaultValue.Visible = isEnum;
                m_cmbBoolDefaultValue.Visible = isBool;
            }
        }

        private void m_txtDefaultValue_TextChanged(object sender, EventArgs e)
        {
            UpdateDefaultValueValidity();
        }

        /// <summary>
        /// Only the text box colour changes. For example, "abc" turns red under Number and goes
        /// back to normal under Text.
        /// </summary>
        private void UpdateDefaultValueValidity()
        {
            //  Update default value text box depending on datatype validity
            IFieldType fieldType = m_cmbType.SelectedItem as IFieldType;
            if (fieldType != null)
            {
                if (fieldType.Validate(DefaultValue))
                {
                    m_txtDefaultValue.ForeColor = System.Drawing.SystemColors.ControlText;
                }
                else
                {
                    m_txtDefaultValue.ForeColor = System.Drawing.Color.Red;
                }
            }
        }

        /// <summary>
        /// The checks run in order: a non-empty name, a name not in NameRestrictions, a selected
        /// type, at least one enum member, and a valid default. The first failure shows a message
        /// and keeps the dialog open.
        /// </summary>
        private void m_btnOk_Click(object sender, EventArgs e)
        {
            String sFieldName = FieldName;
            if (String.IsNullOrEmpty(sFieldName))
            {
                MessageBox.Show("Cannot add field: Missing name", "Error");
                return;
            }

            if (NameRestrictions != null)
            {
                foreach (String existingName in NameRestrictions)
                {
                    // The comparison is exact and case-sensitive, so "Speed" and "speed" count as
                    // different names.
                    if (existingName == sFieldName)
                    {
                        MessageBox.Show("Cannot add field: Name already used", "Error");
                        return;
                    }
                }
            }

            IFieldType fieldType = m_cmbType.SelectedItem as IFieldType;
            if (fieldType == null)
            {
                MessageBox.Show("Cannot add field: No type selected", "Error");
                return;
            }

            // Checked before Validate, so an empty enumeration gets its own message instead of the
            // generic invalid-default one.
            if (fieldType == m_EnumField && m_EnumField.Enum.Members.Count == 0)
            {
                MessageBox.Show("Cannot add field: Enumerations require at least one value.", "Error");
                return;
            }

            if (!fieldType.Validate(DefaultValue))
            {
                MessageBox.Show("Cannot add field: Invalid default value", "Error");
                return;
            }

            // This makes ShowDialog return OK. Cancel relies on the designer giving the cancel
            // button DialogResult.Cancel.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
