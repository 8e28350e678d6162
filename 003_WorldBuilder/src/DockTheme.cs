/*
 * Builds a minimal theme for the WeifenLuo docking panel. Pane captions, document tabs and the
 * auto-hide strip come from nested classes here, while every other factory is taken from a theme
 * passed in. One Factory class serves all three custom kinds. Caption and Strip paint only with
 * system colours, and Strip.GetTabBounds supplies the tab layout used for hit testing, drag
 * outlines and painting alike.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace WorldBuilder
{
    /// <summary>
    /// DockPanelSuite 3.x shows nothing without a theme and ships none: a plain one with a caption bar and text tabs.
    /// </summary>
    public class DockTheme : ThemeBase
    {
        public DockTheme(ThemeBase defaults)
        {
            Skin = new DockPanelSkin();
            // Only the caption, pane strip and auto-hide strip factories are replaced. The other
            // factories are copied from defaults' extender, so docking indicators, outlines,
            // splitters and windows behave as they do in that theme.
            DockPanelExtender e = defaults.Extender;
            Extender.AutoHideStripFactory = new Factory();
            Extender.AutoHideWindowFactory = e.AutoHideWindowFactory;
            Extender.DockIndicatorFactory = e.DockIndicatorFactory;
            Extender.DockOutlineFactory = e.DockOutlineFactory;
            Extender.DockPaneSplitterControlFactory = e.DockPaneSplitterControlFactory;
            Extender.DockWindowFactory = e.DockWindowFactory;
            Extender.PaneIndicatorFactory = e.PaneIndicatorFactory;
            Extender.PanelIndicatorFactory = e.PanelIndicatorFactory;
            Extender.WindowSplitterControlFactory = e.WindowSplitterControlFactory;
            Extender.DockPaneCaptionFactory = new Factory();
            Extender.DockPaneStripFactory = new Factory();
        }

        /// <summary>
        /// The class holds no state, so one class can implement all three factory interfaces and a
        /// new instance per assignment costs nothing.
        /// </summary>
        private class Factory : DockPanelExtender.IDockPaneCaptionFactory, DockPanelExtender.IDockPaneStripFactory, DockPanelExtender.IAutoHideStripFactory
        {
            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) { return new AutoHideStrip(panel); }
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) { return new Caption(pane); }
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane) { return new Strip(pane); }
        }

        /// <summary>
        /// Auto-hide is not used: the strip takes no room and stays under the docked windows.
        /// </summary>
        private class AutoHideStrip : AutoHideStripBase
        {
            public AutoHideStrip(DockPanel panel) : base(panel) { }
            /// <summary>
            /// A height of 0, no tab bounds, no hit and a size forced to zero keep the strip from
            /// taking any room or receiving any click, even when the panel lays it out.
            /// </summary>
            protected override int MeasureHeight() { return 0; }
            protected override Rectangle GetTabBounds(Tab tab) { return Rectangle.Empty; }
            protected override IDockContent HitTest(Point point) { return null; }
            protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) { base.SetBoundsCore(x, y, 0, 0, specified); }
        }

        private class Caption : DockPaneCaptionBase
        {
            public Caption(DockPane pane) : base(pane) { }
            /// <summary>
            /// Caption height is the font height plus 4, which leaves room for the 2-pixel text
            /// offset used in OnPaint above and below the text.
            /// </summary>
            protected override int MeasureHeight() { return Font.Height + 4; }
            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.FillRectangle(SystemBrushes.ActiveCaption, ClientRectangle);
                e.Graphics.DrawString(DockPane.CaptionText, Font, SystemBrushes.ActiveCaptionText, 2, 2);
            }
        }

        private class Strip : DockPaneStripBase
        {
            public Strip(DockPane pane) : base(pane) { }
            protected override int MeasureHeight() { return Font.Height + 6; }
            /// <summary>
            /// There is no scrolling: tabs are laid out from x = 0, and any tab past the right edge
            /// is simply clipped.
            /// </summary>
            protected override void EnsureTabVisible(IDockContent content) { }

            /// <summary>
            /// Each tab's width is its text width plus 12, and a tab's x is the sum of the widths
            /// before it. For example, text widths of 50 and 70 give tab 0 at x 0 with width 62 and
            /// tab 1 at x 62 with width 82. A tab not in Tabs gets Rectangle.Empty.
            /// </summary>
            protected override Rectangle GetTabBounds(Tab tab)
            {
                int x = 0;
                foreach (Tab t in Tabs)
                {
                    int w = TextRenderer.MeasureText(t.Content.DockHandler.TabText, Font).Width + 12;
                    if (t == tab)
                        return new Rectangle(x, 0, w, Height);
                    x += w;
                }
                return Rectangle.Empty;
            }

            /// <summary>
            /// Returns the index of the first tab whose bounds contain the point, or -1. Each test
            /// recomputes the layout from the start, so the cost grows with the square of the tab
            /// count.
            /// </summary>
            protected override int HitTest(Point point)
            {
                for (int i = 0; i < Tabs.Count; i++)
                    if (GetTabBounds(Tabs[i]).Contains(point))
                        return i;
                return -1;
            }

            public override GraphicsPath GetOutline(int index)
            {
                GraphicsPath path = new GraphicsPath();
                // GetTabBounds works in strip client coordinates, so the outline is converted to
                // screen coordinates for the drag feedback.
                path.AddRectangle(RectangleToScreen(GetTabBounds(Tabs[index])));
                return path;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                foreach (Tab t in Tabs)
                {
                    Rectangle r = GetTabBounds(t);
                    // The active tab is filled with the window colour and the others with the
                    // control colour. The border is drawn one pixel short so its right and bottom
                    // edges stay inside r.
                    bool active = t.Content == DockPane.ActiveContent;
                    e.Graphics.FillRectangle(active ? SystemBrushes.Window : SystemBrushes.Control, r);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                    TextRenderer.DrawText(e.Graphics, t.Content.DockHandler.TabText, Font, r, SystemColors.ControlText);
                }
            }
        }
    }
}
