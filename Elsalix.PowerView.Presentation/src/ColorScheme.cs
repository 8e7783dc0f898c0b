/*
 * Derives display colors for measurement channels from a phase palette. Each phase number picks a
 * base color, and per-channel offsets then shift it for line quantities, signed quantities, fast
 * or slow qualifiers and higher harmonic orders. The static helpers add to or subtract from the
 * RGB channels and keep each result inside 0–255. The instance members read the fixed palette and
 * offset fields, so every instance gives the same colors.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
	public class ColorScheme
	{
		/// <summary>
		/// Reads always return "Default" and any assigned value is discarded.
		/// </summary>
		[XmlAttribute]
		public string Type
		{
			get { return "Default"; }
			set {}
		}


		/// <summary>
		/// Brightens only the channels that are below 255 minus gain, so a channel at or above that
		/// limit keeps its value. With gain 30 the limit is 225: 200 becomes 230 and 230 stays 230.
		/// </summary>
		public static Color GetLighterColor(Color color, int gain)
		{
			int high = 255 - gain;
			byte r = color.R;
			byte g = color.G;
			byte b = color.B;

			return Color.FromArgb(color.A, (r < high ? r + gain : r), (g < high ? g + gain : g), (b < high ? b + gain : b));
		}


		/// <summary>
		/// Each channel is floored at 0, so with gain 10 a channel of 5 becomes 0.
		/// </summary>
		public static Color GetDarkerColor(Color color, int gain)
		{
			byte r = color.R;
			byte g = color.G;
			byte b = color.B;

			return Color.FromArgb(color.A, ((r > gain) ? (r - gain) : 0), ((g > gain) ? (g - gain) : 0), ((b > gain) ? (b - gain) : 0));
		}


		/// <summary>
		/// Each channel is capped at 255 after the offset is applied and floored at 0 at the end.
		/// The result is built without alpha, so it is always opaque.
		/// </summary>
		public static Color GetOffsetColor(Color color, Color offset, bool subtract)
		{
			int R = offset.R, G = offset.G, B = offset.B;
			if (subtract)
			{
				R = -R;
				G = -G;
				B = -B;
			}

			R = color.R + R;
			if (R > 255)
			{
				R = 255;
			}
			G = color.G + G;
			if (G > 255)
			{
				G = 255;
			}
			B = color.B + B;
			if (B > 255)
			{
				B = 255;
			}

			// Near-yellow or near-white results are toned down. For example, (250,250,10) plus
			// (60,60,50) caps to (255,255,60), which this step turns into (235,235,40).
			if ((R > 240) && (G > 240))
			{
				R -= 20;
				G -= 20;
				B -= 20;
			}

			if (R < 0)
			{
				R = 0;
			}
			if (G < 0)
			{
				G = 0;
			}
			if (B < 0)
			{
				B = 0;
			}

			return Color.FromArgb(R, G, B);
		}


		public Color GetTotalsColor()
		{
			return ColorTranslator.FromHtml("#b830bd");

		}


		/// <summary>
		/// Valid phase numbers are 0 to 4. Phases 1 to 4 index the palette from zero, and phase 0
		/// maps to the fourth entry.
		/// </summary>
		public Color GetPhaseColor(int phaseNo)
		{
			if (phaseNo == 0)	// phaseless
			{
				phaseNo = 4;
			}
			phaseNo--;

			return ColorTranslator.FromHtml(phaseColors[phaseNo]);
		}


		public Color GetLineColor(int phaseNo)
		{
			return GetOffsetColor(GetPhaseColor(phaseNo), phaseOffset, true);
		}


		public Color GetColor(QuantityInfo quantityInfo)
		{
			if (quantityInfo.IsSingleHarmonic || quantityInfo.IsInterharmonic)
			{
				return GetColor(quantityInfo.PhaseNumber, quantityInfo.HarmonicNumber);
			}
			else
			{
				return GetColor(quantityInfo.QuantityType, quantityInfo.PhaseType, quantityInfo.PhaseNumber);
			}
		}


		/// <summary>
		/// Each harmonic order above 1 darkens the phase color by 10 per channel, stopping at
		/// black. Harmonic 3 applies two steps, lowering each channel by 20.
		/// </summary>
		public Color GetColor(int phaseNo, int harmNo)
		{
			var color = GetPhaseColor(phaseNo);

			while (harmNo > 1 && (color.R > 0 || color.G > 0 || color.B > 0))
			{
				color = GetDarkerColor(color, 10);
				harmNo--;
			}
			return color;
		}


		/// <summary>
		/// The base color comes from the phase type and is shifted by the sign offset and then by
		/// the qualifier offset. For example, a positive fast quantity gets both offsets added,
		/// while unsigned and unqualified quantities keep the base color.
		/// </summary>
		public Color GetColor(QuantityType quantityType, PhaseType phaseType, int p)
		{
			var baseQty = PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType);
			var sign = PQConversion.GetQuantitySign(quantityType);
			var qualifier = PQConversion.GetQualifier(quantityType);

			Color color;
			switch (phaseType)
			{
				case PhaseType.Phase:
					color = GetPhaseColor(p);
					break;

				case PhaseType.LINE:
					color = GetLineColor(p);
					break;

				case PhaseType.TOTAL:
					color = GetTotalsColor();
					break;

				default:
					color = Color.LightGray;
					break;
			}

			switch (sign)
			{
				case QuantitySign.NEGATIVE:
					color = GetOffsetColor(color, signOffset, true);
					break;

				case QuantitySign.POSITIVE:
					color = GetOffsetColor(color, signOffset, false);
					break;

				default:
					break;
			}

			switch (qualifier)
			{
				case Qualifier.FAST:
					color = GetOffsetColor(color, qualifierOffset, false);
					break;

				case Qualifier.SLOW:
					color = GetOffsetColor(color, qualifierOffset, true);
					break;

				default:
					break;
			}

			return color;
		}

		/// <summary>
		/// Entries are in phase order, so the entry for a phase is found at its phase number minus
		/// one.
		/// </summary>
		private string[] phaseColors = new string[] { "#3366cc", "#cd5c5c", "#80aa00", "#28C1BC" };
		private readonly Color qualifierOffset = Color.FromArgb(60, 60, 50);
		private readonly Color signOffset = Color.FromArgb(60, 50, 40);
		private readonly Color phaseOffset = Color.FromArgb(45, 50, 70);
		private readonly Color harmOffset = Color.FromArgb(25, 30, 40);

	}
}
