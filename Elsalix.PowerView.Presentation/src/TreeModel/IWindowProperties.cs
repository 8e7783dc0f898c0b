/*
 * Describes windows over a float array: their count, then each window's offset and length by
 * window number.
 */
namespace Elsalix.PowerView.Presentation.TreeModel
{
	public interface IWindowProperties
	{
		int GetNumberOfWindows(float[] source);
		int GetWindowOffset(int windowNo);
		int GetWindowLength(int windowNo);
	}
}
