/*
 * Holds one unbalance row as plain strings, so callers must format each value before assigning it.
 */
namespace Elsalix.PowerView.Reporting
{
    public class UnbalanceRow
    {
        public string Name { get; set; }
        public string Result { get; set; }
        public string Limit { get; set; }
        public string T1perc { get; set; }
        public string T2perc { get; set; }
    }
}
