/*
 * Fluent internal contract: WithSettings and WithProperties each return the group, and GetInfo
 * yields an InfoGroup.
 */
namespace Elsalix.PowerView.Presentation.RecordInfo.Interfaces
{
	internal interface IRecordInfoGroup
	{
		IRecordInfoGroup WithSettings();

		IRecordInfoGroup WithProperties();
	
		InfoGroup GetInfo();
	}
}
