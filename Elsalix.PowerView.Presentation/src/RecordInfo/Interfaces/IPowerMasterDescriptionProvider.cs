/*
 * Contravariant provider that produces a description string from clamp data of type T.
 */
namespace Elsalix.PowerView.Presentation.RecordInfo.Interfaces
{
	public interface IPowerMasterDescriptionProvider<in T>
	{
		string GetDescription(T clampData);
	}
}
