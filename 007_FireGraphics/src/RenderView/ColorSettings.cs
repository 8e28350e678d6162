using System.Windows.Forms;

namespace FireGraphics.RenderView
{
    public delegate void ColorTypeChangedEventHandler(object sender, ColorTypeChangedEventArgs e);

    /// <summary>
    /// The values count up from 0, and COLORTYPE_COUNT must stay last so it equals the number of
    /// colour types: 7 here.
    /// </summary>
    public enum EColorType
    {
        COLORTYPE_CONNECTION_PARENT,         // A.k.a. normal connections
        COLORTYPE_CONNECTION_CHILD,          // A.k.a. Debug connections. Shown when parent connections are off but a node is selected.

        COLORTYPE_TRIPOD_X,                  // Tripod - X
        COLORTYPE_TRIPOD_Y,                  // Tripod - Y
        COLORTYPE_TRIPOD_Z,                  // Tripod - Z

        COLORTYPE_TEXT_COLOR,                // Text associated with a node.

        COLORTYPE_POINTS,                    // Node Control points.

        COLORTYPE_COUNT
    }
} // namespace
