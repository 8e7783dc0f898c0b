/*
 * Derives display colors for power-quality quantities from a four-entry phase palette. A
 * quantity's base color comes from its phase type and is then shifted by fixed RGB offsets, first
 * for its sign and then for its min/max qualifier. Single harmonics and interharmonics instead
 * darken the phase color step by step with the harmonic number. The static helpers only adjust RGB
 * channels with clamping.
 */
using System.Drawing;
using System.Xml.Serialization;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.TreeModel
{
    public class ColorScheme
    {
        /// <summary>
        /// Indexed 0 to 3. GetPhaseColor maps phases 1 to 3 onto the first three entries and phase
        /// 0 onto the fourth.
        /// </summary>
        readonly string[] _phaseColors = { "#3366cc", "#cd5c5c", "#80aa00", "#28c1bc" };

        readonly Color _qualifierOffset = Color.FromArgb(60, 60, 50);
        readonly Color _signOffset = Color.FromArgb(60, 50, 40);
        readonly Color _phaseOffset = Color.FromArgb(45, 50, 70);

        /// <summary>
        /// Always serialized as "Default". Any value assigned during deserialization is discarded.
        /// </summary>
        [XmlAttribute]
        public string Type
        {
            get {
                return "Default";
            }
            set
            {}
        }

        /// <summary>
        /// A channel is raised by gain only while it is below 255 - gain and is otherwise left as
        /// is. For example, gain 10 turns 240 into 250 but leaves 250 alone. Alpha is kept.
        /// </summary>
        public static Color GetLighterColor(Color color, int gain)
        {
            int max = 255 - gain;
            byte r = color.R;
            byte g = color.G;
            byte b = color.B;
            return Color.FromArgb(color.A,
                r < max ? r + gain : r,
                g < max ? g + gain : g,
                b < max ? b + gain : b);
        }

        /// <summary>
        /// Channels above gain drop by gain and the rest become 0, so no channel goes negative.
        /// Alpha is kept.
        /// </summary>
        public static Color GetDarkerColor(Color color, int gain)
        {
            byte r = color.R;
            byte g = color.G;
            byte b = color.B;
            return Color.FromArgb(color.A,
                r > gain ? r - gain : 0,
                g > gain ? g - gain : 0,
                b > gain ? b - gain : 0);
        }

        /// <summary>
        /// Adds or subtracts the offset per channel and clamps to 0..255, and the result is fully
        /// opaque. When red and green both end above 240, all three channels drop by 20. For
        /// example, (230, 235, 200) plus (60, 60, 50) clamps to (255, 255, 250) and becomes (235,
        /// 235, 230).
        /// </summary>
        public static Color GetOffsetColor(Color color, Color offset, bool subtract)
        {
            int r = offset.R;
            int g = offset.G;
            int b = offset.B;
            if (subtract)
            {
                r = -r;
                g = -g;
                b = -b;
            }
            int r2 = color.R + r;
            if (r2 > 255) r2 = 255;
            int g2 = color.G + g;
            if (g2 > 255) g2 = 255;
            int b2 = color.B + b;
            if (b2 > 255) b2 = 255;
            if (r2 > 240 && g2 > 240)
            {
                //gray: don't lift any further
                r2 -= 20;
                g2 -= 20;
                b2 -= 20;
            }
            if (r2 < 0) r2 = 0;
            if (g2 < 0) g2 = 0;
            if (b2 < 0) b2 = 0;
            return Color.FromArgb(r2, g2, b2);
        }

        public Color GetTotalsColor()
        {
            return ColorTranslator.FromHtml("#b830bd");
        }

        /// <summary>
        /// Phase numbers outside 0..4 index past the palette and throw.
        /// </summary>
        public Color GetPhaseColor(int phaseNo)
        {
            if (phaseNo == 0) phaseNo = 4;
            phaseNo--;
            return ColorTranslator.FromHtml(_phaseColors[phaseNo]);
        }

        public Color GetLineColor(int phaseNo)
        {
            return GetOffsetColor(GetPhaseColor(phaseNo), _phaseOffset, true);
        }

        public Color GetColor(QuantityInfo quantityInfo)
        {
            if (quantityInfo.IsSingleHarmonic || quantityInfo.IsInterharmonic)
            {
                return GetColor(quantityInfo.PhaseNumber, quantityInfo.HarmonicNumber);
            }
            else
            {
                return GetColor(quantityInfo.QuantityType, quantityInfo.PhaseType, quantityInfo.PhaseNumber);
            }
        }

        /// <summary>
        /// Each harmonic above the first darkens every channel by 10, so harmonic 3 lowers each
        /// channel by 20. The loop stops early once the color is black.
        /// </summary>
        public Color GetColor(int phaseNo, int harmNo)
        {
            Color color = GetPhaseColor(phaseNo);
            while (harmNo > 1 && (color.R > 0 || color.G > 0 || color.B > 0))
            {
                color = GetDarkerColor(color, 10);
                harmNo--;
            }
            return color;
        }

        /// <summary>
        /// The sign offset is applied before the qualifier offset, and because each step clamps,
        /// the order affects the result. Phase types other than Phase, Line and Totals start from
        /// gray.
        /// </summary>
        public Color GetColor(QuantityType quantityType, PhaseType phaseType, int p)
        {
            QuantitySign sign = PQConversion.GetQuantitySign(quantityType);
            Qualifier qualifier = PQConversion.GetQualifier(quantityType);
            Color color;
            switch (phaseType)
            {
                case PhaseType.Phase:
                    color = GetPhaseColor(p);
                    break;
                case PhaseType.Line:
                    color = GetLineColor(p);
                    break;
                case PhaseType.Totals:
                    color = GetTotalsColor();
                    break;
                default:
                    color = Color.Gray;
                    break;
            }
            switch (sign)
            {
                case QuantitySign.Negative:
                    color = GetOffsetColor(color, _signOffset, true);
                    break;
                case QuantitySign.Positive:
                    color = GetOffsetColor(color, _signOffset, false);
                    break;
            }
            switch (qualifier)
            {
                case Qualifier.Max:
                    color = GetOffsetColor(color, _qualifierOffset, false);
                    break;
                case Qualifier.Min:
                    color = GetOffsetColor(color, _qualifierOffset, true);
                    break;
            }
            return color;
        }
    }
}
