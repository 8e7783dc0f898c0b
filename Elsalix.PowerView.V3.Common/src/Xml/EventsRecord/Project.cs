/*
 * Defines the XmlSerializer mapping for an events record. The root keeps its four kinds of child
 * element in one object array in document order, and the runtime type of each item shows which
 * element it came from. Each Transition keeps its values as text and has three helpers that turn
 * them into typed values: an extended event type id, a phase number and a DateTime.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Elsalix.PowerView.V3.Common.Events;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.Xml.EventsRecord
{
    /// <summary>
    /// Root of an events record file (EVT): FILE_HEADER, UIF_PARAMS, INFORMATION and
    /// TRANSITIONS, in that order.
    /// </summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Project
    {
        /// <summary>
        /// Several XmlElement attributes on one object array form a choice: each child is matched
        /// by name and read into the listed type, so a section is found by testing item types. A
        /// child with any other name is not mapped.
        /// </summary>
        [XmlElement("FILE_HEADER", typeof(ProjectFILE_HEADER), Form = XmlSchemaForm.Unqualified)]
        [XmlElement("UIF_PARAMS", typeof(ProjectUIF_PARAMS), Form = XmlSchemaForm.Unqualified)]
        [XmlElement("INFORMATION", typeof(XmlElement), Form = XmlSchemaForm.Unqualified)]
        [XmlElement("TRANSITIONS", typeof(ProjectTRANSITIONS), Form = XmlSchemaForm.Unqualified)]
        public object[] Items { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class ProjectTRANSITIONS
    {
        /// <summary>
        /// XmlElement on an array means the TRANSITION elements sit directly inside TRANSITIONS
        /// with no further wrapper.
        /// </summary>
        [XmlElement("TRANSITION", Form = XmlSchemaForm.Unqualified)]
        public Transition[] TRANSITION { get; set; }
    }

    /// <summary>
    /// One change of a phase's event state (none, dip, swell, interruption), with its time and
    /// the values measured over the event that ends.
    /// </summary>
    [XmlType(AnonymousType = true)]
    public class Transition
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectTRANSITIONSTRANSITIONTIME_STAMP TIME_STAMP { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PHASE_NUMBER { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string TRANSITION_FROM_EVENT_TYPE_ID { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string TRANSITION_TO_EVENT_TYPE_ID { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string IS_TRANSITION_TO_GLOBAL_INTERRUPT_EVENT { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string IS_TRANSITION_FROM_GLOBAL_INTERRUPT_EVENT { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string IS_TRANSITION_TO_GLOBAL_UNITED_EVENT { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string IS_TRANSITION_FROM_GLOBAL_UNITED_EVENT { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectTRANSITIONSTRANSITIONDATA DATA { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectTRANSITIONSTRANSITIONSTATISTIC STATISTIC { get; set; }

        public ExtendedEventTypeId GetEETId()
        {
            // A new ExtendedEventTypeIdExtractor is created on each call and given the whole
            // transition.
            return new ExtendedEventTypeIdExtractor().Extract(this);
        }

        /// <summary>The phase the transition belongs to; 0 when PHASE_NUMBER does not parse.</summary>
        public int GetPhaseNumber()
        {
            // A parsed 0 and a failed parse both return 0; for example, a PHASE_NUMBER of 2 gives
            // 2.
            return PHASE_NUMBER.TryParseInt(out var phase) ? phase : 0;
        }

        /// <summary>
        /// Converts TIME_STAMP through ConvertTimeStructure; unlike GetPhaseNumber it has no
        /// fallback value.
        /// </summary>
        public System.DateTime GetTimeStamp()
        {
            return TIME_STAMP.ConvertTimeStructure();
        }
    }
}
