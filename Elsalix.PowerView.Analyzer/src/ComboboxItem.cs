/*
 * Pairs a display label with an arbitrary value, and ToString returns the label so list controls
 * show it.
 */
namespace Elsalix.PowerView.Analyzer {
public class ComboboxItem {
	public string Text { get; private set; }
	public object Value { get; private set; }

	public ComboboxItem(string text, object value) {
		Text = text;
		Value = value;
	}

	public override string ToString() {
		return Text;
	}
}
}
