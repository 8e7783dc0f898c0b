/*
 * Maps single ChartStyle flags onto chart settings, so EnumConverter can read or write each flag
 * against a live chart while converting a ChartStyle value. GetValue and SetValue of
 * EnumImplementation both funnel into SetOrGetValue, which switches on the flag and either writes
 * isFlagOn to the chart or reads the chart into it. Some flags are bits in the underlying
 * ExtraStyle, and the others are plain bool properties.
 */
using System;
using SysaVo.DravoTec.Wrapper.Internal;
using DravoTec.WinForms;

namespace SysaVo.DravoTec.Wrapper.Internal
{
    internal class ChartStyleImplementation : EnumImplementation
    {
        private bool GetValue(CommandId commandID, ChartCore chart)
        {
            return chart.DravoTec7Object.Commands[commandID].Enabled;
        }

        private void SetValue(CommandId commandID, ChartCore chart, bool b)
        {
            chart.DravoTec7Object.Commands[commandID].Enabled = b;
        }

        /// <summary>
        /// value is the value of a single enum field, as EnumConverter passes each field
        /// separately; every handled case returns before the throw at the end.
        /// </summary>
        protected override void SetOrGetValue(int value, ChartCore chart, ref bool isFlagOn, bool isSet)
        {
            ChartStyle enumValue = (ChartStyle)value;
            switch (enumValue)
            {
                #region ChartStyle.Tips
                // Setting ORs the NoSeriesValuesTransition bit in, or masks it out with its
                // complement, so other ExtraStyle bits stay as they are; for example, clearing it
                // from that bit plus HideScrollbars leaves only HideScrollbars. Reading reports
                // whether the bit is present.
                case ChartStyle.Tips:
                    if (isSet)
                        if (isFlagOn)
                            chart.DravoTec7Object.ExtraStyle = chart.DravoTec7Object.ExtraStyle | ChartStyles.NoSeriesValuesTransition;
                        else
                            chart.DravoTec7Object.ExtraStyle = chart.DravoTec7Object.ExtraStyle & ~ChartStyles.NoSeriesValuesTransition;
                    else
                        isFlagOn = ((chart.DravoTec7Object.ExtraStyle & ChartStyles.NoSeriesValuesTransition) == ChartStyles.NoSeriesValuesTransition);
                    return;
                #endregion
                #region ChartStyle.Editable
                // Editable is the inverse of the data grid's ReadOnly.
                case ChartStyle.Editable:
                    if (isSet)
                        chart.DravoTec7Object.DataGrid.ReadOnly = !isFlagOn;
                    else
                        isFlagOn = !chart.DravoTec7Object.DataGrid.ReadOnly;
                    return;
                #endregion
                #region ChartStyle.MenusOnDemand
                case ChartStyle.MenusOnDemand:
                    if (isSet)
                        chart.ContextMenus = isFlagOn;
                    else
                        isFlagOn = chart.ContextMenus;
                    return;
                #endregion
                #region ChartStyle.Scrollable
                case ChartStyle.Scrollable:
                    if (isSet)
                        chart.Scrollable = isFlagOn;
                    else
                        isFlagOn = chart.DravoTec7Object.Scrollable;
                    return;
                #endregion
                #region ChartStyle.Scrollbars
                // Same set, clear and test pattern as Tips, applied to the HideScrollbars bit.
                case ChartStyle.Scrollbars:
                    if (isSet)
                        if (isFlagOn)
                            chart.DravoTec7Object.ExtraStyle = chart.DravoTec7Object.ExtraStyle | ChartStyles.HideScrollbars;
                        else
                            chart.DravoTec7Object.ExtraStyle = chart.DravoTec7Object.ExtraStyle & ~ChartStyles.HideScrollbars;
                    else
                        isFlagOn = ((chart.DravoTec7Object.ExtraStyle & ChartStyles.HideScrollbars) == ChartStyles.HideScrollbars);
                    return;
                #endregion
            }
            // Reached for any ChartStyle value without a case above, so a flag handled through
            // this class needs its own case.
            throw new NotImplementedException();
        }
    }
}
