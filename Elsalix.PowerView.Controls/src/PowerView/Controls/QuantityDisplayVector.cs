/*
 * Wraps a VectorValue so it can be drawn as a vector, supplying its colour, font, line width,
 * label and its real, imaginary, magnitude and angle values. The constructor decides once whether
 * the vector is emphasised, based on its quantity type without qualifier and sign. Voltage and RVC
 * vectors get bold text and a line width of 4, and all others get regular text and a width of 1.
 * The label comes from the injected text provider.
 */
using System.Drawing;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Controls;
/// <summary>
/// Wrapper class for displaying Vector
/// </summary>
public class QuantityDisplayVector : IDisplayVector
{
    private readonly IQUantityDisplayVectorText _vectorText;
    private readonly Color _color;
    private readonly VectorValue _vectorValue;
    private readonly bool _displayBold;

    public QuantityDisplayVector(IQUantityDisplayVectorText vectorText, Color color, VectorValue vectorValue)
    {
        _vectorText = vectorText;
        _color = color;
        _vectorValue = vectorValue;
        QuantityType quantityType = _vectorValue.QuantityInfo.QuantityTypeWithoutQualifierAndSign;
        _displayBold = (quantityType == QuantityType.Voltage) || (quantityType == QuantityType.RVC);
    }

    public Color Color
    {
        get { return _color; }
    }

    public FontFamily FontFamily
    {
        get
        {
            // Font family and size follow the system message-box font, which is read again on each
            // access.
            return SystemFonts.MessageBoxFont.FontFamily;
        }
    }

    public FontStyle FontStyle
    {
        get { return _displayBold ? FontStyle.Bold : FontStyle.Regular; }
    }

    public float FontEmSize
    {
        get
        {
            return SystemFonts.MessageBoxFont.Size;
        }
    }

    public float LineWidth
    {
        get { return _displayBold ? 4 : 1; }
    }

    public string Text
    {
        get
        {
            // The provider is asked for text each time this property is read, and it receives the
            // quantity info with the single-harmonic flag set to false.
            return _vectorText.GetText(_vectorValue.QuantityInfo.SetIsSingleHarmonic(false));
        }
    }

    public double Real
    {
        get
        {
            return _vectorValue.Real;
        }
    }

    public double Imag
    {
        get
        {
            return _vectorValue.Imag;
        }
    }

    public double Abs
    {
        get
        {
            return _vectorValue.AbsoluteValue;
        }
    }

    public double Angle
    {
        get
        {
            return _vectorValue.Angle;
        }
    }
}
