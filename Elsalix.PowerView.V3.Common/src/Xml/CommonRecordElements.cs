using System.Xml.Schema;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml
{
    // Elements that several record files share (snapshot UIF_RESULTS, FV18 waveform results,
    // event statistics, record parameters). The record namespaces below this one that have no
    // class of the same name of their own use these.

    /// <summary>One sample, harmonic or count, written as the element text.</summary>
    [XmlType(AnonymousType = true)] public class v
    {
        [XmlText]
        public string Value { get; set; }
    }

    /// <summary>A count per phase in the event statistics.</summary>
    [XmlType(AnonymousType = true)] public class N
    {
        [XmlText]
        public string Value { get; set; }
    }

    /// <summary>A factor with its type (inductive or capacitive).</summary>
    public class PF
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string value { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string type { get; set; }
    }

    [XmlType(AnonymousType = true)] public class DPF : PF { }

    [XmlType(AnonymousType = true)] public class tgF : PF { }

    [XmlType(AnonymousType = true)] public class FLICKER
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string P_INST { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string P_ST { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string P_LT { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string P_ST_1MIN { get; set; }
    }

    /// <summary>Power and energy of one phase.</summary>
    public class POWER_ENERGY
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string P { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string S { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Q { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Pfund { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Qfund { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Sfund { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Ph { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string HP { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Sh { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Sn { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Dv { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Di { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Dh { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Ep_p { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Ep_m { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Eq_p { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Eq_m { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Es_p { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Es_m { get; set; }
        [XmlElement("PF")] public PF PF { get; set; }
        [XmlElement("DPF")] public DPF DPF { get; set; }
        [XmlElement("tgF")] public tgF tgF { get; set; }
    }

    /// <summary>Power and energy of the interval in progress.</summary>
    [XmlType(AnonymousType = true)] public class POWER_ENERGY_CURRENT : POWER_ENERGY { }

    /// <summary>Power and energy of the last finished interval.</summary>
    [XmlType(AnonymousType = true)] public class POWER_ENERGY_LAST : POWER_ENERGY { }

    /// <summary>A time as the instrument writes it; read with SystemExtensions.ConvertTimeStructure.</summary>
    public class TimeStructure
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string year { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string month { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string day { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string hour { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string min { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string sec { get; set; }
    }

    [XmlType(AnonymousType = true)] public class END_TIME : TimeStructure { }

    [XmlType(AnonymousType = true)] public class TRIG_TIME : TimeStructure { }

    [XmlType(AnonymousType = true)] public class DATE_TIME : TimeStructure { }

    [XmlType(AnonymousType = true)] public class TIME_FIRST_PACKET : TimeStructure { }
}
