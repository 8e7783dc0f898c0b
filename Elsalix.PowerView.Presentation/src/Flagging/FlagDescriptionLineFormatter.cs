/*
 * Joins flag descriptions into a single comma-separated line with no title, and uses a localized
 * empty-entry text when no element was added.
 */
using System.Text;

namespace Elsalix.PowerView.Presentation.Flagging
{
    public class FlagDescriptionLineFormatter : IFlagDescriptionFormatter
    {
        private StringBuilder _sb = new StringBuilder();

        private bool _addSeparator;

        public void Init()
        {
            _sb = new StringBuilder();
            _addSeparator = false;
        }

        public void AddTitle()
        {
        }

        public void AddElement(string element)
        {
            // A separator is written only when another element follows, so a trailing separator
            // request leaves no trailing comma; for example, A, separator, B, separator gives "A,
            // B".
            if(_addSeparator)
            {
                _addSeparator = false;
                _sb.Append(", ");
            }

            _sb.Append(element);
        }

        public void AddSeparator()
        {
            _addSeparator = true;
        }

        public string Build()
        {
            if (_sb.Length == 0)
                _sb.Append(Localization.GetString("EmptyRmsTableEntry"));

            return _sb.ToString();
        }
    }
}
