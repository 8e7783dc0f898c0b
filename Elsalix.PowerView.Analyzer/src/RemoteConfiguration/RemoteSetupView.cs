using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.RemoteConfiguration.Data;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    /// <summary>
    /// The instrument settings of a legacy remote configuration (RemoteData.Settings) as an
    /// editable property sheet, with the command that clears the instrument's memory.
    /// </summary>
    public class RemoteSetupView : UserControl
    {
        private readonly PropertyGrid _settings = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private RemoteData _remoteData;

        public event EventHandler ClearMemoryRequested;

        public RemoteSetupView()
        {
            var clearMemory = new Button { Text = "Clear memory...", AutoSize = true, Dock = DockStyle.Bottom };
            clearMemory.Click += (s, e) => ClearMemoryRequested?.Invoke(this, EventArgs.Empty);
            Controls.Add(_settings);
            Controls.Add(clearMemory);
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RemoteData RemoteData
        {
            get { return _remoteData; }
            set
            {
                _remoteData = value;
                if (value != null) ExpandNestedSettings(value.Settings);
                _settings.SelectedObject = value?.Settings;
            }
        }

        /// <summary>
        /// The settings are groups of values (general, clamps, voltage...); the sheet opens each
        /// group, and the group's own line lists its values.
        /// </summary>
        internal static void ExpandNestedSettings(object settings)
        {
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(settings))
            {
                var type = property.PropertyType;
                if (type.IsClass && type != typeof(string) && !typeof(System.Collections.IEnumerable).IsAssignableFrom(type)
                    && !(TypeDescriptor.GetConverter(type) is ExpandableObjectConverter))
                {
                    TypeDescriptor.AddAttributes(type, new TypeConverterAttribute(typeof(SettingsGroupConverter)));
                    var value = property.GetValue(settings);
                    if (value != null) ExpandNestedSettings(value);
                }
            }
        }

        /// <summary>
        /// Opens a group of settings in the sheet; its text is its values ("VT 1; ..."), not its type name.
        /// </summary>
        internal class SettingsGroupConverter : ExpandableObjectConverter
        {
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType != typeof(string) || value == null)
                    return base.ConvertTo(context, culture, value, destinationType);
                return string.Join("; ", TypeDescriptor.GetProperties(value).Cast<PropertyDescriptor>().Where(p => p.IsBrowsable)
                    .Select(p => p.Name + " " + p.Converter.ConvertToString(context, culture, p.GetValue(value))));
            }
        }
    }
}
