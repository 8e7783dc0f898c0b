using Elsalix.PowerView.V3.Common.Specification.Framework;
using EventsRecord = Elsalix.PowerView.V3.Common.Xml.EventsRecord;

namespace Elsalix.PowerView.V3.Common.Events
{
    /// <summary>True when the transition starts a global interruption ("1").</summary>
    public class IsToGlobalInterruptEvent : ISpecification<EventsRecord.Transition>
    {
        public bool IsSatisfiedBy(EventsRecord.Transition entity)
        {
            return entity.IS_TRANSITION_TO_GLOBAL_INTERRUPT_EVENT == "1";
        }
    }

    /// <summary>True when the transition ends a global interruption ("1").</summary>
    public class IsFromGlobalInterruptEvent : ISpecification<EventsRecord.Transition>
    {
        public bool IsSatisfiedBy(EventsRecord.Transition entity)
        {
            return entity.IS_TRANSITION_FROM_GLOBAL_INTERRUPT_EVENT == "1";
        }
    }
}
