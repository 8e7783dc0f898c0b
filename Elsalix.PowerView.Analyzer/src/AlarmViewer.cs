/*
 * Declares an event viewer that adds nothing to its base class.
 */
namespace Elsalix.PowerView.Analyzer
{
    internal class AlarmViewer : EventViewer
    {
        public AlarmViewer()
        {
        }

    }
}
