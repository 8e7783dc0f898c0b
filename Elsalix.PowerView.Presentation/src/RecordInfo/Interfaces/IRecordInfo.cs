/*
 * Describes a record with a settable name and custom description, read-only details text, and a
 * sequence of IInfoGroup entries.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation.RecordInfo.Interfaces
{
	public interface IRecordInfo
	{
		string Name { get; set; }

		string Details { get; }

		string CustomDescription { get; set; }

		IEnumerable<IInfoGroup> InfoGroups { get; }
	}
}
