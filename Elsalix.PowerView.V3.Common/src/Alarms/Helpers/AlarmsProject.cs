using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Alarms.Enums;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.Alarms.Helpers
{
    /// <summary>
    /// Root of an alarm record file (ALM): FILE_HEADER, UIF_PARAMS, INFORMATION and TRANSITIONS.
    /// The reader (CustomAlarmsXmlSerializerBuilder) skips all but TRANSITIONS.
    /// </summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot("Project", Namespace = "", IsNullable = false)]
    public class AlarmsProject
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public Xml.Header.ProjectFILE_HEADER FILE_HEADER { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public XmlElement UIF_PARAMS { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public XmlElement INFORMATION { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectTRANSITIONS TRANSITIONS { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class ProjectTRANSITIONS
    {
        [XmlElement("TRANSITION", Form = XmlSchemaForm.Unqualified)]
        public Transition[] TRANSITION { get; set; }
    }

    /// <summary>
    /// One alarm setting of the alarm table: the quantity (ID, PARAMETER, PHASE_ID), the condition,
    /// the threshold and the time (seconds) the condition must hold.
    /// </summary>
    [XmlType(AnonymousType = true)]
    public class SETTINGS
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public SETTINGSQUANTITY QUANTITY { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string CONDITION_ID { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string QUANTITY_VALUE { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string TRIGGER_DURATION { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class SETTINGSQUANTITY
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string ID { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PARAMETER { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PHASE_ID { get; set; }
    }

    [XmlType(AnonymousType = true)] public class ProjectUIF_PARAMSSIGNALINGSIGNAL1 : Xml.GeneralRecord.SIGNALINGSIGNAL { }

    [XmlType(AnonymousType = true)] public class ProjectUIF_PARAMSSIGNALINGSIGNAL2 : Xml.GeneralRecord.SIGNALINGSIGNAL { }

    /// <summary>
    /// One change of an alarm's state: its time, the state it enters (AlarmStateIdEnum: detected or
    /// finished), the alarm setting it belongs to, the phase and the value measured (the extreme
    /// of the alarm when it finishes).
    /// </summary>
    [XmlType(AnonymousType = true)]
    public class Transition
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public TimeStructure TIME_STAMP { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string STATE_ID { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public SETTINGS SETTINGS { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PHASE_ID { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string QUANTITY_VALUE { get; set; }

        public DateTime GetTimeStamp()
        {
            return TIME_STAMP.ConvertTimeStructure();
        }

        public double GetSettingQuantityValue()
        {
            return ParseDouble(SETTINGS?.QUANTITY_VALUE);
        }

        public double GetQuantityValue()
        {
            return ParseDouble(QUANTITY_VALUE);
        }

        /// <summary>TRIGGER_DURATION is in seconds, as in the alarm settings.</summary>
        public double GetTriggerDurationInMs()
        {
            return ParseDouble(SETTINGS?.TRIGGER_DURATION) * 1000;
        }

        /// <summary>The phase of the transition, else the phase of its setting.</summary>
        public Tuple<int, PhaseType> GetPhaseTuple()
        {
            var phase = (PHASE_ID ?? SETTINGS?.QUANTITY?.PHASE_ID).TryParseInt(out var id) ? (AlarmPhaseEnum)id : AlarmPhaseEnum.ALARM_PHASE_UNKNOWN;
            return TransitionInfoToPQInfo.AlarmPhaseEnumToPhaseInfoRecInfo(phase);
        }

        public QuantityType GetQuantityType()
        {
            var quantity = (SETTINGS?.QUANTITY?.ID).TryParseInt(out var id) ? (AlarmQuantityEnum)id : AlarmQuantityEnum.ALARM_QUANTITY_UNKNOWN;
            return TransitionInfoToPQInfo.AlarmQuantityEnumToQuantityType(quantity);
        }

        private static double ParseDouble(string text)
        {
            return text.TryParseDouble(out var value) ? value : double.NaN;
        }
    }

    /// <summary>Orders transitions by time, and at one time a detection before a finish.</summary>
    public class TransitionCompareByTimeAndState : IComparer<Transition>
    {
        public int Compare(Transition x, Transition y)
        {
            var byTime = x.GetTimeStamp().CompareTo(y.GetTimeStamp());
            if (byTime != 0) return byTime;
            x.STATE_ID.TryParseInt(out var xState);
            y.STATE_ID.TryParseInt(out var yState);
            return xState.CompareTo(yState);
        }
    }

    /// <summary>
    /// The transitions grouped by alarm: the same setting (quantity, parameter, condition,
    /// threshold) on the same phase.
    /// </summary>
    public class TransitionGroupEnumerator : IEnumerable<IGrouping<Transition, Transition>>
    {
        private readonly IEnumerable<Transition> _transitions;

        public TransitionGroupEnumerator(IEnumerable<Transition> transitions)
        {
            _transitions = transitions;
        }

        public IEnumerator<IGrouping<Transition, Transition>> GetEnumerator()
        {
            return _transitions.GroupBy(t => t, new SameAlarm()).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private class SameAlarm : IEqualityComparer<Transition>
        {
            private static string Key(Transition t)
            {
                var s = t.SETTINGS;
                return string.Join("|", s?.QUANTITY?.ID, s?.QUANTITY?.PARAMETER, s?.QUANTITY?.PHASE_ID,
                    s?.CONDITION_ID, s?.QUANTITY_VALUE, s?.TRIGGER_DURATION, t.PHASE_ID);
            }

            public bool Equals(Transition x, Transition y) => Key(x) == Key(y);

            public int GetHashCode(Transition obj) => Key(obj).GetHashCode();
        }
    }
}
