/*
 * Immutable bundle of a menu item's group, text, image and shortcut keys, set once by the
 * constructor and returned unchanged by the read-only properties.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class LocalizedMenuInfo : ILocalizedMenuInfo
    {
        private readonly MenuGroupType _menuGroupType;
        private readonly string _menuItemText;
        private readonly Image _menuItemImage;
        private readonly Keys _shortcutKeys;

        public MenuGroupType MenuGroupType
        {
            get { return _menuGroupType; }
        }

        public string MenuItemText
        {
            get { return _menuItemText; }
        }

        public Image MenuItemImage
        {
            get { return _menuItemImage; }
        }

        public Keys ShortcutKeys
        {
            get { return _shortcutKeys; }
        }

        /// <summary>
        /// Stores the arguments as given without checks; a null text or image is kept and returned
        /// as null.
        /// </summary>
        public LocalizedMenuInfo(MenuGroupType menuGroupType, string text, Image icon, Keys keys)
        {
            _menuGroupType = menuGroupType;
            _menuItemText = text;
            _menuItemImage = icon;
            _shortcutKeys = keys;
        }

    }
}
