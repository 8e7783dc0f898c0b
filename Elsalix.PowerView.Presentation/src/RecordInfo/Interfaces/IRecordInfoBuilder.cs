/*
 * Declares one method that builds and returns a RecordInfo.
 */
namespace Elsalix.PowerView.Presentation.RecordInfo.Interfaces
{
	public interface IRecordInfoBuilder
	{
		RecordInfo Build();
	}
}
