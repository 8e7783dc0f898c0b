/*
 * Immutable pair of a result and an error; nothing in the type checks which of the two is set.
 */
namespace Elsalix.PowerView.Instrument
{
	public class SimpleResult<Tres, Terr>
	{
		private readonly Tres _result;

		private readonly Terr _error;

		public Tres Result => _result;

		public Terr Error => _error;

		public SimpleResult(Tres result, Terr error)
		{
			_error = error;
			_result = result;
		}
	}
}
