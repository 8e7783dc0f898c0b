using DravoTec.WinForms.Internal;
using System;
using System.ComponentModel;
using DravoTec.WinForms;
using DravoTec.WinForms.Adornments;
using System.Globalization;
using System.ComponentModel.Design;

namespace DravoTec.WinForms {
	/// <summary>
	/// The AxisX class represents an axis situated parallel to the horizontal (X) axis.
	/// The AxisX class extends the <see cref="Axis">Axis class</see>
	/// <seealso cref="System.ComponentModel.TypeConverterAttribute"/>
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class AxisX : Axis {

		public AxisX() : this(false) {
		}

		internal AxisX(bool userScaling) : base(false,userScaling){
		}

		public override string ToString() {
			// Index 0 is the main axis and index 1 the secondary one; later axes are shown
			// one-based, so index 2 reads "X Axis #3".
			if (Index == 0) {
				return "Main X Axis";
			} else if (Index == 1) {
				return "Secondary X Axis";
			} else {
				return String.Format(System.Globalization.CultureInfo.InvariantCulture,"X Axis #{0}",Index+1);
			}
		}
	}
}
