using System.Drawing;

using Stimulsoft.Report.Chart;

namespace Elsalix.PowerView.Reporting.Common.Chart
{
    /// <summary>
    /// Immutable value and colour for a chart threshold line. Title and Orientation stay settable
    /// after creation.
    /// </summary>
    internal abstract record ConstantLine<T>(T Value, Color Color) : IConstantLine
    {
        #region Properties

        /// <summary>
        /// Gets the value as <code>object</code>.
        /// </summary>
        object IConstantLine.ObjValue => this.Value;

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the orientation.
        /// </summary>
        public StiConstantLines.StiOrientation Orientation { get; set; }

        #endregion Properties
    }
}
