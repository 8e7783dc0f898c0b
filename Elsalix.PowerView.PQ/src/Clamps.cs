namespace Elsalix.PowerView.Analyzer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The current clamps a PowerMaster clamp setting can name, looked up by the name the
    /// instrument stores. It lives in this part because PowerMasterClampData (PQ) and the
    /// analyzer's views (Analyzer) both read it.
    /// </summary>
    public sealed class Clamps
    {
        private static readonly List<Clamps> All = new List<Clamps>();

        public static readonly Clamps A1783 = new Clamps("A 1783", "A 1783");

        private Clamps(string key, string displayName)
        {
            Key = key;
            DisplayName = displayName;
            All.Add(this);
        }

        public string Key { get; }

        public string DisplayName { get; }

        /// <summary>
        /// The clamp stored under a name, ignoring spaces and case, or null for an unknown name.
        /// </summary>
        public static Clamps GetBaseByKey(string key)
        {
            Func<string, string> normal = s => (s ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant();
            return All.FirstOrDefault(c => normal(c.Key) == normal(key));
        }

        public override string ToString() => DisplayName;
    }
}
