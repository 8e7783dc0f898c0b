using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml.EnergyDemandRecord
{
    // Elements of the energy-demand record that the classes beside this file name; nothing in the
    // program reads their contents beyond the harmonics, so the others carry no members.

    /// <summary>The values of phase 1 (the same sections as L2, L3 and TN).</summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class L1 : L2 { }

    /// <summary>The motor (consumed) side of a phase.</summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class MOTOR { }

    /// <summary>The generator (produced) side of a phase.</summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class GENERATOR { }

    /// <summary>The harmonics of a phase: voltage and current, absolute and in percent.</summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class HARMONICS
    {
        [XmlElement("UH")] public HARMONICSUH[] UH { get; set; }
        [XmlElement("UhPr")] public HARMONICSUhPr[] UhPr { get; set; }
        [XmlElement("IH")] public HARMONICSIH[] IH { get; set; }
        [XmlElement("IhPr")] public HARMONICSIhPr[] IhPr { get; set; }
    }

    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class MAX_POWER_1 { }

    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class MAX_POWER_2 { }

    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class MAX_POWER_3 { }

    /// <summary>One averaged value, written as the element text.</summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = true)]
    public class avg
    {
        [XmlText] public string Value { get; set; }
    }
}
