namespace Telterex.Framework.Granny.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telterex.Framework.Granny.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap _continue {
            get {
                object obj = ResourceManager.GetObject("_continue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fnv_add {
            get {
                object obj = ResourceManager.GetObject("fnv_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fnv_curve {
            get {
                object obj = ResourceManager.GetObject("fnv_curve", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fnv_ec {
            get {
                object obj = ResourceManager.GetObject("fnv_ec", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fnv_multiply {
            get {
                object obj = ResourceManager.GetObject("fnv_multiply", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fnv_negate {
            get {
                object obj = ResourceManager.GetObject("fnv_negate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fnv_option {
            get {
                object obj = ResourceManager.GetObject("fnv_option", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fnv_sine {
            get {
                object obj = ResourceManager.GetObject("fnv_sine", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fnv_time {
            get {
                object obj = ResourceManager.GetObject("fnv_time", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fnv_var {
            get {
                object obj = ResourceManager.GetObject("fnv_var", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap graph_zoom2 {
            get {
                object obj = ResourceManager.GetObject("graph_zoom2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap loop {
            get {
                object obj = ResourceManager.GetObject("loop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string ProxyModule {
            get {
                return ResourceManager.GetString("ProxyModule", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap res_dge {
            get {
                object obj = ResourceManager.GetObject("res_dge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap res_fsm {
            get {
                object obj = ResourceManager.GetObject("res_fsm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap res_gr2 {
            get {
                object obj = ResourceManager.GetObject("res_gr2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap res_mesh {
            get {
                object obj = ResourceManager.GetObject("res_mesh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap res_tex {
            get {
                object obj = ResourceManager.GetObject("res_tex", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap res_trigger {
            get {
                object obj = ResourceManager.GetObject("res_trigger", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Transform_Orientation {
            get {
                object obj = ResourceManager.GetObject("Transform_Orientation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Transform_Position {
            get {
                object obj = ResourceManager.GetObject("Transform_Position", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Transform_ScaleShear1 {
            get {
                object obj = ResourceManager.GetObject("Transform_ScaleShear1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Transform_ScaleShear2 {
            get {
                object obj = ResourceManager.GetObject("Transform_ScaleShear2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Transform_ScaleShear3 {
            get {
                object obj = ResourceManager.GetObject("Transform_ScaleShear3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
