using Elsalix.PowerView.Presentation.TreeModel;
using System.Windows.Forms;
namespace Elsalix.PowerView.Analyzer.WindowsForms
{
    /// <summary>
    /// Used by AnalyzerMainForm for tracking import progress.
    /// </summary>
    public interface IImportProgressTracker
    {
        /// <summary>
        /// Must be called first with the expected number of records; each RecordImported call then
        /// advances the progress that GetText reports.
        /// </summary>
        void Init( int count );
        string GetText();
        void RecordImported();
    }
}
