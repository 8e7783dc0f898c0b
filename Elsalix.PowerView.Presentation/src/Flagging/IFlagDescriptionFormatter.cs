/*
 * Declares builder-style steps that add a title, elements and separators, with Build returning the
 * finished string.
 */
namespace Elsalix.PowerView.Presentation.Flagging
{
	public interface IFlagDescriptionFormatter
	{
		void Init();
		void AddTitle();
		void AddElement(string element);
		void AddSeparator();
		string Build();
	}
}
