/*
 * Dialog that edits a map's name and description by reading and writing its two text boxes, which
 * are capped at 64 and 128 characters.
 */
using System;
using System.Windows.Forms;

namespace WorldBuilder
{
    public partial class MapDescriptionEditor : Form
    {
        public String MapName
        {
            get { return m_txtName.Text; }
            set { m_txtName.Text = value; }
        }
        public String Description
        {
            get { return m_txtDescription.Text; }
            set { m_txtDescription.Text = value; }
        }

        public MapDescriptionEditor()
        {
            InitializeComponent();
        }
    }
}
