/*
 * Declares read-write zoom and pan mode flags for chart views.
 */
namespace Elsalix.PowerView.Analyzer.ViewControls
{
    internal interface IChartState
    {
        bool Zoom { get; set; }
        bool Pan { get; set; }        
    }
}
