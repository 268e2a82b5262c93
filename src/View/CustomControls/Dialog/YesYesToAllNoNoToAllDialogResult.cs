namespace FenneDor.View.CustomControls.Dialog
{
    /// <summary>
    /// The answer chosen in a YesYesToAllNoNoToAllDialog.
    /// </summary>
    public enum YesYesToAllNoNoToAllDialogResult
    {
        Yes,
        YesToAll,
        No,
        NoToAll
    }
}
