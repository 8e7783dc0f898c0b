using Elsalix.PowerView.Analyzer.WindowsForms.Resources;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.ClassLocalization;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Consists of name and value fields that are used to and from a DataGrid.
    /// </summary>
    public class InstrumentSystemAlarmInfo : ISupportDataGridInfo
    {
        /// <summary>
        /// Gets the name of the parameter.
        /// </summary>
        public string Name { get; }
        /// <summary>
        /// Gets the value of the parameter.
        /// </summary>
        public string Value { get; }

        /// <summary>
        /// Initializes a new instance of <see cref="InstrumentSystemAlarmInfo"/> class.
        /// </summary>
        public InstrumentSystemAlarmInfo()
        {
        }
        
        /// <summary>
        /// Initializes a new instance of <see cref="InstrumentSystemAlarmInfo"/> class with specific name and value parameters.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public InstrumentSystemAlarmInfo(string name, string value)
        {
            // Name and value are get-only and can be set only here; the parameterless constructor
            // leaves both null.
            Name = name;
            Value = value;
        }

        /// <inheritdoc/>
        public DataGridInfo DataGridInfo { get; }
    }

    /// <summary>
    /// Used as a data source for the DataGrid component located on the Instrument Information panel.
    /// </summary>
    public class InstrumentSystemAlarmInfoAdapter
    {
        /// <summary>
        /// Gets the name of the start condition.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the value of the start condition.
        /// </summary>
        public string Value { get; }

        /// <summary>
        /// Initializes a new instance of <see cref="InstrumentSystemAlarmInfoAdapter"/> class.
        /// </summary>
        /// <param name="name">Parameter name</param>
        /// <param name="value">Parameter value</param>
        public InstrumentSystemAlarmInfoAdapter(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    /// <summary>
    /// Manages as data source.
    /// </summary>
    public class InstrumentInformationPresenter
    {
        private readonly StartingConditions _sConditions;
        
        /// <summary>
        /// Initializes a new instance of <see cref="InstrumentInformationPresenter"/> class.
        /// </summary>
        /// <param name="pQSystemAlarms">Instrumnet information provided by PQSystemAlarm flag.</param>
        public InstrumentInformationPresenter(PQSystemAlarms pQSystemAlarms)
        {
            // A missing conditions record is replaced by an empty object so GetInformation can run
            // without null checks; ContainsData then stays false.
            if (pQSystemAlarms.StartingConditions == null)
            {
                _sConditions = new StartingConditions();
            }
            else
            {
                _sConditions = pQSystemAlarms.StartingConditions;

                // Set only when the record was supplied, even if every property in it turns out
                // empty, so this says the record existed, not that any row will show.
                ContainsData = true;
            }
        }

        /// <summary>
        /// Gets the collection of the start conditions.
        /// </summary>
        /// <returns>Collection of all available instrument information parameters with values.</returns>
        public IList<InstrumentSystemAlarmInfoAdapter> GetInformation()
        {
            var collection = new List<InstrumentSystemAlarmInfoAdapter>();

            // Reflection reads every public property of the conditions object, so adding a
            // property there adds a grid row with no change here; row order follows GetProperties,
            // which does not guarantee declaration order.
            foreach (var property in _sConditions.GetType().GetProperties())
            {
                var value = property.GetValue(_sConditions, null);

                // Properties left null or rendering as an empty string are treated as not set by
                // the instrument and produce no row, so an empty conditions object yields an empty
                // list.
                if (value == null || value.ToString().IsEmpty())
                {
                    continue;
                }

                // The property name is the resource key, so each new property needs a matching
                // entry in the panel resources; otherwise GetString returns null and the row shows
                // a blank name.
                collection.Add(new InstrumentSystemAlarmInfoAdapter(SystemAdvancedAlarmsPanelResources.ResourceManager.GetString(property.Name), value.ToString()));
            }
            return collection;
        }

        /// <summary>
        /// Idicates if the PQSystemAlarm flag contained valid information.
        /// </summary>
        public bool ContainsData { get; private set; }
    }
}
