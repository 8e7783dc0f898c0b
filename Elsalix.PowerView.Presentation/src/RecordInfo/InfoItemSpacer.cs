/*
 * Placeholder item with no content: reading Name or Value throws NotSupportedException, so code
 * that reads items must check the type first.
 */
using System;

namespace Elsalix.PowerView.Presentation.RecordInfo
{
    public class InfoItemSpacer : IInfoItem
    {
        public string Name => throw new NotSupportedException();

        public string Value => throw new NotSupportedException();

        public bool IsClampDescription => false;
    }
}
