using System;
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Blending;
using DevExpress.XtraGrid.Frames;
using DevExpress.XtraGrid.Filter;
using DevExpress.XtraGrid.Scrolling;
using DevExpress.Utils.Serializing;
using System.ComponentModel.Design.Serialization;

namespace DevExpress.XtraGrid.Misc {
    /// <summary>
    /// Grid data controller that hides group rows whose group value prints as an empty string.
    /// </summary>
    public class MyDataController : CurrencyDataController {
	    protected override void BuildVisibleIndexes() {
		    base.BuildVisibleIndexes();
		    // Without grouping there are no group rows to hide, so the base indexes stay as they
		    // are.
		    if (GroupedColumnCount == 0) return;

		    // The indexes are copied out first because VisibleIndexes is cleared and then refilled
		    // from that copy.
		    int[] groupRows = new int[VisibleIndexes.Count];
		    VisibleIndexes.CopyTo(groupRows, 0);
		    VisibleIndexes.Clear();
		    foreach (int rowHandle in groupRows) {
			    // Data rows always stay. A null group value prints as an empty string here.
			    if (!IsGroupRowHandle(rowHandle) || Convert.ToString(GetGroupRowValue(rowHandle)) != String.Empty)
				    VisibleIndexes.Add(rowHandle);
		    }
	    }
    }
}
