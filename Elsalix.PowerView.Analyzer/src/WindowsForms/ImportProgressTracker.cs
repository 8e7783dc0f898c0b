/*
 * Counts imported entries against a total set by Init and renders them through the localized
 * "ImportDialogInfo" format, counter first, then total.
 */
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.WindowsForms
{
    internal class ImportProgressTracker : IImportProgressTracker
    {
        private int _counter;
        private int _entries;

        public void Init(int count)
        {
            _entries = count;
        }

        public string GetText()
        {
            return string.Format(Localization.GetString("ImportDialogInfo"), _counter, _entries);
        }

        public void RecordImported()
        {
            _counter++;
        }
    }
}
