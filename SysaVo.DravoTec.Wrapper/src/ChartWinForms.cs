/*
 * Abstract chart wrapper layer over ChartCore that adds hit testing and an immediate size update,
 * all forwarded to the inner chart.
 */
using System;
using DravoTec.WinForms;
using DravoTec.WinForms.Adornments;
using DravoTec.WinForms.Internal;

namespace SysaVo.DravoTec.Wrapper
{
    public abstract class ChartWinForms : ChartCore
    {
        protected ChartWinForms(global::DravoTec.WinForms.Chart chart, bool steal)
            : base(chart, steal)
        {
        }

        /// <summary>
        /// Runs one library hit test at (x, y), splits its result into the out parameters and
        /// returns the hit type converted to the wrapper enum.
        /// </summary>
        public HitType HitTest(int x, int y, out int series, out int point, out object objOut)
        {
            HitTestEventArgs args = m_chart.HitTest(x, y);
            series = args.Series;
            point = args.Point;
            objOut = args.Object;
            return SysaVo.DravoTec.Wrapper.Internal.EnumConverter<HitType, global::DravoTec.WinForms.HitType>.ConvertToWrapper(args.HitType);
        }

        public MouseEventArgsX HitTestEx(int x, int y)
        {
            return new MouseEventArgsX(m_chart.HitTest(x, y));
        }

        public void UpdateSizeNow()
        {
            m_chart.UpdateSizeNow();
        }
    }
}
