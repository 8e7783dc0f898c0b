/*
 * Internal contract that creates one InfoGroup of properties.
 */
namespace Elsalix.PowerView.Presentation.RecordInfo.Interfaces
{
	internal interface ISpecificPropertiesBuilder
	{
		InfoGroup CreateProperties();
	}
}
