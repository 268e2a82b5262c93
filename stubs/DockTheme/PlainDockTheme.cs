// Stand-in for a DockPanel Suite theme package (such as the VS20xx themes, which are not served
// here). DockPanel Suite 3.1.1 shows no content while DockPanel.Theme is its internal default
// theme; this plain theme takes over the default theme's 13 factories, so documents and docked
// panels show, without drawn tabs.
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace FenneDor.Stubs.DockTheme
{
    public class PlainDockTheme : ThemeBase
    {
        public PlainDockTheme()
        {
            using (DockPanel fresh = new DockPanel())
            {
                DockPanelExtender source = fresh.Theme.Extender;
                Extender.DockPaneFactory = source.DockPaneFactory;
                Extender.DockPaneSplitterControlFactory = source.DockPaneSplitterControlFactory;
                Extender.WindowSplitterControlFactory = source.WindowSplitterControlFactory;
                Extender.FloatWindowFactory = source.FloatWindowFactory;
                Extender.DockWindowFactory = source.DockWindowFactory;
                Extender.DockPaneCaptionFactory = source.DockPaneCaptionFactory;
                Extender.DockPaneStripFactory = source.DockPaneStripFactory;
                Extender.AutoHideStripFactory = new BackmostAutoHideStripFactory(source.AutoHideStripFactory);
                Extender.AutoHideWindowFactory = source.AutoHideWindowFactory;
                Extender.PaneIndicatorFactory = source.PaneIndicatorFactory;
                Extender.PanelIndicatorFactory = source.PanelIndicatorFactory;
                Extender.DockOutlineFactory = source.DockOutlineFactory;
                Extender.DockIndicatorFactory = source.DockIndicatorFactory;
            }
        }

        /// <summary>
        /// The auto-hide strip spans the whole DockPanel and relies on its Region to leave the
        /// middle free. Mono does not cut a child window to its Region, so the strip would hide
        /// the docked windows below it; it is kept behind every control added to the panel instead. Its tabs lie in the dock
        /// padding at the edges, which the docked windows never cover.
        /// </summary>
        private sealed class BackmostAutoHideStripFactory : DockPanelExtender.IAutoHideStripFactory
        {
            private readonly DockPanelExtender.IAutoHideStripFactory inner;

            public BackmostAutoHideStripFactory(DockPanelExtender.IAutoHideStripFactory inner)
            {
                this.inner = inner;
            }

            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel)
            {
                AutoHideStripBase strip = inner.CreateAutoHideStrip(panel);
                ControlEventHandler keepBehind = delegate
                {
                    if (strip.Parent == panel && !strip.IsDisposed)
                    {
                        strip.SendToBack();
                    }
                };
                panel.ControlAdded += keepBehind;
                strip.Disposed += delegate { panel.ControlAdded -= keepBehind; };
                return strip;
            }
        }
    }
}
