/*
 * Passes each event through unchanged, returning the same instance it receives.
 */
namespace Elsalix.PowerView.PQ
{
    public class DummyEventConverter : IEventConverter
    {
        public PQEvent GetConvertedEvent(PQEvent evt) { return evt; }
    }
}
