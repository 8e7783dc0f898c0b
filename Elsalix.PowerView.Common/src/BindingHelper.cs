/*
 * Starts a fluent binding chain by logging the data source and wrapping it in a new
 * BindingDataSource.
 */
using System.Windows.Forms;

namespace Elsalix.PowerView.Common {
    public class BindingHelper {
        public static BindingDataSource Bind(object dataSource) {
            Log.DebugWriteLine("BindingHelper", "Now binding data source ", dataSource.ToString());
            return new BindingDataSource(dataSource);
        }
    }
}
