/*
 * Holds process-wide presentation settings as static fields with defaults: the default processing
 * options, direct edits in the properties form allowed, and RMS line values shown without phase
 * numbers. Every caller shares these values, so a change applies everywhere.
 */
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation
{
    public static class PresentationOptions
    {
        public static ProcessingOptions ProcessingOptions { get { return _processingOptions; } set { _processingOptions = value; } }
        public static bool AllowDirectDataModificationInPropertiesForm
        { get { return _allowDirectDataModificationInPropertiesForm; } set { _allowDirectDataModificationInPropertiesForm = value; } }

        public static bool DisplayRmsLineValuesWithPhaseNumber
        { get { return _displayRmsLineValuesWithPhaseNumber; } set { _displayRmsLineValuesWithPhaseNumber = value; } }

        private static ProcessingOptions _processingOptions = ProcessingOptions.Default;
        private static bool _allowDirectDataModificationInPropertiesForm = true;
        private static bool _displayRmsLineValuesWithPhaseNumber = false;
    }
}
