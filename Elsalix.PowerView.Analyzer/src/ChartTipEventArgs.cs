/*
 * Carries the series index, point index and hit type of a chart tip, plus a settable Text that the
 * constructor leaves null.
 */
using System;
using DravoTec.WinForms;

namespace Elsalix.PowerView.Analyzer {
    class ChartTipEventArgs : EventArgs {

        public HitType HitType { get; set; }
        public int Point { get; set; }
        public int Series { get; set; }
        public string Text { get; set; }

        public ChartTipEventArgs(int series, int point, HitType hitType) {
            Point = point;
            Series = series;
            HitType = hitType;
        }
    }
}
