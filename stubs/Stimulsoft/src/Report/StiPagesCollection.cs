// Stand-in for Stimulsoft's page collections: a report's template pages by name, or its rendered pages.
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report
{
    public class StiPagesCollection : IEnumerable<StiPage>
    {
        private readonly StiReport _report;

        internal StiPagesCollection(StiReport report)
        {
            _report = report;
        }

        public List<StiPage> Items { get; } = new List<StiPage>();

        public int Count => Items.Count;

        public StiPage this[int index] => Items[index];

        /// <summary>The page of that name; an unknown name throws, as a wrong template would.</summary>
        public StiPage this[string name] => Items.FirstOrDefault(p => p.Name == name)
            ?? throw new KeyNotFoundException("The report has no page named " + name + ".");

        public void Add(StiPage page)
        {
            page.Report = _report;
            Items.Add(page);
        }

        public void Remove(StiPage page) => Items.Remove(page);

        public void Clear() => Items.Clear();

        public IEnumerator<StiPage> GetEnumerator() => Items.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class StiReportsCollection : List<StiReport>
    {
    }
}
