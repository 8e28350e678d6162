using System;
using System.Drawing;

namespace FireGraphics.RenderView
{
    /// <summary>
    /// A bone display colour the user picked: which colour type and its new value.
    /// </summary>
    public class ColorTypeChangedEventArgs : EventArgs
    {
        public ColorTypeChangedEventArgs(EColorType type, Color value)
        {
            Type = type;
            Value = value;
        }

        public EColorType Type { get; private set; }
        public Color Value { get; private set; }
    }
}
