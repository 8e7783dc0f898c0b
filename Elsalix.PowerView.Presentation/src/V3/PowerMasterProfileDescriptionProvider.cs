/*
 * Maps a profile code to its localized profile name: "0", "1" and "2" each have a name, and any
 * other string, including null, gives null.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.V3
{
	/// <summary>
	/// Abstraction of power master profile description provider
	/// </summary>
	public class PowerMasterProfileDescriptionProvider : IPowerMasterDescriptionProvider<string>
	{
		public string GetDescription(string profile)
		{
			switch (profile)
			{
				case "0":
					return Localization.GetString("ProfileStandard");
				case "1":
					return Localization.GetString("ProfileValvatec");
				case "2":
					return Localization.GetString("ProfileLimited");
			}
			return null;
		}
	}
}
