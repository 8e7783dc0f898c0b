/*
 * Level range for the inrush recorder. Only a current range is defined, and voltage queries throw
 * NotSupportedException.
 */
using Elsalix.PowerView.Common;
using System;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    internal class InrushLevelRange : ILevelRange
    {
        public Range<double> GetVoltageRange(double value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The argument is ignored; every call returns the fixed 0.1 to 150 range.
        /// </summary>
        public Range<double> GetCurrentRange(double value)
        {
            return new Range<double>(0.1, 150);
        }
    }
}
