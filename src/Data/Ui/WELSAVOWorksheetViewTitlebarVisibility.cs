/*
 * Choices for whether a worksheet view's title bar shows, hides or auto-hides.
 */
namespace FenneDor.Data.Ui
{
    public enum WELSAVOWorksheetViewTitlebarVisibility
    {
        AlwaysVisible = 0,
        AlwaysHidden = 1,
        AutoHideAfterFewSeconds = 2
    }
}
