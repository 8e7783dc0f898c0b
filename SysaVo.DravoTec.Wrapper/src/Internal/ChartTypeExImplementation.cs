/*
 * Reads or writes one ChartTypeEx flag on a chart by setting, clearing or testing a single bit in
 * the chart object's style fields. NoCross is kept in ExtraStyle and Plain2DAxis in AxesStyle. One
 * method serves both directions: isSet picks write or read, and isFlagOn is either the value to
 * write or the slot that a read fills.
 */
using System;
using SysaVo.DravoTec.Wrapper.Internal;
using DravoTec.WinForms;

namespace SysaVo.DravoTec.Wrapper.Internal
{
    /// <summary>
    /// Maps ChartTypeEx flags onto chart styles; other values throw NotImplementedException.
    /// </summary>
    internal class ChartTypeExImplementation : EnumImplementation
    {
        /// <summary>
        /// The value arrives as a plain int and is cast to ChartTypeEx. Each case changes only its
        /// own bit, so any other style bits on the chart survive both a write and a read.
        /// </summary>
        protected override void SetOrGetValue(int value, ChartCore chart, ref bool isFlagOn, bool isSet)
        {
            ChartTypeEx enumValue = (ChartTypeEx)value;
            switch (enumValue)
            {
                #region ChartTypeEx.NoCross
                // Inverted: NoCross on clears the NoCross style, and the read reports the style's
                // absence.
                case ChartTypeEx.NoCross:
                    // On a write the style is updated with | or & ~, so only the NoCross bit
                    // changes. For example, turning the flag on when ExtraStyle already lacks
                    // NoCross leaves ExtraStyle unchanged.
                    if (isSet)
                        if (isFlagOn)
                            chart.DravoTec7Object.ExtraStyle = chart.DravoTec7Object.ExtraStyle & ~ChartStyles.NoCross;
                        else
                            chart.DravoTec7Object.ExtraStyle = chart.DravoTec7Object.ExtraStyle |  ChartStyles.NoCross;
                    else
                        isFlagOn = !((chart.DravoTec7Object.ExtraStyle & ChartStyles.NoCross) == ChartStyles.NoCross);
                    return;
                #endregion
                #region ChartType.Plain2DAxis
                case ChartTypeEx.Plain2DAxis:
                    // Plain2DAxis is not inverted: turning the flag on adds Style2DNoBox to
                    // AxesStyle and turning it off removes it. A read is true whenever that bit is
                    // set, even if other axes bits are set alongside it.
                    if (isSet)
                        if (isFlagOn)
                            chart.DravoTec7Object.AxesStyle = chart.DravoTec7Object.AxesStyle | global::DravoTec.WinForms.AxesStyle.Style2DNoBox;
                        else
                            chart.DravoTec7Object.AxesStyle = chart.DravoTec7Object.AxesStyle & ~global::DravoTec.WinForms.AxesStyle.Style2DNoBox;
                    else
                        isFlagOn = ((chart.DravoTec7Object.AxesStyle & global::DravoTec.WinForms.AxesStyle.Style2DNoBox) == global::DravoTec.WinForms.AxesStyle.Style2DNoBox);
                    return;
                #endregion
            }
            // Both cases return, so only values that match neither case reach this throw.
            throw new NotImplementedException();
        }
    }
}
