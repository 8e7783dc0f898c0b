/*
 * Internal contract that maps an input string both to a parsed string and to a Unit.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.RecordInfo.Interfaces
{
	internal interface ITriggerParser
	{
		string Parse(string input);
		Unit GetUnit(string input);
	}
}
