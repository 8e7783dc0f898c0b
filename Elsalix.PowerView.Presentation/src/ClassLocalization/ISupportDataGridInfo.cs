/*
 * Lets an implementer expose one read-only DataGridInfo value.
 */
namespace Elsalix.PowerView.Presentation.ClassLocalization
{
	public interface ISupportDataGridInfo
	{
		DataGridInfo DataGridInfo { get; } 
	}
}
