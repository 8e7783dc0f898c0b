using DravoTec.WinForms.Internal;
using System;
using System.ComponentModel;
using DravoTec.WinForms;
using DravoTec.WinForms.Adornments;
using System.Globalization;
using System.ComponentModel.Design;

namespace DravoTec.WinForms {
	/// <summary>
	/// The AxisY class represents an axis situated parallel to the vertical (Y) axis.
	/// The AxisY class extends the <see cref="Axis">Axis class</see>
	/// <seealso cref="System.ComponentModel.TypeConverterAttribute"/>
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class AxisY : Axis {
		internal AxisY(bool userScaling) : base(true,userScaling){
		}

		public AxisY() : this(false) {
		}

		/// <summary>
		/// The index is set after construction through the IRequiresIndex interface.
		/// </summary>
		public AxisY(int index) : this(false) {
			((IRequiresIndex)this).SetIndex(index);
		}

		Pane m_pane;

		internal override Pane GetPane() {
			return m_pane;
		}

		public override string ToString() {
			// Index 0 is the main axis and index 1 the secondary one; later axes are shown
			// one-based, so index 3 reads "Y Axis #4".
			if (Index == 0) {
				return "Main Y Axis";			
			} else if (Index == 1) {
				return "Secondary Y Axis";
			} else {
				return String.Format(System.Globalization.CultureInfo.InvariantCulture,"Y Axis #{0}",Index+1);
			}
		}

		/// <summary>
		/// Hidden from the designer and serialization; the pane is assigned only through SetPane.
		/// </summary>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Pane Pane {
			get {
				return m_pane;
			}
		}

		internal void SetPane(Pane pane) {
			m_pane = pane;
		}
	}
}
