namespace WorldBuilder
{
    /// <summary>
    /// One tab of the map tools pane. Init runs after each load of the mod data; the tab being
    /// shown is activated and the tab left is deactivated.
    /// </summary>
    public interface IMapEditorTool
    {
        void Init(MapEditorUI editor);
        void Activate();
        void Deactivate();
    }
}
