/*
 * Holds only when a transition's IS_TRANSITION_FROM_GLOBAL_UNITED_EVENT text is exactly "1"; any
 * other text, including null, fails.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;
using Elsalix.PowerView.V3.Common.Xml;
using EventsRecord = Elsalix.PowerView.V3.Common.Xml.EventsRecord;

namespace Elsalix.PowerView.V3.Common.Events
{
    public class IsFromGlobalUnitedEvent : ISpecification<EventsRecord.Transition>
    {
        public bool IsSatisfiedBy(EventsRecord.Transition entity)
        {
            return entity.IS_TRANSITION_FROM_GLOBAL_UNITED_EVENT == "1";
        }
    }
}
