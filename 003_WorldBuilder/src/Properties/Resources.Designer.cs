namespace WorldBuilder.Properties
{
    /// <summary>
    /// Strongly typed access to Properties/Resources.resx (the two toolbar images the build screen reads).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("WorldBuilder.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap undo_edit
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("undo_edit"); }
        }

        internal static global::System.Drawing.Bitmap redo_edit
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("redo_edit"); }
        }
    }
}
