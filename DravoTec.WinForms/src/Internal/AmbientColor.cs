/*
 * Holds either an explicit color or, when that color is empty, defers to the color an
 * IAmbientDisplay gives for its ElementColor.
 */
using System.Drawing;
namespace DravoTec.WinForms.Internal
{
	public struct AmbientColor
	{
		private Color m_color;
		private ElementColor m_element;

		public AmbientColor(ElementColor element)
		{
			m_element = element;
			m_color = Color.Empty;
		}

		public ElementColor Element
		{
			get
			{
				return m_element;
			}
			set
			{
				m_element = value;
			}
		}

		public bool IsFromAmbient
		{
			get
			{
				return m_color.IsEmpty;
			}
		}

		/// <summary>
		/// The explicit color wins. With no ambient display, the result is empty.
		/// </summary>
		public Color Get(IAmbientDisplay ambient)
		{
			if (!m_color.IsEmpty)
				return m_color;
			if (ambient == null)
				return Color.Empty;
			return ambient.GetElementColor(m_element);
		}

		public void Set(Color color)
		{
			m_color = color;
		}

		/// <summary>
		/// Persists only the explicit color, not Element.
		/// </summary>
		public void Serialize(string tagName, IPersistBase pers)
		{
			pers.Serialize(tagName, ref m_color);
		}
	}
}
