/*
 * Declares one method returning an IHierarchicalTable's column headers as a list of strings.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation
{
	public interface IHierarchicalHeadersFormatter
	{
		IList<string> GetColumnHeadersAsOneString(Elsalix.PowerView.Common.IHierarchicalTable table);
	}
}
