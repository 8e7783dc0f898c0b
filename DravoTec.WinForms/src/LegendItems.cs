// Legend entries added by the user, and the attributes of the legend's groups of entries (series, axis values, conditions).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	/// <summary>An entry of the legend box that is not tied to data: a marker and a text.</summary>
	public class CustomLegendItem : PointAttributes, IPersistable, ILegendBoxItem
	{
		private bool showLine;

		public CustomLegendItem()
		{
		}

		/// <summary>The attributes the entry is drawn with.</summary>
		public PointAttributes Attributes
		{
			get { return this; }
			set
			{
				foreach (AttributeCode code in new System.Collections.Generic.List<AttributeCode>(value.SetAttributes()))
					SetAttribute(code, value.GetValue(code));
			}
		}

		[DefaultValue(false)]
		public bool ShowLine
		{
			get { return showLine; }
			set { showLine = value; RequestRepaint(RepaintFlags.Legend | RepaintFlags.Paint); }
		}

		void IPersistable.Serialize(bool saving, IPersistBase persist)
		{
			SerializeAttributes(saving, persist);
			persist.Serialize("ShowLine", ref showLine, false);
		}
	}

	/// <summary>The custom entries of a legend box.</summary>
	public sealed class CustomLegendItemCollection : RequiresAmbientCollection, IRequiresAmbient
	{
		public CustomLegendItemCollection() : this(null)
		{
		}

		internal CustomLegendItemCollection(IAmbient ambient) : base(ambient, true, RepaintFlags.Legend | RepaintFlags.Layout | RepaintFlags.Paint)
		{
		}

		void IRequiresAmbient.SetAmbient(IAmbient ambient)
		{
			SetAmbient(ambient);
		}

		protected override object NewItem()
		{
			return new CustomLegendItem();
		}

		public new CustomLegendItem this[int index]
		{
			get { return (CustomLegendItem)base[index]; }
		}

		public void Add(CustomLegendItem item)
		{
			base.Add(item);
		}
	}

	/// <summary>How one group of legend entries is shown: visible, reversed, text colour and style.</summary>
	public sealed class LegendItemAttributes : IPersistable
	{
		private ILegendItemCollection items;
		private bool visible = true;
		private bool inverted;
		private Color textColor = Color.Empty;
		private FontStyle fontStyle = FontStyle.Regular;
		private int sortOrder;

		public LegendItemAttributes()
		{
		}

		internal LegendItemAttributes(ILegendItemCollection items)
		{
			this.items = items;
		}

		internal ILegendItemCollection Items
		{
			get { return items; }
		}

		[DefaultValue(true)]
		public bool Visible { get { return visible; } set { visible = value; } }

		[DefaultValue(false)]
		public bool Inverted { get { return inverted; } set { inverted = value; } }

		public Color TextColor { get { return textColor; } set { textColor = value; } }

		[DefaultValue(FontStyle.Regular)]
		public FontStyle FontStyle { get { return fontStyle; } set { fontStyle = value; } }

		/// <summary>Where the group is listed: lower values come first.</summary>
		[DefaultValue(0)]
		public int SortOrder { get { return sortOrder; } set { sortOrder = value; } }

		void IPersistable.Serialize(bool saving, IPersistBase persist)
		{
			persist.Serialize("Visible", ref visible, true);
			persist.Serialize("Inverted", ref inverted, false);
			persist.Serialize("TextColor", ref textColor);
			fontStyle = (FontStyle)persist.Serialize("FontStyle", fontStyle, FontStyle.Regular);
			persist.Serialize("SortOrder", ref sortOrder, 0);
		}
	}

	/// <summary>The attributes of the legend's groups, one per group of entries (series, axis, conditions).</summary>
	public sealed class LegendItemAttributesCollection : IRequiresAmbient
	{
		private readonly Hashtable items = new Hashtable();
		private IAmbient ambient;

		public LegendItemAttributesCollection()
		{
		}

		internal LegendItemAttributesCollection(IAmbient ambient)
		{
			this.ambient = ambient;
		}

		void IRequiresAmbient.SetAmbient(IAmbient ambient)
		{
			this.ambient = ambient;
		}

		/// <summary>The attributes of a group, created when first asked for.</summary>
		public LegendItemAttributes this[ILegendItemCollection items]
		{
			get
			{
				LegendItemAttributes attributes = FindItem(items);
				if (attributes == null)
				{
					attributes = new LegendItemAttributes(items);
					this.items[items] = attributes;
				}
				return attributes;
			}
		}

		/// <summary>The attributes set for a group, or null.</summary>
		internal LegendItemAttributes FindItem(ILegendItemCollection items)
		{
			return items == null ? null : (LegendItemAttributes)this.items[items];
		}

		/// <summary>The attributes of one entry of a group (the group's own ones).</summary>
		internal LegendItemAttributes FindItem(ILegendItemCollection items, int index)
		{
			return FindItem(items);
		}

		/// <summary>Orders groups by their sort order.</summary>
		internal IComparer GetComparer()
		{
			return new SortOrderComparer(this);
		}

		private sealed class SortOrderComparer : IComparer
		{
			private readonly LegendItemAttributesCollection owner;

			public SortOrderComparer(LegendItemAttributesCollection owner)
			{
				this.owner = owner;
			}

			public int Compare(object x, object y)
			{
				LegendItemAttributes ax = owner.FindItem(x as ILegendItemCollection), ay = owner.FindItem(y as ILegendItemCollection);
				return (ax == null ? 0 : ax.SortOrder).CompareTo(ay == null ? 0 : ay.SortOrder);
			}
		}
	}
}
