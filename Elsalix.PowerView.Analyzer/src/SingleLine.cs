/*
 * Custom grid line that carries an extra, settable axis ID.
 */
using DravoTec.WinForms;

namespace Elsalix.PowerView.Analyzer {
internal class SingleLine : CustomGridLine {
	public int AxisID { get; set; }
}
}
