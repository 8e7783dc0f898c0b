/*
 * Holds one settable timestamp, with no other data or behaviour.
 */
using System;

namespace Elsalix.PowerView.Analyzer.Views
{
    public class CustomDataInfo10Min
    {
        public DateTime Time { get; set; }
    }
}
