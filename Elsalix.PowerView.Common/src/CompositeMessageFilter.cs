/*
 * Chains Windows Forms message filters into one, offering each message to them in the order given
 * until one of them handles it.
 */
using System.Windows.Forms;
using System.Collections.Generic;

namespace Elsalix.PowerView.Common
{
    public class CompositeMessageFilter : IMessageFilter
    {
        private readonly List<IMessageFilter> _filters;

        public CompositeMessageFilter(params IMessageFilter[] messageFilters)
        {
            _filters = new List<IMessageFilter>(messageFilters);
        }

        public CompositeMessageFilter(IEnumerable<IMessageFilter> messageFilters)
        {
            _filters = new List<IMessageFilter>(messageFilters);
        }

        public bool PreFilterMessage(ref Message m)
        {
            // The first filter that returns true stops the loop, so later filters never see that
            // message, and an empty list returns false.
            foreach (var filter in _filters)

                if (filter.PreFilterMessage(ref m))
                    return true;
            return false;
        }
    }
}
