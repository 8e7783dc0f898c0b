/*
 * Converts between DravoTec point-label alignment, held as separate horizontal and vertical
 * StringAlignment values, and the wrapper's single combined LabelAlign flags. Two static tables,
 * filled once in the static constructor, map each StringAlignment to its horizontal and vertical
 * LabelAlign flag, and both directions use them.
 */
using System.Collections;
using FX= DravoTec.WinForms;
using System.Drawing;

namespace SysaVo.DravoTec.Wrapper.Internal
{
	/// <summary>
	/// Summary description for AlignmentConverter.
	/// </summary>
	public class AlignmentConverter
	{
		static private Hashtable m_hashAlignment;
		static private Hashtable m_hashLineAlignment;

		static AlignmentConverter()
		{
			m_hashAlignment = new Hashtable();
			m_hashAlignment[StringAlignment.Center] = LabelAlign.Center;
			// Near maps to Left and Far to Right, and GetAlignment reverses the same tables, so a
			// round trip keeps the value.
			m_hashAlignment[StringAlignment.Near] = LabelAlign.Left;
			m_hashAlignment[StringAlignment.Far] = LabelAlign.Right;
			
			m_hashLineAlignment = new Hashtable();
			m_hashLineAlignment[StringAlignment.Center] = LabelAlign.VCenter;
			m_hashLineAlignment[StringAlignment.Far] = LabelAlign.Bottom;
			m_hashLineAlignment[StringAlignment.Near] = LabelAlign.Top;
		}

		static StringAlignment GetAlignment(LabelAlign align, Hashtable hash)
		{
			StringAlignment sa = StringAlignment.Near;

			foreach(DictionaryEntry de in hash)
			{
				// An entry matches when all its flag bits are present in align; a later match
				// overwrites an earlier one, and with no match Near is kept.
				if (((LabelAlign)de.Value & align)==(LabelAlign)de.Value)
				{
					sa = (StringAlignment)de.Key;
				}
			}

			return sa;
		}

		static public LabelAlign GetPointLabelAlign(FX.PointLabelAttributes attributes)
		{
			// Every StringAlignment value has an entry, so both lookups find a flag; for example,
			// Far horizontal and Near vertical give Right | Top.
			LabelAlign align = (LabelAlign)m_hashAlignment[attributes.Alignment];
			align |= (LabelAlign)m_hashLineAlignment[attributes.LineAlignment];

			return align;
		}

		static public void SetPointLabelAlign(FX.PointLabelAttributes attributes, LabelAlign align)
		{
			attributes.Alignment = GetAlignment(align, m_hashAlignment);
			attributes.LineAlignment = GetAlignment(align, m_hashLineAlignment);
		}
	}
}
