using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer.ViewControls
{
    /// <summary>
    /// Base of the managers that tie several tool strip items (a menu item and its toolbar
    /// button) to one action: a click on any of them reaches toolStripItem_Click; Dispose
    /// unhooks them.
    /// </summary>
    public abstract class MultipleMenuItemsManager : IDisposable
    {
        private readonly List<ToolStripItem> _toolStripItems;
        private bool _disposed;

        protected MultipleMenuItemsManager(params ToolStripItem[] toolStripItems)
        {
            _toolStripItems = new List<ToolStripItem>(toolStripItems ?? new ToolStripItem[0]);
            foreach (ToolStripItem item in _toolStripItems)
                item.Click += toolStripItem_Click;
        }

        protected IEnumerable<ToolStripItem> ToolStripItems
        {
            get { return _toolStripItems; }
        }

        protected abstract void toolStripItem_Click(object sender, EventArgs e);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;
            _disposed = true;
            foreach (ToolStripItem item in _toolStripItems)
                item.Click -= toolStripItem_Click;
        }
    }
}
