/*
 * Assembles the text of a tooltip that lists active flags, using newline separators. Init must be
 * called before any Add method, because the buffer is created there. Calling Init again starts a
 * new empty text. Build can be called repeatedly without clearing the buffer.
 */
using System.Text;

namespace Elsalix.PowerView.Presentation.Flagging
{
    public class FlagDescriptionTooltipFormatter : IFlagDescriptionFormatter
    {
        const string Separator = "\n";

        private StringBuilder _sb;

        public void Init()
        {
            _sb = new StringBuilder();
        }

        public void AddTitle()
        {
            _sb.Append(Localization.GetString("ActiveFlags") + ":" + Separator);
        }

        public void AddElement(string element)
        {
            _sb.Append(element);
        }

        public void AddSeparator()
        {
            _sb.Append(Separator);
        }

        public string Build()
        {
            return _sb.ToString();
        }
    }
}
