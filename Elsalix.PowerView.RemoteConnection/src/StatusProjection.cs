/*
 * Holds fixed display values for one status: a color plus an optional image, icon, status label
 * and button text. All are set once in the constructor and read back through properties.
 */
using System.Drawing;

namespace Elsalix.PowerView.RemoteConnection
{
    public class StatusProjection : IStatusProjection
    {
        
        private readonly Color _color;
        private readonly Image _image;
        public readonly string _statusLabel;
        public readonly string _buttonText;
        private readonly Icon _icon;

        public Color Color
        {
            get { return _color; }
        }

        public Image Image
        {
            get { return _image; }
        }

        public string StatusLabel
        {
            get { return _statusLabel; }
        }

        public string ButtonText
        {
            get { return _buttonText; }
        }

        public Icon Icon
        {
            get { return _icon; }
        }

        /// <summary>
        /// Only the color is required; any argument left out stays null.
        /// </summary>
        public StatusProjection(Color color, Image img = null, Icon icon = null, string statusLabel = null, string buttonText = null)
        {
            _color = color;
            _statusLabel = statusLabel;
            _buttonText = buttonText;
            _image = img;
            _icon = icon;
        }
    }
}
