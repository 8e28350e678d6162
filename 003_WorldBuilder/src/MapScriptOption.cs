/*
 * Shows one map option as a labelled combo box. Setting Option writes the label, fills the combo
 * with the option's possible values and preselects the one equal to Default. Value reads back the
 * chosen number, or Default when nothing suitable is selected.
 */
using System.Windows.Forms;

namespace WorldBuilder
{
    public partial class MapScriptOption : UserControl
    {
        NexusModDescriptionMode.MapOption m_Option;
        public NexusModDescriptionMode.MapOption Option
        {
            get
            {
                return m_Option;
            }
            set
            {
                m_Option = value;
                
                // A null or empty name gives an empty label instead of a lone colon.
                if(!string.IsNullOrEmpty(m_Option.Name))
                {
                    m_lblName.Text = m_Option.Name + ":";
                }
                else
                {
                    m_lblName.Text = string.Empty;
                }

                m_cmbOption.BeginUpdate();
                m_cmbOption.Items.Clear();

                if (m_Option.PossibleValues != null)
                {
                    foreach (NexusModDescriptionMode.MapOption.PossibleValue possibleValue in m_Option.PossibleValues)
                    {
                        m_cmbOption.Items.Add(possibleValue);
                    }

                    // Searches the combo's own items, so the object selected is one the combo
                    // holds. If no value equals Default, nothing stays selected.
                    foreach (NexusModDescriptionMode.MapOption.PossibleValue possibleValue in m_cmbOption.Items)
                    {
                        if (possibleValue.Value == m_Option.Default)
                        {
                            m_cmbOption.SelectedItem = possibleValue;
                            break;
                        }
                    }
                }

                m_cmbOption.EndUpdate();
            }
        }

        public int Value
        {
            get
            {                
                // Default is the fallback. For example, with Default 2 and no selection the result
                // is 2.
                int iValue = m_Option.Default;

                object item = m_cmbOption.SelectedItem;

                if(item != null && item is NexusModDescriptionMode.MapOption.PossibleValue)
                {
                    iValue = ((NexusModDescriptionMode.MapOption.PossibleValue)item).Value;
                }

                return iValue;
            }
        }

        public MapScriptOption()
        {
            InitializeComponent();
        }
    }
}
