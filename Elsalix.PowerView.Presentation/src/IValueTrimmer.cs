/*
 * Declares one mapping from a double to a trimmed double.
 */
namespace Elsalix.PowerView.Presentation
{
	public interface IValueTrimmer
	{
		double Trim(double value);
	}
}
