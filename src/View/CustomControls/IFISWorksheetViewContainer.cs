namespace FenneDor.View.CustomControls
{
    /// <summary>
    /// Marks the controls a worksheet cell (WELSAVOWorksheetBasePanel) holds: a view container
    /// or a split container.
    /// </summary>
    public interface IFISWorksheetViewContainer
    {
    }
}
