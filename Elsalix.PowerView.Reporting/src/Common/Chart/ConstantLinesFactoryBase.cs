/*
 * Base class for constant-line factories that maps the inner and outer limit kinds to colors: dark
 * cyan for inner and dark olive green for outer.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Elsalix.PowerView.Reporting.Common.Chart
{
    internal class ConstantLinesFactoryBase
    {
        protected enum Limit
        {
            Inner, Outer
        }

        protected readonly Dictionary<Limit, Color> Colors = new Dictionary<Limit, Color>()
        {
            {Limit.Inner,Color.DarkCyan },
            {Limit.Outer, Color.DarkOliveGreen }
        };
    }
}
