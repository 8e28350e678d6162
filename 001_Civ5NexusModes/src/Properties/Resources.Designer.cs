namespace Civ5NexusModes.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Civ5NexusModes.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   The registry key (under HKEY_CURRENT_USER) of the game category's settings.
        /// </summary>
        internal static string SettingsRegistryPath {
            get {
                return ResourceManager.GetString("SettingsRegistryPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The project configuration XML handed to ProjectConfig.Init.
        /// </summary>
        internal static string TelterexProjectConfig_Civ5 {
            get {
                return ResourceManager.GetString("TelterexProjectConfig_Civ5", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap GotoShortcuts {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("GotoShortcuts", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap imageset_add_24 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("imageset_add_24", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap imageset_remove_24 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("imageset_remove_24", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap InsertPhotos1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("InsertPhotos1", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap OK {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("OK", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap redo_edit {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("redo_edit", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap Save {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Save", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap undo_edit {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("undo_edit", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap Webcontrol_Webpartzone {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Webcontrol_Webpartzone", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap dir_refresh {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("dir_refresh", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap macroevents {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("macroevents", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap vcr_play {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("vcr_play", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap vcr_restart {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("vcr_restart", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap vcr_stop {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("vcr_stop", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap newformation {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("newformation", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap file_document {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("file_document", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap enable_edit {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("enable_edit", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap file_refresh {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("file_refresh", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap formationedit {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("formationedit", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap tool_delete {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("tool_delete", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap import_asset2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("import_asset2", resourceCulture)));
            }
        }
    }
}
