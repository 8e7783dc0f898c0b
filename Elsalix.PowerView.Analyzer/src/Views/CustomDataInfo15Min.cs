/*
 * Holds one settable timestamp, like CustomDataInfo10Min, and nothing else.
 */
using System;

namespace Elsalix.PowerView.Analyzer.Views
{
    public class CustomDataInfo15Min
    {
        public DateTime Time { get; set; }
    }
}
