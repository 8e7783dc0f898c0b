/*
 * Holds a named, ordered list of info items for one group of record information. Items are
 * appended through Add and AddRange and read back through InfoItems in insertion order. The public
 * constructor always leaves Icon null.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Elsalix.PowerView.Presentation.RecordInfo
{
    public class InfoGroup : IInfoGroup
    {
        private readonly List<IInfoItem> _infoItems;

        public string Name { get; }
        public Bitmap Icon { get; }
        /// <summary>
        /// InfoItems exposes the live list, so items added after a caller takes this sequence still
        /// show up when it is enumerated.
        /// </summary>
        public IEnumerable<IInfoItem> InfoItems => _infoItems;

        public InfoGroup(string name) : this(name, null) {}

        private InfoGroup(string name, Bitmap icon)
        {
            Name = name;
            Icon = icon;
            _infoItems = new List<IInfoItem>();
        }

        public void Add(IInfoItem infoItem)
        {
            _infoItems.Add(infoItem);
        }

        public void AddRange(IEnumerable<IInfoItem> infoItems)
        {
            _infoItems.AddRange(infoItems);
        }
    }
}
