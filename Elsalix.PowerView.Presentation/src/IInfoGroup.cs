/*
 * A named group of name/value info items that carries a bitmap icon.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Elsalix.PowerView.Presentation
{
    public interface IInfoGroup
    {
        string Name { get; }

        Bitmap Icon { get; }

        IEnumerable<IInfoItem> InfoItems { get; }
    }
}
