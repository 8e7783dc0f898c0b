/*
 * Supplies the color, image, icon and text pieces used to show one status.
 */
using System.Drawing;

namespace Elsalix.PowerView.RemoteConnection
{
	public interface IStatusProjection
	{
		Color Color { get; }
		Image Image { get; }
		Icon Icon { get; }
		string StatusLabel { get; }
		string ButtonText { get; }
	}
}
