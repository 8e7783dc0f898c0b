/*
 * Builds display text for chart points from format masks, and looks up localized strings.
 * BuildInfoString walks a mask one character at a time, copying plain characters and replacing
 * each percent code with a value, label, total or percentage read from the current data snapshot.
 * When no mask is given, it takes one from the gallery type or from a named mask that LookupString
 * resolves. LookupString checks the property table first and then a lazily loaded resource set.
 * The static helpers read the shared string resources for the current UI culture, and
 * CheckLicenseStatus turns license flags into a status name.
 */
using System;
using System.Text;
using System.Globalization;
using System.Threading;
using System.Resources;

using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	public partial class Chart
	{
		/// <summary>
		/// Generates an information string from a mask. Usually for internal use only.
		/// </summary>
		/// <param name="format">mask to create the string from; when null the gallery's info string or the default mask is used</param>
		/// <param name="hitType">one of HitType.</param>
		/// <param name="series">Series index.</param>
		/// <param name="point">Point index.</param>
		/// <param name="flags">flags used when formatting text items.</param>
		/// <param name="newLineText">(optional) text used instead of new line characters.</param>
		/// <returns>information string</returns>
		private string BuildInfoString(string format, HitType hitType, int series, int point, GetInfoStringFlag flags, string newLineText)
		{
			// Negative indices are clamped to 0, so a hit that carries -1 for series or point
			// still reads the first one.
			series = Math.Max(series, 0);
			point = Math.Max(point, 0);
			IData data = this.dataSnapshot;
			SeriesAttributes attributes = this.GetSeriesAttributes(series);
			Axis axisX = attributes.AxisX, axisY = attributes.AxisY;
			Gallery gallery = attributes.Gallery;
			GalleryProp galleryProp = attributes.TypeProp;
			CultureInfo culture = this.Culture;
			ValueFormat formatX = axisX.GetValueFormat(), formatY = axisY.GetValueFormat();
			// The percent format follows the Y axis decimals; for example, 2 decimals gives "N2".
			string percentFormat = "N" + formatY.Decimals.ToString(CultureInfo.InvariantCulture);

			bool useIniValues = data.YFrom.HasData && (galleryProp & GalleryProp.UseIniValues) != 0;
			bool hasX = data.X.HasData;

			if (format == null)
			{
				if ((galleryProp & GalleryProp.InfoString) != 0)
				{
					// The hit type is reused as gallery attribute flags and then widened with the
					// X and initial-value bits, so the gallery can pick a mask that fits both the
					// hit and the data present.
					GalleryAttrFlag attrFlags = (GalleryAttrFlag)hitType;
					if (hasX)
					{
						attrFlags |= GalleryAttrFlag.XData;
					}
					if (useIniValues)
					{
						attrFlags |= GalleryAttrFlag.IniData;
					}
					format = (string)attributes.GalleryType.GetAttr((int)attributes.Gallery, GalleryAttribute.InfoString, (int)attrFlags, null);
				}
				else
				{
					string maskName;
					// Percentage galleries are checked first, then initial values, then X data,
					// then between-point hits.
					if ((galleryProp & GalleryProp.Percentage) != 0)
					{
						maskName = "Mask.Percentage";
					}
					else if (useIniValues)
					{
						maskName = "Mask.Ini";
					}
					else if (hasX)
					{
						maskName = "Mask.XY";
					}
					else if (hitType == HitType.Between)
					{
						maskName = "Mask.Between";
					}
					else
					{
						maskName = "Mask.Default";
					}
					format = this.LookupString(maskName);
				}
			}

			object seriesPaint = attributes.GalleryType.GetAttr((int)attributes.Gallery, GalleryAttribute.NumSeriesPaint, null, null);
			// Series are grouped by the gallery's series-paint count, or by its required series
			// when it reports none; digit selectors index within such a group.
			int seriesPerGroup = seriesPaint == null ? attributes.RequiredSeries : (int)seriesPaint;

			// Totals are computed lazily and cached for the whole mask. The point total is fetched
			// once, and the series total is refetched whenever the selected series changes.
			double seriesTotal = Hidden, pointTotal = Hidden;
			int totalSeries = -1;
			double seriesMin, seriesMax, pointMin, pointMax;
			int valueOffset = 0, xOffset = 0, iniOffset = 0, legendOffset = 0, keyLegendOffset = 0;
			int length = format.Length;
			bool multiGallery = this.globalAttributes.HasMultiFlag(MultiFlag.Gallery);
			int pointCount = data.Points;
			int firstSeries = -1;
			int baseSeries = series;
			StringBuilder sb = new StringBuilder(128);

			int pos = 0;
			while (pos < length)
			{
				bool skipSeparators = false;
				char c = format[pos];

				if (c != '%')
				{
					if (newLineText != null && c == '\n')
					{
						sb.Append(newLineText);
					}
					else
					{
						sb.Append(c);
					}
				}
				else
				{
					pos++;
					c = pos < length ? format[pos] : '\0';

					// A percent sign followed by a decimal or lowercase hex digit is not a code,
					// and the default case below writes it back literally.
					bool isHexDigit = (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f');
					series = baseSeries;

					// a digit after the mask selects a series of the same group
					if (!isHexDigit && pos + 1 < length && char.IsDigit(format[pos + 1]))
					{
						if (firstSeries == -1)
						{
							if (!multiGallery)
							{
								// Without mixed galleries the group starts at a multiple of the
								// group size; for example, with 3 series per group, series 4 gives
								// first series 3.
								firstSeries = series / seriesPerGroup * seriesPerGroup;
							}
							else
							{
								firstSeries = series;
								// With mixed galleries the group instead runs back over
								// neighbouring series that share this gallery.
								while (firstSeries > 0 && this.GetSeriesAttributes(firstSeries - 1).Gallery == gallery)
								{
									firstSeries--;
								}
							}
						}

						// The digit is 1-based. With first series 3, "%v2" reads series 4, and a
						// digit past the group size ends the output there. Selecting a series
						// resets every repeat offset.
						int selected = format[pos + 1] - '1';
						pos++;
						if (selected >= seriesPerGroup)
						{
							return sb.ToString();
						}

						series = firstSeries + selected;
						valueOffset = 0;
						xOffset = 0;
						iniOffset = 0;
						legendOffset = 0;
						keyLegendOffset = 0;
					}

					string text = null;
					double value = Hidden;
					ValueFormat valueFormat = formatY;
					bool isText = false;
					ILabelCollection labels;

					switch (c)
					{
						case '%':
							sb.Append('%');
							break;

						case 'L':
							if (this.pointAttributes != null)
							{
								// The series-specific label wins; a label stored for series -1 is
								// used for the point when the series has none.
								PointAttributes pointAttr = this.pointAttributes.GetAttributes(series, point);
								if (pointAttr != null)
								{
									text = pointAttr.Text;
								}
								if (text == null)
								{
									pointAttr = this.pointAttributes.GetAttributes(-1, point);
									if (pointAttr != null)
									{
										text = pointAttr.Text;
									}
								}
							}
							isText = true;
							break;

						case 'N':
							sb.Append(point);
							break;

						case 'S':
							sb.Append(series);
							break;

						case 'P':
						case 'T':
							if (DataValues.IsHiddenValue(pointTotal))
							{
								pointTotal = data.GetPointTotal(point, out pointMin, out pointMax);
							}
							if (c == 'T')
							{
								value = pointTotal;
							}
							else
							{
								// A zero total gives 0 percent instead of a division by zero.
								double percent = pointTotal == 0d ? 0d : data.Y[series, point] / pointTotal * 100d;
								sb.Append(percent.ToString(percentFormat, culture));
							}
							break;

						case 'i':
							if (useIniValues)
							{
								// Each repeated code reads the next point, wrapping at the point
								// count; with 5 points and point 4, a second "%i" reads point 0.
								value = data.YFrom[series, (point + iniOffset) % pointCount] / axisY.ScaleUnit;
								iniOffset++;
							}
							break;

						case 'k':
							isText = true;
							labels = data.GetValuesLegend(true);
							if (labels != null)
							{
								// The key legend and the plain legend keep separate offsets, so
								// "%k" and "%l" advance independently.
								text = labels[(point + keyLegendOffset) % pointCount];
							}
							keyLegendOffset++;
							break;

						case 'l':
							isText = true;
							labels = data.GetValuesLegend(false);
							if (labels != null)
							{
								text = labels[(point + legendOffset) % pointCount];
							}
							legendOffset++;
							break;

						case 'p':
						case 't':
							// The cache key is the series, because a digit selector can switch
							// series partway through the mask.
							if (DataValues.IsHiddenValue(seriesTotal) || totalSeries != series)
							{
								seriesTotal = data.GetSeriesTotal(series, out seriesMin, out seriesMax);
								totalSeries = series;
							}
							if (c == 't')
							{
								value = seriesTotal;
							}
							else
							{
								double percent = seriesTotal == 0d ? 0d : data.Y[series, point] / seriesTotal * 100d;
								sb.Append(percent.ToString(percentFormat, culture));
							}
							break;

						case 's':
							isText = true;
							labels = data.GetSeriesAttributes();
							if (labels != null)
							{
								text = labels[series];
							}
							break;

						case 'v':
							// Like 'i', 'k', 'l' and 'x', this offset wraps at the point
							// count.
							value = data.Y[series, (point + valueOffset) % pointCount] / axisY.ScaleUnit;
							valueOffset++;
							break;

						case 'x':
							if (hasX)
							{
								// X values are formatted with the X axis format instead of the Y
								// format.
								value = data.X[series, (point + xOffset) % pointCount] / axisX.ScaleUnit;
								valueFormat = formatX;
								xOffset++;
							}
							break;

						default:
							if (isHexDigit)
							{
								sb.Append('%');
								// Stepping back makes the digit be copied as a plain character on
								// the next pass, so "%5" stays "%5".
								pos--;
							}
							break;
					}

					if (isText)
					{
						if (!string.IsNullOrEmpty(text))
						{
							sb.Append(PersistenceHelper.FormatText(culture, text, flags));
						}
						else
						{
							// An empty label also drops the newlines, spaces and hyphens that
							// follow, so no stray separator is left behind.
							skipSeparators = true;
						}
					}
					else if (!DataValues.IsHiddenValue(value))
					{
						// Hidden values produce no text at all.
						sb.Append(valueFormat.FormatNumber(value));
					}
				}

				pos++;

				if (skipSeparators)
				{
					while (pos < length)
					{
						char next = format[pos];
						if (next != '\n' && next != ' ' && next != '-')
						{
							break;
						}
						pos++;
					}
				}
			}

			return sb.ToString();
		}

		internal string CheckLicenseStatus(out string licenseCode)
		{
			licenseCode = null;
			LicenseFlags licenseFlags = this.license.RequestedFlags;
			int code = (int)licenseFlags;

			// An expired license takes precedence and reports no code.
			if ((licenseFlags & LicenseFlags.Expired) != 0)
			{
				return "LicExpired";
			}

			if ((licenseFlags & LicenseFlags.Invalid) != 0)
			{
				// The code is the raw flag value in hexadecimal; for example, 26 becomes "1A".
				licenseCode = code.ToString("X", Culture);
				return "LicInvalid";
			}

			licenseCode = code.ToString("X", Culture);
			return "LicError";
		}

		#region utilities
		internal static string GetResourceString(string name)
		{
			// Each call opens the resource set for the current UI culture, reads one string and
			// closes the set again.
			ResourceManager manager = CreateResourceManager("CfxStrings", null);
			ResourceSet set = manager.GetResourceSet(System.Threading.Thread.CurrentThread.CurrentUICulture, true, true);
			string text = set.GetString(name);

			set.Close();

			return text;
		}

		internal static string FormatResource(string name, params object[] args)
		{
			string format = GetResourceString(name);

			// Arguments are formatted with the current culture, while the text itself comes from
			// the UI culture.
			return String.Format(System.Threading.Thread.CurrentThread.CurrentCulture, format, args);
		}
		#endregion

		private string LookupString(string name)
		{
			string text = null;

			// Strings in the property table override the resource strings for the same name.
			if (propertyTable != null)
			{
				text = (string)propertyTable[name];
			}

			if (text != null)
			{
				return text;
			}

			// The resource set is created on first use, so it is only loaded when a name is
			// missing from the table.
			if (resourceSet2 == null)
			{
				this.EnsureResourceSet();
			}

			return resourceSet2.GetString(name);
		}
	}
}
