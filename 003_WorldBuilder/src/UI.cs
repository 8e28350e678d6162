/*
 * Keeps one shared instance of each screen and form in static fields, so any code can reach them
 * through UI. Init must run before the fields are read.
 */
namespace WorldBuilder
{
    internal static class UI
    {
        public static MainForm MainForm;
        public static LoadingModInfoScreen LoadingModInfoScreen;
        public static MainMenuScreen MainMenuScreen;
        public static GenerateMapScreen GenerateMapScreen;
        public static BuildScreen BuildScreen;
        public static ModScreen ModScreen;
        public static MapEditorUI MapEditor;
        public static TeamEditorForm TeamEditor;

        /// <summary>
        /// A field is only created while it is null, so repeated calls keep the existing instances.
        /// A call after Shutdown makes new ones for the fields it cleared.
        /// </summary>
        public static void Init()
        {
            if (MainMenuScreen        == null) MainMenuScreen        = new MainMenuScreen();
            if (LoadingModInfoScreen  == null) LoadingModInfoScreen  = new LoadingModInfoScreen();
            if (GenerateMapScreen     == null) GenerateMapScreen     = new GenerateMapScreen();
            if (BuildScreen           == null) BuildScreen           = new BuildScreen();
            if (ModScreen             == null) ModScreen             = new ModScreen();
            if (MapEditor             == null) MapEditor             = new MapEditorUI();
            if (MainForm              == null) MainForm              = new MainForm();
            if (TeamEditor            == null) TeamEditor            = new TeamEditorForm();
        }

        public static void Shutdown()
        {
            MainForm = null;
            LoadingModInfoScreen = null;
            MainMenuScreen = null;
            GenerateMapScreen = null;
            BuildScreen = null;
            MapEditor = null;
            TeamEditor = null;

            // Forces a collection right away, so objects dropped here can be reclaimed if nothing
            // else still holds them.
            System.GC.Collect();
        }
    }
}
