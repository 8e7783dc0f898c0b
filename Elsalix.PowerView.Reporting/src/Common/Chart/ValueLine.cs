/*
 * A constant line at a numeric value with its color.
 */
using Elsalix.PowerView.Reporting.Common.Interfaces;
using System.Drawing;

namespace Elsalix.PowerView.Reporting.Common.Chart
{
    internal record ValueLine(double Value, Color Color) : ConstantLine<double>(Value, Color);
}
