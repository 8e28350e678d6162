/*
 * Hosts the map tools as tab pages and tracks which tool is active. Init passes the editor to each
 * page's tool, and the Selected handler then deactivates the old page's tool and activates the new
 * one's.
 */
using System.Windows.Forms;

namespace WorldBuilder
{
    public partial class MapTools : UserControl
    {
        /// <summary>
        /// Page whose tool was last activated; null until Init runs, so a switch before then
        /// deactivates nothing.
        /// </summary>
        private TabPage m_CurrentTab;

        public MapTools()
        {
            InitializeComponent();
        }

        public void Init(MapEditorUI editor)
        {
            foreach (TabPage page in m_TabControl.TabPages)
            {
                if (page.Controls.Count > 0)
                {
                    // Only a page's first child is checked, so a page holds at most one tool.
                    if (page.Controls[0] is IMapEditorTool)
                    {                        
                        (page.Controls[0] as IMapEditorTool).Init(editor);
                    }
                }
            }

            m_CurrentTab = m_TabControl.SelectedTab;
            // The designer selects index 0, the plot editor's page, so this matches m_CurrentTab.
            m_PlotEditor.Activate();
        }

        private void m_TabControl_Selected(object sender, TabControlEventArgs e)
        {
            // Reselecting the same page does nothing, so its tool is not deactivated and
            // reactivated.
            if (m_CurrentTab != e.TabPage)
            {
                if (m_CurrentTab != null)
                {
                    if (m_CurrentTab.Controls.Count > 0)
                    {
                        if (m_CurrentTab.Controls[0] is IMapEditorTool)
                        {
                            (m_CurrentTab.Controls[0] as IMapEditorTool).Deactivate();
                        }
                    }                    
                }

                m_CurrentTab = e.TabPage;

                if (m_CurrentTab != null)
                {
                    if (m_CurrentTab.Controls.Count > 0)
                    {
                        if (m_CurrentTab.Controls[0] is IMapEditorTool)
                        {
                            (m_CurrentTab.Controls[0] as IMapEditorTool).Activate();
                        }
                    }
                }
            }
        }
    }
}
