/*
 * Holds the launcher's docking and window-placement settings and puts them into effect on the
 * launcher form. The constructor fills in defaults, and the attributed properties are what a
 * property grid shows, while the rectangle properties are hidden from it. ApplySettings fetches
 * the launcher and the app-bar helper from Context. It then either docks the form to a screen
 * edge, or undocks it and restores LauncherLocation, clamped to the form's size limits and the
 * virtual screen.
 */
using Telterex.Framework;
using System.Collections.Generic;

namespace Telterex.Nexus.Launcher
{
    public class NexusSettings
    {
        public NexusSettings()
        {
            SetDefaults();
        }

        /// <summary>
        /// Called by the constructor. The docking values it sets match the DefaultValue attributes
        /// on those properties, so the grid shows them as unchanged defaults.
        /// </summary>
        public void SetDefaults()
        {
            DockToWorkspace = false;
            DockStyle = AppBarHelper.AppDockStyle.Right;
            MonitorIndex = 0;
            LauncherLocation = new System.Drawing.Rectangle(100, 100, 335, 200);
            SettingsLocation = new System.Drawing.Rectangle(200, 200, 356, 297);
        }

        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Category("Docking")]
        [System.ComponentModel.Description("Set to True to enable docking to the edge of the workspace")]
        public bool DockToWorkspace { get; set; }

        [System.ComponentModel.DefaultValue(0)]
        [System.ComponentModel.Category("Docking")]
        [System.ComponentModel.Description("Display index for For multi-monitor system when dock to workspace is enabled")]
        public int MonitorIndex { get; set; }

        [System.ComponentModel.Description("Workspace edge to dock")]
        [System.ComponentModel.DefaultValue(AppBarHelper.AppDockStyle.Right)]
        [System.ComponentModel.DisplayName("Location")]
        [System.ComponentModel.Category("Docking")]
        public global::Telterex.Framework.AppBarHelper.AppDockStyle DockStyle { get; set; }

        [System.ComponentModel.Browsable(false)]
        public System.Drawing.Rectangle LauncherLocation { get; set; }

        [System.ComponentModel.Browsable(false)]
        public System.Drawing.Rectangle SettingsLocation { get; set; }

        [System.ComponentModel.Browsable(false)]
        public System.Drawing.Rectangle AssetBrowserLocation { get; set; }

        public void ApplySettings()
        { 
            NexusLauncher form = Context.Get<NexusLauncher>();
            AppBarHelper appBar = Context.Get<AppBarHelper>();

            if ( DockToWorkspace )
            {
                // Removing first lets ApplySettings run again after a change, re-adding the form
                // with the current edge, size and monitor.
                appBar.Remove(form);
                appBar.Add(form, DockStyle, new System.Drawing.Size(126, 69), MonitorIndex);
                appBar.Find(form).UpdatePosition();
                return;
            }

            // When docking is turned off, the form is taken out of the app bar before its floating
            // bounds are restored.
            appBar.Remove(form);

            // VirtualScreen spans all monitors, so a saved position on a secondary monitor is
            // kept.
            System.Drawing.Rectangle desktop = System.Windows.Forms.SystemInformation.VirtualScreen;
            System.Drawing.Rectangle formRect = LauncherLocation;

            // Clamp size to the form's minimum and maximum.
            if ( formRect.Width < form.MinimumSize.Width    )   formRect.Width  = form.MinimumSize.Width;
            else if (formRect.Width > form.MaximumSize.Width)   formRect.Width  = form.MaximumSize.Width;

            // Size is clamped before position, so the edge checks below use the final width and
            // height.
            if (formRect.Height < form.MinimumSize.Height)      formRect.Height = form.MinimumSize.Height;
            else if (formRect.Height > form.MaximumSize.Height) formRect.Height = form.MaximumSize.Height;

            // If we are off the desktop, move back onto the desktop
            if (formRect.X < desktop.Left)                      formRect.X = desktop.Left;
            else if ((formRect.X + formRect.Width) > desktop.Right) formRect.X = desktop.Right - formRect.Width;
           
            // Worked example: with a desktop 1920 wide and a 335-wide form at X=1800, the right
            // edge is 2135, so X becomes 1920 - 335 = 1585.
            if (formRect.Y < desktop.Top)                       formRect.Y = desktop.Top;
            else if ((formRect.Y + formRect.Height) > desktop.Bottom) formRect.Y = desktop.Bottom - formRect.Height;

            form.Bounds = formRect;
        }     
    }
}
