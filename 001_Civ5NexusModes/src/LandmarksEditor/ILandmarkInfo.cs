namespace Civ5NexusModes.LandmarksEditor
{
    /// <summary>
    /// One entry of the landmark art-define file: the art (Resource, an .fxsxml file) shown for an
    /// improvement on a resource, in a state and era, placed by a layout handler at a scale.
    /// </summary>
    public interface ILandmarkInfo
    {
        string ImprovementType { get; set; }
        string ResourceType { get; set; }
        string State { get; set; }
        string LayoutHandler { get; set; }
        string Resource { get; set; }
        string Era { get; set; }
        float Scale { get; set; }
    }
}
