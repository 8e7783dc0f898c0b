/*
 * Describes a named group of IInfoItem entries with a System.Drawing Bitmap icon.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Elsalix.PowerView.Presentation.RecordInfo
{
	public interface IInfoGroup
	{
	    string Name { get; }

	    Bitmap Icon { get; }

	    IEnumerable<IInfoItem> InfoItems { get; }
	}
}
