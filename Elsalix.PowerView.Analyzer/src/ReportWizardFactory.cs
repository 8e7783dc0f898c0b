using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer {
	/// <summary>
	/// Static holder in the Analyzer namespace that has no members.
	/// </summary>
	public static class ReportWizardFactory {
	}
}
