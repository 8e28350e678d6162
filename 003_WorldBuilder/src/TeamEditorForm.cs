using System.Windows.Forms;

namespace WorldBuilder
{
    /// <summary>
    /// The scenario editor dialog. It hosts the one TeamEditor, which is active while the dialog is
    /// shown, and answers the other tools' player and city-state names.
    /// </summary>
    public class TeamEditorForm : Form
    {
        private TeamEditor m_Editor = new TeamEditor();

        public TeamEditorForm()
        {
            Text = "Scenario Editor";
            ClientSize = m_Editor.Size;
            m_Editor.Dock = DockStyle.Fill;
            Controls.Add(m_Editor);
            Shown += (sender, e) => m_Editor.Activate();
            FormClosing += (sender, e) => m_Editor.Deactivate();
        }

        public void Init(MapEditorUI editor)
        {
            m_Editor.Init(editor);
        }

        public string GetPlayerName(uint uiPlayer)
        {
            return m_Editor.GetPlayerName(uiPlayer);
        }

        public string GetCityStateName(uint uiPlayer)
        {
            return m_Editor.GetCityStateName(uiPlayer);
        }
    }
}
