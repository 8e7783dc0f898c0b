/*
 * Describes a tariff period for XML serialization: a recurrence kind plus a start and a stop base
 * time, with the duration derived from the two.
 */
using System;
using System.Xml.Serialization;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Reporting.Energy
{
    [Serializable]
    public class PeriodInfo
    {
        /// <summary>
        /// Declared as the abstract recurrence type, so XmlSerializer can write its concrete kinds
        /// only through the XmlInclude list on that type.
        /// </summary>
        public RecurrencePatternElementType RecurrencePatternElementType { get; set; }

        public DateTime StartBaseDateTime { get; set; }

        public DateTime StopBaseDateTime { get; set; }

        /// <summary>
        /// Computed on each read, so it is kept out of the XML; it is negative when the stop lies
        /// before the start.
        /// </summary>
        [XmlIgnore]
        public TimeSpan Duration
        {
            get { return StopBaseDateTime - StartBaseDateTime; }
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to rebuild instances.
        /// </summary>
        public PeriodInfo()
        {
        }

        public PeriodInfo(
            RecurrencePatternElementType recurrencePatternElementType,
            DateTime startBaseDateTime,
            DateTime stopBaseDateTime)
        {
            this.RecurrencePatternElementType = recurrencePatternElementType;
            StartBaseDateTime = startBaseDateTime;
            StopBaseDateTime = stopBaseDateTime;
        }

        /// <summary>
        /// The labels are localized, and the recurrence part uses the kind's own ToString text.
        /// </summary>
        public override string ToString()
        {
            return $"{Localization.GetString("Recurrence")}: {RecurrencePatternElementType}, " +
                   $"{Localization.GetString("Start")}: {StartBaseDateTime}, " +
                   $"{Localization.GetString("Stop")}: {StopBaseDateTime}, " +
                   $"{Localization.GetString("Duration")}: {StopBaseDateTime - StartBaseDateTime}";
        }
    }
}
