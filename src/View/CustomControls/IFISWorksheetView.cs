using System.Collections.Generic;
using System.Drawing;
using FenneDor.Data.Ui;

namespace FenneDor.View.CustomControls
{
    /// <summary>
    /// A view hosted by a WELSAVOWorksheetViewContainer: the container's menu (save, zoom,
    /// appearance) and the worksheet templates (Uri, SaveParams) work through these members.
    /// </summary>
    public interface IFISWorksheetView
    {
        string Uri { get; }
        Dictionary<string, string> SaveParams { get; set; }
        WELSAVOWorksheetBasePanel WorksheetBasePanel { get; set; }
        WELSAVOWorksheetViewContainer WorksheetViewContainer { get; set; }

        void Save(string fileName);
        void Load(string fileName);
        void ZoomIn();
        void ZoomOut();
        void ResetZoom();

        Font Font { get; set; }
        Color ForeColor { get; set; }
        Color BackColor { get; set; }
        Color BackColor2 { get; set; }
        Color GridColor { get; set; }
        Color SelectionColor { get; set; }
        WELSAVOViewStyle WELSAVOViewStyle { get; set; }
    }
}
