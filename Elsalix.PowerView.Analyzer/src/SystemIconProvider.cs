/*
 * Maps a window type to a bitmap of the matching system icon. Warning and Info are supported; any
 * other type throws NotImplementedException when GetIcon is called, not at construction.
 */
using System;
using System.Drawing;

namespace Elsalix.PowerView.Analyzer
{
    public class SystemIconProvider : ISystemIconProvider
    {
        private readonly WindowTypeEnum _type;

        public SystemIconProvider(WindowTypeEnum type)
        {
            _type = type;
        }

        public Image GetIcon()
        {
            switch (_type)
            {
                case WindowTypeEnum.Warning:
                    return SystemIcons.Warning.ToBitmap();
                case WindowTypeEnum.Info:
                    return SystemIcons.Information.ToBitmap();
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
