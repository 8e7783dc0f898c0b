using System.Drawing;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class QuantityDisplayVector : IDisplayVector
    {
        private readonly VectorValue _vectorValue;
        private readonly bool _displayBold;

        public QuantityDisplayVector(VectorValue vectorValue, double adjustmentAngle)
        {
            // Rotation happens once at construction, so Real, Imag and Angle all report the
            // rotated vector rather than the vector passed in.
            _vectorValue = vectorValue.Rotate(adjustmentAngle);
            QuantityType t = _vectorValue.QuantityInfo.QuantityTypeWithoutQualifierAndSign;
            _displayBold = t == QuantityType.VoltageFundamental || t == QuantityType.CurrentFundamental;
        }

        public Color Color
        {
            // The colour is looked up on every read, so it follows the current settings rather
            // than the settings at construction.
            get { return SettingsHelper<ViewOptions>.Current.Display.TextColorScheme.GetColor(_vectorValue.QuantityInfo); }
        }

        public FontFamily FontFamily
        {
            get { return SystemFonts.MessageBoxFont.FontFamily; }
        }

        public FontStyle FontStyle
        {
            get
            {
                if (_displayBold)
                    return FontStyle.Bold;
                else
                    return FontStyle.Regular;
            }
        }

        public float FontEmSize
        {
            get { return SystemFonts.MessageBoxFont.Size; }
        }

        public float LineWidth
        {
            get
            {
                if (_displayBold)
                    return 4;
                else
                    return 1;
            }
        }

        public string Text
        {
            // The label is built with the single-harmonic flag cleared on the quantity info.
            get { return Localization.GetSymbolPhase(_vectorValue.QuantityInfo.SetIsSingleHarmonic(false)); }
        }

        public double Real
        {
            get { return _vectorValue.Real; }
        }

        public double Imag
        {
            get { return _vectorValue.Imag; }
        }

        public double Abs
        {
            get { return _vectorValue.AbsoluteValue; }
        }

        public double Angle
        {
            get { return _vectorValue.Angle; }
        }
    }
}
