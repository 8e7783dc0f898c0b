/*
 * Plain data holder that pairs a timestamp with three float readings and has no behavior of its
 * own.
 */
using System;

namespace Elsalix.PowerView.Analyzer.Views
{
    public class CustomDataInfo
    {
        public DateTime Time { get; set; }

        public float F10SValue { get; set; }

        public float F1MinValue { get; set; }

        public float F1MinValuePercent { get; set; }
    }
}
