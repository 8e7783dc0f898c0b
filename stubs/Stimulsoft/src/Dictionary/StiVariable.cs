// Stand-in for Stimulsoft.Report.Dictionary's variables: named values the program hands to a report, filled into the template's {Name} fields.
using System.Collections.Generic;

namespace Stimulsoft.Report.Dictionary
{
    public class StiVariable
    {
        public StiVariable(string name, object value) : this("", name, value)
        {
        }

        public StiVariable(string category, string name, object value)
        {
            Category = category;
            Name = name;
            ValueObject = value;
        }

        public string Category { get; set; }

        public string Name { get; set; }

        public object ValueObject { get; set; }

        public string Value
        {
            get => ValueObject?.ToString() ?? "";
            set => ValueObject = value;
        }

        public StiVariable Clone() => new StiVariable(Category, Name, ValueObject);

        public override string ToString() => Name + " = " + Value;
    }

    /// <summary>Variables by name; adding a name that is already there replaces its value.</summary>
    public class StiVariablesCollection : IEnumerable<StiVariable>
    {
        private readonly List<StiVariable> _items = new List<StiVariable>();

        public int Count => _items.Count;

        public void Add(StiVariable variable)
        {
            var index = _items.FindIndex(v => v.Name == variable.Name);
            if (index >= 0)
                _items[index] = variable;
            else
                _items.Add(variable);
        }

        public void AddRange(IEnumerable<StiVariable> variables)
        {
            foreach (var variable in variables)
                Add(variable);
        }

        /// <summary>The variable of that name, or null.</summary>
        public StiVariable this[string name] => _items.Find(v => v.Name == name);

        public IEnumerator<StiVariable> GetEnumerator() => _items.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
