/*
 * Attaches a name to a wrapped table, read through a delegate on every access, while all table
 * members still forward to the wrapped table.
 */
namespace Elsalix.PowerView.Common
{
    using System;

    public class NamedHierarchicalTable : HierarchicalTableDecorator
    {
        readonly private Func<string> _getName;
        private string _name;

        private string GetName()
        {
            return _name;
        }

        public NamedHierarchicalTable(IHierarchicalTable originalTable, String name) : base(originalTable)
        {
            this._name = name;
            // Routing the fixed name through GetName lets Name use one delegate path for both
            // constructors.
            this._getName = GetName;
        }

        public NamedHierarchicalTable(IHierarchicalTable originalTable, Func<string> nameDelegate) : base(originalTable)
        {
            this._getName = nameDelegate;
        }

        public string Name => _getName();
    }
}
