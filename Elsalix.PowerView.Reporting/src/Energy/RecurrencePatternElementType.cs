/*
 * Defines the recurrence kinds a tariff period can use, as a class-based enumeration. Each kind is
 * a nested sealed subclass with a fixed numeric value, a default priority, a display text and a
 * rule that decides whether a sample time falls under it. The static fields hold one shared
 * instance per kind, and other code compares against them, as EnergyReportMainVM does with Dummy.
 * IsApplicable receives a base start time and a sample time, but only the specific-day-of-the-week
 * kind reads the start; the rest look at the sample's day or match always.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Energy.Resources;

namespace Elsalix.PowerView.Reporting.Energy
{
    /// <summary>
    /// XmlSerializer must be told which concrete subclasses it may meet wherever this abstract type
    /// is declared, such as in PeriodInfo.
    /// </summary>
    [XmlInclude(typeof(NoRecurrenceType))]
    [XmlInclude(typeof(BaseType))]
    [XmlInclude(typeof(EveryDayType))]
    [XmlInclude(typeof(EveryWeekendType))]
    [XmlInclude(typeof(EveryWeekdayType))]
    [XmlInclude(typeof(EveryMondayType))]
    [XmlInclude(typeof(EveryTuesdayType))]
    [XmlInclude(typeof(EveryWednesdayType))]
    [XmlInclude(typeof(EveryThursdayType))]
    [XmlInclude(typeof(EveryFridayType))]
    [XmlInclude(typeof(EverySaturdayType))]
    [XmlInclude(typeof(EverySundayType))]
    public abstract class RecurrencePatternElementType : EnumerationBase<RecurrencePatternElementType>
    {
        /// <summary>
        /// Each field creates its instance once, when the type is initialised. Because Prioritry is
        /// writable, changing it on one of these shared instances changes it for every user of that
        /// field.
        /// </summary>
        public static readonly RecurrencePatternElementType Dummy = new DummyType();
        public static readonly RecurrencePatternElementType NoRecurrence = new NoRecurrenceType();
        public static readonly RecurrencePatternElementType Base = new BaseType();
        public static readonly RecurrencePatternElementType EveryDay = new EveryDayType();
        public static readonly RecurrencePatternElementType EveryWeekend = new EveryWeekendType();
        public static readonly RecurrencePatternElementType EveryWeekday = new EveryWeekdayType();
        public static readonly RecurrencePatternElementType EveryMonday = new EveryMondayType();
        public static readonly RecurrencePatternElementType EveryTuesday = new EveryTuesdayType();
        public static readonly RecurrencePatternElementType EveryWednesday = new EveryWednesdayType();
        public static readonly RecurrencePatternElementType EveryThursday = new EveryThursdayType();
        public static readonly RecurrencePatternElementType EveryFriday = new EveryFridayType();
        public static readonly RecurrencePatternElementType EverySaturday = new EverySaturdayType();
        public static readonly RecurrencePatternElementType EverySunday = new EverySundayType();

        /// <summary>
        /// Protected, so only the nested kinds can create values; the value and display name are
        /// handed to EnumerationBase.
        /// </summary>
        protected RecurrencePatternElementType(int value, string displayName)
            : base(value, displayName)
        {
        }

        /// <summary>
        /// Hides the base method with new and returns the base class's EnumValues already typed as
        /// this class.
        /// </summary>
        public new static IEnumerable<RecurrencePatternElementType> GetEnumerations()
        {
            return EnumerationBase<RecurrencePatternElementType>.EnumValues;
        }

        /// <summary>
        /// Each kind implements this as its own auto-property and seeds it in its constructor, so a
        /// kind's default priority is found there.
        /// </summary>
        public abstract TariffPriority Prioritry { get; set; }

        /// <summary>
        /// Callers pass a base start time and the time of one sample; the kinds differ in which of
        /// the two they read.
        /// </summary>
        public abstract bool IsApplicable(System.DateTime startBaseDateTime, System.DateTime sampleDateTime);

        /// <summary>
        /// Value 0, with a default priority of VeryHigh; it is shown with the Once resource text.
        /// </summary>
        [XmlInclude(typeof(RecurrencePatternElementType))]
        public sealed class NoRecurrenceType : RecurrencePatternElementType
        {
            public NoRecurrenceType()
                : base(0, "NoRecurrenceTypeType")
            {
                Prioritry = TariffPriority.VeryHigh;
            }

            public override TariffPriority Prioritry { get; set; }

            public override bool IsApplicable(System.DateTime startBaseDateTime, System.DateTime sampleDateTime)
            {
                // Any date pair qualifies; nothing in this rule limits the match to a single
                // occurrence.
                return true;
            }

            public override string ToString()
            {
                return EnergyResources.Once;
            }
        }

        /// <summary>
        /// Value 1, with a default priority of VeryLow. Like NoRecurrenceType it matches every
        /// sample, so the two differ only in value, priority and display text.
        /// </summary>
        [XmlInclude(typeof(RecurrencePatternElementType))]
        public sealed class EveryDayType : RecurrencePatternElementType
        {
            public EveryDayType()
                : base(1, "EveryDayType")
            {
                Prioritry = TariffPriority.VeryLow;
            }

            public override TariffPriority Prioritry { get; set; }

            public override bool IsApplicable(System.DateTime startBaseDateTime, System.DateTime sampleDateTime)
            {
                return true;
            }

            public override string ToString()
            {
                return EnergyResources.RecurrenceElementTypeEveryDay;
            }
        }

        /// <summary>
        /// Value 2, with a default priority of MediumLow.
        /// </summary>
        [XmlInclude(typeof(RecurrencePatternElementType))]
        public sealed class EveryWeekendType : RecurrencePatternElementType
        {
            public EveryWeekendType()
                : base(2, "EveryWeekendType")
            {
                Prioritry = TariffPriority.MediumLow;
            }

            public override TariffPriority Prioritry { get; set; }

            public override bool IsApplicable(System.DateTime startBaseDateTime, System.DateTime sampleDateTime)
            {
                // Only the sample's DayOfWeek is tested, for Saturday or Sunday; the time of day
                // and the base start are ignored.
                return sampleDateTime.DayOfWeek == System.DayOfWeek.Saturday || sampleDateTime.DayOfWeek == System.DayOfWeek.Sunday;
            }

            public override string ToString()
            {
                return EnergyResources.RecurrenceElementTypeEveryWeekend;
            }
        }

        /// <summary>
        /// Value 3, with a default priority of Medium; it is the one kind whose match depends on
        /// the base start time.
        /// </summary>
        [XmlInclude(typeof(RecurrencePatternElementType))]
        public sealed class EverySpecificDayOfTheWeekType : RecurrencePatternElementType
        {
            public EverySpecificDayOfTheWeekType()
                : base(3, "EverySpecificDayOfTheWeekType")
            {
                Prioritry = TariffPriority.Medium;
            }

            public override TariffPriority Prioritry { get; set; }

            public override bool IsApplicable(System.DateTime startBaseDateTime, System.DateTime sampleDateTime)
            {
                // Matches samples on the same weekday as the base start. A base start on a Tuesday
                // matches every Tuesday sample, whatever the time of day.
                return startBaseDateTime.DayOfWeek == sampleDateTime.DayOfWeek;
            }

            public override string ToString()
            {
                return EnergyResources.RecurrenceElementTypeSpecificDayOfTheWeek;
            }
        }

        /// <summary>
        /// Value 5, with a default priority of MediumLow, the same as EveryWeekendType.
        /// </summary>
        [XmlInclude(typeof(RecurrencePatternElementType))]
        public sealed class EveryWeekdayType : RecurrencePatternElementType
        {
            public EveryWeekdayType()
                : base(5, "EveryWeekdayType")
            {
                Prioritry = TariffPriority.MediumLow;
            }

            public override TariffPriority Prioritry { get; set; }

            public override bool IsApplicable(System.DateTime startBaseDateTime, System.DateTime sampleDateTime)
            {
                // This is the exact complement of EveryWeekendType, so for any sample exactly one
                // of the two kinds matches.
                return sampleDateTime.DayOfWeek != System.DayOfWeek.Saturday && sampleDateTime.DayOfWeek != System.DayOfWeek.Sunday;
            }

            public override string ToString()
            {
                return EnergyResources.RecurrenceElementTypeEveryWeekday;
            }
        }

        /// <summary>
        /// Value 7, with the Base priority.
        /// </summary>
        [XmlInclude(typeof(RecurrencePatternElementType))]
        public sealed class BaseType : RecurrencePatternElementType
        {
            public BaseType()
                : base(7, "BaseType")
            {
                Prioritry = TariffPriority.Base;
            }

            public override TariffPriority Prioritry { get; set; }

            public override bool IsApplicable(System.DateTime startBaseDateTime, System.DateTime sampleDateTime)
            {
                // Matches every sample regardless of either date.
                return true;
            }

            public override string ToString()
            {
                return EnergyResources.RecurrenceElementTypeBase;
            }
        }

        /// <summary>
        /// From here on, each single-day kind matches by the sample's own day, as the weekend and
        /// weekday kinds do.
        /// </summary>
        [XmlInclude(typeof(RecurrencePatternElementType))]
        public sealed class EveryMondayType : RecurrencePatternElementType
        {
            /// <summary>
            /// Value 8, with a default priority of Medium; that is the same default as
            /// EverySpecificDayOfTheWeekType and the other single-day kinds.
            /// </summary>
            public EveryMondayType()
                : base(8, "EveryMondayType")
            {
                Prioritry = TariffPriority.Medium;
            }

            public override TariffPriority Prioritry { get; set; }

            public override bool IsApplicable(System.DateTime startBaseDateTime, System.DateTime sampleDateTime)
            {
                return sampleDateTime.DayOfWeek == System.DayOfWeek.Monday;
            }

            public override string ToString()
            {
                // The display text fills the shared specific-day resource format with the
                // localized day name, and the kinds from Tuesday to Sunday do the same with their
                // own day.
                return string.Format(EnergyResources.RecurrenceElementTypeSpecificDay,
                    Localization.GetDayName(System.DayOfWeek.Monday));
            }
        }

        /// <summary>
        /// Matches when the sample falls on a Tuesday.
        /// </summary>
        [XmlInclude(typeof(RecurrencePatternElementType))]
        public sealed class EveryTuesdayType : RecurrencePatternElementType
        {
            /// <summary>
            /// Value 9. Tuesday is fixed in code here, whereas EverySpecificDayOfTheWeekType takes
            /// its day from the base start.
            /// </summary>
            public EveryTuesdayType()
                : base(9, "EveryTuesdayType")
            {
                Prioritry = TariffPriority.Medium;
            }

            public override TariffPriority Prioritry { get; set; }

            public override bool IsApplicable(System.DateTime startBaseDateTime, System.DateTime sampleDateTime)
            {
                return sampleDateTime.DayOfWeek == System.DayOfWeek.Tuesday;
            }

            public override string ToString()
            {
                return string.Format(EnergyResources.RecurrenceElementTypeSpecificDay,
                    Localization.GetDayName(System.DayOfWeek.Tuesday));
            }
        }

        /// <summary>
        /// Matches when the sample falls on a Wednesday.
        /// </summary>
        [XmlInclude(typeof(RecurrencePatternElementType))]
        public sealed class EveryWednesdayType : RecurrencePatternElementType
        {
            /// <summary>
            /// Value 10, with a default priority of Medium.
            /// </summary>
            public EveryWednesdayType()
                : base(10, "EveryWednesdayType")
            {
                Prioritry = TariffPriority.Medium;
            }

            public override TariffPriority Prioritry { get; set; }

            public override bool IsApplicable(System.DateTime startBaseDateTime, System.DateTime sampleDateTime)
            {
                return sampleDateTime.DayOfWeek == System.DayOfWeek.Wednesday;
            }

            public override string ToString()
            {
                return string.Format(EnergyResources.RecurrenceElementTypeSpecificDay,
                    Localization.GetDayName(System.DayOfWeek.Wednesday));
            }
        }

        /// <summary>
        /// Matches when the sample falls on a Thursday.
        /// </summary>
        [XmlInclude(typeof(RecurrencePatternElementType))]
        public sealed class EveryThursdayType : RecurrencePatternElementType
        {
            /// <summary>
            /// Value 11, with a default priority of Medium.
            /// </summary>
            public EveryThursdayType()
                : base(11, "EveryThursdayType")
            {
                Prioritry = TariffPriority.Medium;
            }

            public override TariffPriority Prioritry { get; set; }

            public override bool IsApplicable(System.DateTime startBaseDateTime, System.DateTime sampleDateTime)
            {
                return sampleDateTime.DayOfWeek == System.DayOfWeek.Thursday;
            }

            public override string ToString()
            {
                return string.Format(EnergyResources.RecurrenceElementTypeSpecificDay,
                    Localization.GetDayName(System.DayOfWeek.Thursday));
            }
        }

        /// <summary>
        /// Matches when the sample falls on a Friday.
        /// </summary>
        [XmlInclude(typeof(RecurrencePatternElementType))]
        public sealed class EveryFridayType : RecurrencePatternElementType
        {
            /// <summary>
            /// Value 12. A Friday sample is matched by this kind and also by EveryWeekdayType, so
            /// two Medium and MediumLow kinds can apply at once.
            /// </summary>
            public EveryFridayType()
                : base(12, "EveryFridayType")
            {
                Prioritry = TariffPriority.Medium;
            }

            public override TariffPriority Prioritry { get; set; }

            public override bool IsApplicable(System.DateTime startBaseDateTime, System.DateTime sampleDateTime)
            {
                return sampleDateTime.DayOfWeek == System.DayOfWeek.Friday;
            }

            public override string ToString()
            {
                return string.Format(EnergyResources.RecurrenceElementTypeSpecificDay,
                    Localization.GetDayName(System.DayOfWeek.Friday));
            }
        }

        /// <summary>
        /// Matches when the sample falls on a Saturday.
        /// </summary>
        [XmlInclude(typeof(RecurrencePatternElementType))]
        public sealed class EverySaturdayType : RecurrencePatternElementType
        {
            /// <summary>
            /// Value 13. A Saturday sample is matched by this kind, EveryWeekendType, EveryDayType,
            /// NoRecurrenceType and BaseType together, so several kinds can apply to one sample and
            /// only their priorities differ.
            /// </summary>
            public EverySaturdayType()
                : base(13, "EverySaturdayType")
            {
                Prioritry = TariffPriority.Medium;
            }

            public override TariffPriority Prioritry { get; set; }

            public override bool IsApplicable(System.DateTime startBaseDateTime, System.DateTime sampleDateTime)
            {
                return sampleDateTime.DayOfWeek == System.DayOfWeek.Saturday;
            }

            public override string ToString()
            {
                return string.Format(EnergyResources.RecurrenceElementTypeSpecificDay,
                    Localization.GetDayName(System.DayOfWeek.Saturday));
            }
        }

        /// <summary>
        /// Matches when the sample falls on a Sunday.
        /// </summary>
        [XmlInclude(typeof(RecurrencePatternElementType))]
        public sealed class EverySundayType : RecurrencePatternElementType
        {
            /// <summary>
            /// Value 14, the highest value of the day kinds; like Saturday it also falls under
            /// EveryWeekendType.
            /// </summary>
            public EverySundayType()
                : base(14, "EverySundayType")
            {
                Prioritry = TariffPriority.Medium;
            }

            public override TariffPriority Prioritry { get; set; }

            public override bool IsApplicable(System.DateTime startBaseDateTime, System.DateTime sampleDateTime)
            {
                return sampleDateTime.DayOfWeek == System.DayOfWeek.Sunday;
            }

            public override string ToString()
            {
                return string.Format(EnergyResources.RecurrenceElementTypeSpecificDay,
                    Localization.GetDayName(System.DayOfWeek.Sunday));
            }
        }
        /// <summary>
        /// Value 15, with the Dummy priority. EnergyReportMainVM removes tariffs of this kind from
        /// a record whenever a non-empty tariff collection is merged in.
        /// </summary>
        public sealed class DummyType : RecurrencePatternElementType
        {
            public DummyType() : base(15, "DummyType")
            {
                Prioritry = TariffPriority.Dummy;
            }

            public override TariffPriority Prioritry
            {
                get;
                set;
            }

            public override bool IsApplicable(System.DateTime startBaseDateTime, System.DateTime sampleDateTime)
            {
                // Matches every sample, as BaseType does.
                return true;
            }

            public override string ToString()
            {
                // Uses the Base display text, so in a list only the value and priority set it
                // apart from BaseType.
                return EnergyResources.RecurrenceElementTypeBase;
            }
        }
    }
}
