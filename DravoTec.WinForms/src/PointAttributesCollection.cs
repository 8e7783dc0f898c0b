// The attributes set on single points, for one series or for all series (series -1).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	/// <summary>
	/// Per-point attributes. An entry for series -1 applies to the point in every series; an
	/// entry for a series applies to that series only and wins over the shared one.
	/// </summary>
	public sealed class PointAttributesCollection : IPersistable, IDisposable, System.Collections.ICollection
	{
		private readonly Dictionary<long, PointAttributes> items = new Dictionary<long, PointAttributes>();
		private IAmbient ambient;

		public PointAttributesCollection()
		{
		}

		internal PointAttributesCollection(IAmbient ambient)
		{
			this.ambient = ambient;
		}

		private static long Key(int series, int point)
		{
			return ((long)series << 32) | (uint)point;
		}

		public int Count
		{
			get { return items.Count; }
		}

		/// <summary>The attributes of a point in every series, created when first asked for.</summary>
		[System.Runtime.CompilerServices.IndexerName("Attributes")]
		public PointAttributes this[int point]
		{
			get { return GetOrCreateAttributes(-1, point); }
		}

		/// <summary>The attributes of a point of one series (or -1 for all), created when first asked for.</summary>
		[System.Runtime.CompilerServices.IndexerName("Attributes")]
		public PointAttributes this[int series, int point]
		{
			get { return GetOrCreateAttributes(series, point); }
			set
			{
				if (value == null)
					items.Remove(Key(series, point));
				else
					items[Key(series, point)] = value;
				Repaint();
			}
		}

		/// <summary>The attributes of series and point, created when missing.</summary>
		internal PointAttributes GetOrCreateAttributes(int series, int point)
		{
			PointAttributes result;
			if (!items.TryGetValue(Key(series, point), out result))
			{
				result = new PointAttributes(ambient);
				result.Series = series;
				result.Point = point;
				items[Key(series, point)] = result;
			}
			return result;
		}

		/// <summary>The attributes set exactly for series and point, or null.</summary>
		internal PointAttributes GetAttributes(int series, int point)
		{
			PointAttributes result;
			items.TryGetValue(Key(series, point), out result);
			return result;
		}

		/// <summary>The attributes that apply to the point: those of its series, else those of all series.</summary>
		internal PointAttributes GetPointAttributes(int series, int point)
		{
			return GetAttributes(series, point) ?? GetAttributes(-1, point);
		}

		internal object Item(int series, int point)
		{
			return GetAttributes(series, point);
		}

		/// <summary>Writes the point's attributes into attributes: shared ones first, then the series' own.</summary>
		internal bool ApplyAttributes(int series, int point, AttributesBase attributes)
		{
			bool applied = false;
			PointAttributes shared = GetAttributes(-1, point);
			if (shared != null)
				applied |= shared.Apply(attributes);
			PointAttributes own = series >= 0 ? GetAttributes(series, point) : null;
			if (own != null)
				applied |= own.Apply(attributes);
			return applied;
		}

		internal bool SelectPoint(int series, int point, AttributesBase attributes)
		{
			bool applied = ApplyAttributes(series, point, attributes);
			// The attributes set are marked as varying, so the painter makes the point's brushes and pens.
			attributes.multiMask |= attributes.multiMaskSet;
			return applied;
		}

		internal void RemoveAttributeFromAll(AttributeCode code)
		{
			foreach (PointAttributes attributes in items.Values)
				attributes.RemoveAttribute(code);
			Repaint();
		}

		void IDisposable.Dispose()
		{
			items.Clear();
		}

		void System.Collections.ICollection.CopyTo(Array array, int index)
		{
			((System.Collections.ICollection)new List<PointAttributes>(items.Values)).CopyTo(array, index);
		}

		bool System.Collections.ICollection.IsSynchronized
		{
			get { return false; }
		}

		object System.Collections.ICollection.SyncRoot
		{
			get { return items; }
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return items.Values.GetEnumerator();
		}

		public void Clear()
		{
			items.Clear();
			Repaint();
		}

		private void Repaint()
		{
			if (ambient != null)
				ambient.InvalidateComponents(RepaintFlags.Legend | RepaintFlags.Paint);
		}

		void IPersistable.Serialize(bool saving, IPersistBase persist)
		{
			int count = items.Count;
			persist.Serialize("Count", ref count, 0);
			List<PointAttributes> list = new List<PointAttributes>(items.Values);
			for (int i = 0; i < count; i++)
			{
				PointAttributes attributes = saving ? list[i] : new PointAttributes(ambient);
				int series = attributes.Series, point = attributes.Point;
				string prefix = "P" + i.ToString(System.Globalization.CultureInfo.InvariantCulture);
				persist.Serialize(prefix + "Series", ref series, -1);
				persist.Serialize(prefix + "Point", ref point, -1);
				persist.Serialize(prefix, attributes, "PointAttributes", ObjFlags.Existing);
				if (!saving)
				{
					attributes.Series = series;
					attributes.Point = point;
					items[Key(series, point)] = attributes;
				}
			}
		}
	}
}
