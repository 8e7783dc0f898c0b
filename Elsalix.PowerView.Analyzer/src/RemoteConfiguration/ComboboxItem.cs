using System;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    /// <summary>
    /// Combobox Item.
    /// </summary>
    public class ComboboxItem
    {
        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text { get; private set; }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public object Value { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComboboxItem"/> class.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="value">The value.</param>
        public ComboboxItem(string text, object value)
        {
            // Both values are stored as given; null text shows as an empty entry, and a null value
            // is kept as null.
            Text = text;
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComboboxItem"/> class.
        /// </summary>
        /// <param name="text">The text.</param>
        public ComboboxItem(string text)
            : this(text, text) { }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // The combo box calls ToString to draw each entry, so this controls what the user
            // sees.
            return Text;
        }
    }
}
