/*
 * Describes a constant chart line by an untyped value, a color, a title and a Stimulsoft
 * orientation; Title is the only member settable through this interface.
 */
#region

using System.Drawing;
using static Stimulsoft.Report.Chart.StiConstantLines;

#endregion

namespace Elsalix.PowerView.Reporting.Common.Chart
{
    internal interface IConstantLine
    {
        object ObjValue { get; }

        Color Color { get; }
        string Title { get; set; }
        StiOrientation Orientation { get; }
    }
}
