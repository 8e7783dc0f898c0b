/*
 * Describes one quantity selection inside an export filter: quantity, phase, interval, phase
 * number, harmonic number and unit. The short XML element and type names are what gets stored in
 * saved filter files. Changing them stops existing files from mapping back onto these properties.
 */
using System;
using System.Xml.Serialization;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.Export
{
    [Serializable]
    [XmlType(TypeName = "El")]
    public class FilterElement
    {
        [XmlElement("Qt")]
        public QuantityType QuantityType { get; set; }

        [XmlElement("Pt")]
        public PhaseType PhaseType { get; set; }

        [XmlElement("It")]
        public BasicIntervalType IntervalType { get; set; }

        [XmlElement("Pn")]
        public int PhaseNo { get; set; }

        [XmlElement("Hn")]
        public int HarmNo { get; set; }

        [XmlElement("U")]
        public Unit Unit { get; set; }

        /// <summary>
        /// Produces a comma-separated description. The harmonic number is inserted only for
        /// quantity types that support harmonics, giving five parts instead of four.
        /// </summary>
        public override string ToString()
        {
            if (PQConversion.IsHarmonicSupported(QuantityType))
            {
                return ExportQuantityNameProvider.GetExportName(QuantityType) + ", "
                       + Localization.GetBasicIntervalType(IntervalType) + ", "
                       + Localization.GetPhase(PhaseType, PhaseNo) + ", "
                       + Localization.GetHarmonicNumber(HarmNo) + ", "
                       + Localization.GetUnitName(Unit);
            }

            return ExportQuantityNameProvider.GetExportName(QuantityType) + ", "
                  + Localization.GetBasicIntervalType(IntervalType) + ", "
                  + Localization.GetPhase(PhaseType, PhaseNo) + ", "
                  + Localization.GetUnitName(Unit);
        }

        /// <summary>
        /// Copies every property one by one. A property added to this class must be added here as
        /// well, or copies will lose it.
        /// </summary>
        public FilterElement CreateDeepCopy()
        {
            return new FilterElement
                    {
                        QuantityType = QuantityType,
                        IntervalType = IntervalType,
                        HarmNo = HarmNo,
                        PhaseNo = PhaseNo,
                        PhaseType = PhaseType,
                        Unit = Unit
                    };
        }


    }
}
