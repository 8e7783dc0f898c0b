namespace Elsalix.PowerView.PQ
{
    /// <summary>
    /// Stores the selected window index of a record view; -1 is the initial value before any
    /// selection.
    /// </summary>
    public class SelectedWindowSnapshot : ViewProperty
    {
        /// <summary>
        /// Returns copy of this object. Raw data should be copied only as reference
        /// </summary>
        /// <returns></returns>
        protected override ViewProperty GetCopyAndRewireInternal(PQDataSingleRecord oldRec, PQDataSingleRecord newRec)
        {
            // Only the name and index are copied; the old and new records are not needed because
            // nothing refers to them.
            return new SelectedWindowSnapshot
            {
                Name = Name,
                SelectedWindow = SelectedWindow
            };
        }

        /// <summary>
        /// Gets the property description node.
        /// </summary>
        /// <returns></returns>
        public override IPropertyDescriptionNode GetPropertyDescriptionNode()
        {
            return new PropertyDescriptionNode("Selected window = " + SelectedWindow.ToString());
        }

        public int SelectedWindow { get; set; } = -1;
    }
}
