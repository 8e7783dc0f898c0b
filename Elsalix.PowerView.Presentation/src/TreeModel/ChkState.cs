namespace Elsalix.PowerView.Presentation.TreeModel
{
    /// <summary>
    /// Stored as int; keep 0, 1 and 2 as they are, because code may rely on Unchecked being 0.
    /// </summary>
    public enum ChkState
    {
        /// <summary>The tri-state checkbox is not checked. </summary>
        Unchecked = 0,
        /// <summary>The tri-state checkbox is checked.</summary>
        Checked = 1,
        /// <summary>The state of the tri-state checkbox is indeterminate. </summary>
        Indeterminate = 2
    }
}
