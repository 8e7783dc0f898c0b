// Stand-in for DevExpress (not served by any registry): the look-and-feel calls the project makes, kept as plain settings.
using System;
using System.ComponentModel;

namespace DevExpress.LookAndFeel
{
    /// <summary>A named skin; the stand-in controls keep the WinForms system look whatever the name.</summary>
    public sealed class SkinStyle
    {
        public static readonly SkinStyle VisualStudio2013Light = new SkinStyle("Visual Studio 2013 Light");

        public SkinStyle(string skinName) { SkinName = skinName; }

        public string SkinName { get; }

        public override string ToString() { return SkinName; }
    }

    /// <summary>The skin choice of one control, or of the whole program through <see cref="Default"/>.</summary>
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel(null);

        private readonly UserLookAndFeel _parent;
        private string _skinName;

        public UserLookAndFeel(UserLookAndFeel parent) { _parent = parent; }

        public bool UseDefaultLookAndFeel { get; set; } = true;

        public string SkinName
        {
            get
            {
                if (_skinName == null && UseDefaultLookAndFeel && _parent != null) return _parent.SkinName;
                return _skinName ?? SkinStyle.VisualStudio2013Light.SkinName;
            }
            set { SetSkinStyle(value); }
        }

        public bool UseWindowsXPTheme { get; set; }

        public event EventHandler StyleChanged;

        public void SetSkinStyle(SkinStyle skin) { SetSkinStyle(skin.SkinName); }

        public void SetSkinStyle(string skinName)
        {
            _skinName = skinName;
            StyleChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Designer component that holds the program-wide look and feel.</summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(IContainer container) { container?.Add(this); }

        public UserLookAndFeel LookAndFeel { get { return UserLookAndFeel.Default; } }
    }
}
