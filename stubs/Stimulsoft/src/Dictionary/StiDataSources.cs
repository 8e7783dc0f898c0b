// Stand-in for Stimulsoft.Report.Dictionary's data sources: the registered data a report's bands and charts read, one row list per name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Stimulsoft.Report.Dictionary
{
    public class StiDataColumn
    {
        public StiDataColumn(string name, string alias, Type type)
        {
            Name = name;
            Alias = alias;
            Type = type;
        }

        public string Name { get; set; }
        public string Alias { get; set; }
        public Type Type { get; set; }
    }

    public class StiDataColumnsCollection : List<StiDataColumn>
    {
    }

    public class StiDataSource
    {
        public StiDataSource(string nameInSource, string name, string alias)
        {
            NameInSource = nameInSource;
            Name = name;
            Alias = alias;
        }

        public string NameInSource { get; set; }
        public string Name { get; set; }
        public string Alias { get; set; }
        public StiDataColumnsCollection Columns { get; } = new StiDataColumnsCollection();
    }

    public class StiBusinessObjectSource : StiDataSource
    {
        public StiBusinessObjectSource(string nameInSource, string name, string alias) : base(nameInSource, name, alias)
        {
        }
    }

    public class StiDataSourcesCollection : List<StiDataSource>
    {
        public StiDataSource this[string name] => Find(s => s.Name == name);
    }

    /// <summary>Copies business objects into a DataSet, one table per list, one column per public property.</summary>
    public class StiBusinessObjectToDataSet
    {
        public DataSet ConvertBusinessObjectToDataSet(string name, IEnumerable objects)
        {
            var dataSet = new DataSet(name);
            dataSet.Tables.Add(ToTable(name, objects));
            return dataSet;
        }

        internal static DataTable ToTable(string name, IEnumerable objects)
        {
            var items = objects.Cast<object>().ToList();
            var table = new DataTable(name);
            var properties = items.Where(i => i != null).Select(i => i.GetType()).FirstOrDefault()?.GetProperties()
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToArray() ?? new System.Reflection.PropertyInfo[0];
            foreach (var property in properties)
                table.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
            foreach (var item in items)
                table.Rows.Add(properties.Select(p => p.GetValue(item) ?? DBNull.Value).ToArray());
            return table;
        }
    }

    public class StiDictionary
    {
        public StiVariablesCollection Variables { get; } = new StiVariablesCollection();

        public StiDataSourcesCollection DataSources { get; } = new StiDataSourcesCollection();
    }
}
