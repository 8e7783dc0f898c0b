/*
 * Declares a single parameterless Trim operation with no return value.
 */
namespace Elsalix.PowerView.Presentation.Trimming
{
	public interface IRecordTrimmer
	{
		void Trim();
	}
}
