/*
 * Immutable event threshold whose description is the localized event-type name, resolved once in
 * the constructor; no setters change any field afterwards.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class LocalizedEventThreshold : IEventThreshold
    {
        private string _description;
        public string Description
        {
            get { return _description; }
        }

        private QuantityType _quantityType;
        public QuantityType QuantityType
        {
            get { return _quantityType; }
        }

        private EventType _eventType;
        public EventType EventType
        {
            get { return _eventType; }
        }

        private double _threshold;
        public double Threshold
        {
            get { return _threshold; }
        }

        public LocalizedEventThreshold( QuantityType quantityType, EventType eventType, double threshold )
        {
            _eventType = eventType;
            _quantityType = quantityType;
            _threshold = threshold;
            // The switch has only a default branch, so every event type takes its description from
            // Localization.GetEventType.
            switch( eventType )
            {
            default:
	            _description = Localization.GetEventType(eventType);
                break;
            }
        }
    }
}
