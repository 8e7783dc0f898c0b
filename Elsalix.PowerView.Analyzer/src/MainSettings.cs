using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The settings dialog: one page per part of ViewOptions (display, configuration,
    /// environment, connection, debugging) and one for the proxy settings. The pages edit a copy
    /// and show only the stored settings; OK sets each changed value on the current settings, so
    /// their change events reach the open windows, and saves the files.
    /// </summary>
    public class MainSettings : Form
    {
        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };

        public MainSettings()
        {
            EditedOptions = Copy(ViewOptions.Current);
            EditedProxy = Copy(SettingsHelper<ProxySettings>.Current);

            Text = Properties.Resources.SettingsTitle;
            Font = System.Drawing.SystemFonts.MessageBoxFont;
            Size = new System.Drawing.Size(640, 560);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            AddPage(Properties.Resources.SettingsDisplay, EditedOptions.Display);
            AddPage(Properties.Resources.SettingsConfig, EditedOptions.Config);
            AddPage(Properties.Resources.SettingsEnvironment, EditedOptions.Environment);
            AddPage(Properties.Resources.SettingsConnection, EditedOptions.Connection);
            AddPage(Properties.Resources.SettingsDebug, EditedOptions.Debug);
            AddPage(Properties.Resources.SettingsProxy, EditedProxy);

            var ok = new Button { Text = Properties.Resources.OkText, DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            var cancel = new Button { Text = Properties.Resources.CancelText, DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            ok.Click += (s, e) => ApplyAndSave();
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;

            Controls.Add(_tabs);
            Controls.Add(buttons);
        }

        /// <summary>
        /// The copy of the settings that the pages edit.
        /// </summary>
        public ViewOptions EditedOptions { get; }

        /// <summary>
        /// The copy of the proxy settings that the proxy page edits.
        /// </summary>
        public ProxySettings EditedProxy { get; }

        private void AddPage(string title, object part)
        {
            var page = new TabPage(title);
            page.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = new StoredSettings(part), ToolbarVisible = false });
            _tabs.TabPages.Add(page);
        }

        /// <summary>
        /// Sets every changed value on the current settings and saves them.
        /// </summary>
        public void ApplyAndSave()
        {
            var current = ViewOptions.Current;
            CopyValues(EditedOptions.Display, current.Display);
            CopyValues(EditedOptions.Config, current.Config);
            CopyValues(EditedOptions.Environment, current.Environment);
            CopyValues(EditedOptions.Connection, current.Connection);
            CopyValues(EditedOptions.Debug, current.Debug);
            CopyValues(EditedProxy, SettingsHelper<ProxySettings>.Current);
            try
            {
                ViewOptions.Save();
                SettingsHelper<ProxySettings>.Save();
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static T Copy<T>(T options)
        {
            var serializer = XmlSerializerCache<T>.GetInstance();
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, options);
                using (var reader = new StringReader(writer.ToString()))
                {
                    return (T)serializer.Deserialize(reader);
                }
            }
        }

        /// <summary>
        /// The stored (serialized) properties whose value differs are set through their setters.
        /// </summary>
        private static void CopyValues<T>(T from, T to)
        {
            foreach (var property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(IsStoredSetting))
            {
                var value = property.GetValue(from, null);
                if (!SameValue(property.GetValue(to, null), value))
                {
                    property.SetValue(to, value, null);
                }
            }
        }

        /// <summary>
        /// A setting is a public property that is read, set and saved (session state and handlers
        /// are XmlIgnore).
        /// </summary>
        private static bool IsStoredSetting(PropertyInfo property)
        {
            return property != null && property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0 &&
                   property.GetSetMethod() != null && !property.IsDefined(typeof(XmlIgnoreAttribute), true);
        }

        /// <summary>
        /// What a page shows of its part: its stored settings, without the settings file's own
        /// members (Version, DateCreated) that a part inherits.
        /// </summary>
        private sealed class StoredSettings : CustomTypeDescriptor
        {
            private readonly object _part;

            public StoredSettings(object part) : base(TypeDescriptor.GetProvider(part).GetTypeDescriptor(part))
            {
                _part = part;
            }

            public override PropertyDescriptorCollection GetProperties() => GetProperties(null);

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                return new PropertyDescriptorCollection(base.GetProperties(attributes).Cast<PropertyDescriptor>()
                    .Where(p => IsStoredSetting(_part.GetType().GetProperty(p.Name)) && _part.GetType().BaseType?.GetProperty(p.Name) == null).ToArray());
            }

            public override object GetPropertyOwner(PropertyDescriptor pd) => _part;
        }

        /// <summary>
        /// Opens a setting made of settings (Plink) with its stored settings only; its line shows
        /// no type name.
        /// </summary>
        internal sealed class StoredSettingsConverter : ExpandableObjectConverter
        {
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) =>
                new StoredSettings(value).GetProperties(attributes);

            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) =>
                destinationType == typeof(string) ? string.Empty : base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Objects without value equality (colour schemes, lists) are the same when they store
        /// the same XML.
        /// </summary>
        private static bool SameValue(object a, object b)
        {
            if (Equals(a, b))
            {
                return true;
            }
            if (a == null || b == null || a.GetType() != b.GetType() || a.GetType().IsValueType || a is string)
            {
                return false;
            }
            var serializer = new XmlSerializer(a.GetType());
            using (var writerA = new StringWriter())
            using (var writerB = new StringWriter())
            {
                serializer.Serialize(writerA, a);
                serializer.Serialize(writerB, b);
                return writerA.ToString() == writerB.ToString();
            }
        }
    }
}
