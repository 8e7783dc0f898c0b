/*
 * Holds a view's display text and raises a change notification for Text on every assignment, even
 * when the value is unchanged.
 */
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.Views
{
	public class NotifyViewInfo : NotifyPropertyChangedBase, IViewInfo
	{
		private string _text = "";
		public string Text
		{
			get { return _text; }
			set
			{
				_text = value;
				OnPropertyChanged("Text");
			}
		}
	}
}
