/*
 * Holds the axes of one direction. The subclass creates the main axis at construction, and it
 * stays pinned to slot 0: RemoveAt ignores index 0, Clear keeps that axis, and adding an axis
 * whose Index is 0 overwrites the slot instead of appending. Layout, painting and hit testing walk
 * the axes in collection order. The IListPersist members map persisted items to a single integer
 * index.
 */
using System;
using System.Drawing;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.Adornments;

namespace DravoTec.WinForms {
	/// <summary>
	/// Abstract base class for <see cref="AxisXCollection"/> and <see cref="AxisYCollection"/>.
	/// </summary>
	public abstract class AxisCollection : RequiresAmbientCollection, IListPersist {

		internal AxisCollection(IAmbient amb) : base(amb, true, RepaintFlags.Graphics | RepaintFlags.Axes) {
			Axis mainAxis = NewMainAxis();
			Add(mainAxis);
		}

		protected abstract Axis NewMainAxis();

		int IListPersist.GetIndexes(out string[] indexProperties) {
			indexProperties = new string[] { "index" };
			return 1;
		}

		void IListPersist.SetItem(int[] indexes,object item) {
			Add((Axis)item);
		}

		/// <summary>
		/// A null item maps to index 0.
		/// </summary>
		void IListPersist.EnumeratedItemToIndex(object enumeratedValue,out int[] indexes,out object item) {
			if (enumeratedValue != null) {
				indexes = new int[1] { ((Axis)enumeratedValue).Index };
				item = enumeratedValue;
			} else {
				indexes = new int[1];
				item = enumeratedValue;
			}
		}

		/// <summary>
		/// An index at or past Count appends one new item before the lookup.
		/// </summary>
		object IListPersist.ItemFromIndex(int[] indexes) {
			int index = indexes[0];
			if (index >= Count) {
				base.Add(NewItem());
			}
			return this[index];
		}
		
		/// <summary>
		/// Each axis lays itself out inside the rectangle left by the axes before it, so collection
		/// order decides which axis sits outermost. The remaining area is then copied back into
		/// resize.
		/// </summary>
		internal void LayoutAxes(ScaleInfoBase scaleInfo,IGraphicsEx graphics,RepaintFlags repaintFlags,ref Rectangle resize) {
			Rectangle pParentRect = resize;
			foreach(Axis axis in this) {
				axis.DrawAxis(scaleInfo,graphics,ref pParentRect,repaintFlags);
			}
			PersistenceHelper.Assign(out resize,ref pParentRect);
		}

		/// <summary>
		/// The flags that each axis reports are OR-ed into one result.
		/// </summary>
		internal AxisPaint PaintAxes(MarkerPainter g,Rectangle[] resize,AxisPaint axisPaint) {
			AxisPaint bAxisPaint = AxisPaint.None;
			RepaintFlags drp = RepaintFlags.None;
			foreach (Axis pAxis in this) {
				AxisSection pSection;
				bAxisPaint |= pAxis.PaintAxis(g, resize, ref drp, axisPaint, out pSection);
			}
			return bAxisPaint;
		}

		internal void UpdateAxes(MarkerPainter painter) {
			foreach (Axis axis in this) {
				axis.PaintSections(painter);
			}
		}

		/// <summary>
		/// The first hit in collection order wins where axes overlap.
		/// </summary>
		internal IUIObject FindAxisObjectAt(MarkerPainter g,Rectangle[] resize,int x,int y,bool strict) {
			IUIObject pRet = null;
			RepaintFlags drf = RepaintFlags.None;
			foreach (Axis pAxis in this) {
				pRet = pAxis.HitTest(g, x, y, resize, ref drf, strict);
				if (pRet != null) {
					return pRet;
				}
			}
			return null;
		}

		public override void RemoveAt(int index) {
			if (index != 0) {
				base.RemoveAt(index);
				return;
			}
		}

		protected void Add(Axis axis) {
			if (axis.Index != 0) {
				base.Add(axis);
				return;
			}
			this[0] = axis;
		}

		public override void Clear() {
			object axisY = this[0];
			base.Clear();
			base.Add(axisY);
		}

		/// <summary>
		/// The new axis inherits the old axis's position, and the ambient is told of the swap.
		/// </summary>
		internal void ReplaceAxis(int index,Axis axis) {
			if (index >= Count) throw new ArgumentOutOfRangeException("index");
			if (axis ==  null) throw new ArgumentNullException();
			Axis oldAxis = (Axis)this[index];
			this[index] = axis;
			axis.Position = oldAxis.Position;
			this.Ambient.ReplaceAxis(oldAxis,axis);
		}
	}
}
