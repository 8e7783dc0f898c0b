/*
 * Loads a chart color palette from a binary .pal resource and answers color lookups for series and
 * chart elements. A .pal blob holds 49 RGB triples followed by named sub-palettes, each carrying
 * 16 series indices and 28 element indices into those colors. Load resolves a name to a blob
 * through FindResource, and LoadInternal picks the matching sub-palette. Persistence stores either
 * the name, reloaded on read, or the raw arrays when the User flag is set.
 */
using System;
using System.Globalization;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Resources;
using System.Reflection;

namespace DravoTec.WinForms.Internal
{
	public sealed class Palette : IPersistable
	{
		/// <summary>
		/// 16 series slots per sub-palette, and 49 RGB colors at the start of every .pal blob.
		/// </summary>
		const short cHatches = 16, cMaxColors = 49;
		public const string DefaultPaletteName = "Default";
		Color[] colors;
		byte[] sPal;
		byte[] tPal;
		string name;
		/// <summary>
		/// When true, the palette arrays themselves are persisted instead of the name; FindResource
		/// sets it for palettes read from a resource file in the program's folder.
		/// </summary>
		bool inResource;

		#region Constructors
		public Palette()
		{
		}

		public Palette(string sName)
		{
			Load(sName);
		}
		#endregion Constructors

		#region Methods
		// IPersistable methods
		void IPersistable.Serialize(bool storing, IPersistBase s)
		{
			s.Serialize("User", ref inResource, false);
			// Such palettes keep their arrays directly; otherwise only the name is stored, and
			// reading it runs a full Load.
			if (inResource)
			{
				colors = (Color[])s.Serialize("Colors", colors, null, ObjFlags.NoError);
				sPal = (byte[])s.Serialize("Series", sPal, null, ObjFlags.NoError);
				tPal = (byte[])s.Serialize("Elem", tPal, null, ObjFlags.NoError); 
			}
			else
			{
				s.Serialize("Name", ref name);
				if (!storing)
				{
					// Four-part names containing DravoTec. have their assembly and namespace parts
					// passed through ReplaceDravoTecPrefix before loading.
					name = ExtractSafeName(name);
					Load(name);
				}
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
		}

		public Color GetElementColor(ElementColor elem)
		{
			// Entries below 49 index the color table, and 242 to 255 map to system colors (253
			// gives SystemColors.Control); any other value yields black.
			int r = tPal[(int)elem];
			if (r < cMaxColors)
				return colors[r];
			else switch (r)
			{
				case 242: return PersistenceHelper.HueLevel(32, SystemColors.Highlight);
				case 243: return SystemColors.HighlightText;
				case 244: return SystemColors.Highlight;
				case 245: return SystemColors.ActiveCaptionText;
				case 246: return SystemColors.ActiveCaption;
				case 247: return SystemColors.ControlDarkDark;
				case 248: return PersistenceHelper.IsWindowsXP() ? SystemColors.Control : SystemColors.ControlLightLight;
				case 249: return PersistenceHelper.IsWindowsXP() ? SystemColors.Control : SystemColors.ControlLight;
				case 250: return SystemColors.ControlText;
				case 251: return SystemColors.WindowText;
				case 252: return SystemColors.ControlDark;
				case 253: return SystemColors.Control;
				case 254: return SystemColors.Window;
				case 255: return Color.Transparent;
				default: return Color.Black;
			}
		}

		public Color GetSeriesColor(int nSeries)
		{
			if (nSeries < 0)
				return Color.Empty;
			// Series indices wrap every 16, so series 17 uses slot 1; each slot holds an index
			// into the 49 colors.
			return colors[sPal[nSeries % cHatches]];
		}

		public Color[] Colors
		{
			get
			{
				return colors;
			}
		}

		private byte[] FindResource(string name, out string item)
		{
			// A name like Lib.Item splits at the last dot into library Lib and item Item; without
			// a dot the item is null and the first sub-palette is used.
			int i = name.LastIndexOf('.');
			string libName;

			if (i == -1)
			{
				item = null;
				libName = name;
			}
			else
			{
				libName = name.Substring(0, i);
				item = name.Substring(i + 1);
			}

			byte[] bytes = (byte[])Chart.GetResource(libName + ".pal", true);
			if (bytes != null)
				return bytes;

			ResourceSet reader = null;
			try
			{
				// With no built-in .pal, a '|' separated name is tried: four parts give assembly,
				// resource base name, resource and item; otherwise part 0 is a file in the
				// program's folder, part 1 the resource and part 2 the optional item.
				string[] split = name.Split('|');
				if (split.Length >= 2)
				{
					reader = null;

					// from [assembly], [namespace], [resource], [item]
					if (split.Length == 4)
					{
						Assembly a = Assembly.Load(split[0]);
						ResourceManager rm = new ResourceManager(split[1], a, null);
						reader = rm.GetResourceSet(CultureInfo.InvariantCulture, true, true);
						bytes = (byte[])PersistenceHelper.GetResource(reader, split[2], true);
						item = split[3];
					}

					// from [filename] in the program's folder, [resource], [item]
					if (bytes == null)
					{
						item = split.Length >= 3 ? split[2] : null;
						// Only the file name of part 0 is kept, so the path stays under the
						// application base directory.
						reader = new System.Resources.ResourceSet(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(split[0])));
						bytes = (byte[])PersistenceHelper.GetResource(reader, split[1], true);
						inResource = true;
					}

					if (reader != null)
						reader.Close();
				}
			}
			catch (FileNotFoundException)
			{
			}
			catch (InvalidCastException)
			{
			}
			catch (MissingManifestResourceException)
			{
			}
			// Missing files or resources and non-byte data leave bytes null, which callers treat
			// as not found.
			return bytes;
		}

		void Load(string fullName)
		{
            if (fullName == null)
                fullName = DefaultPaletteName;
            // Unknown names fall back to Default; because LoadInternal sets name first, Name then
            // reports Default.
            if (!LoadInternal(fullName))
                LoadInternal(DefaultPaletteName);
		}

		bool LoadInternal(string fullName)
		{
			name = fullName;

			string itemName;
			byte[] bytes = FindResource(fullName, out itemName);
			if (bytes == null)
				return false;
			
			// load sliced .pal
			int i = 0, j = 0;

			// The first 147 bytes are 49 RGB triples, leaving i at 147.
			colors = new Color[cMaxColors];
			while (j < cMaxColors)
			{
				colors[j] = Color.FromArgb(bytes[i], bytes[i + 1], bytes[i + 2]);
				i += 3;
				j++;
			}

			int restLen = bytes.Length;
			StringBuilder str = new StringBuilder(20);
			// Each record is one leading byte, a name ended by a dot not followed by a letter,
			// then 44 data bytes; non-matching records are skipped, and running past the end
			// returns false.
			do
			{
				str.Length = 0;
				if (++i > restLen)
					return false;
				while (i < restLen && (bytes[i] != 46/*'.'*/ || (i + 1 < restLen && char.IsLetter((char)bytes[i + 1]))))
					str.Append((char)bytes[i++]);
				i++;
				if (itemName == null || string.Compare(str.ToString(), itemName, true, CultureInfo.InvariantCulture) == 0)
					break;
				i += 44;
			}
			while (true);

			sPal = new byte[cHatches];
			for (j = 0; j < cHatches; j++)
				sPal[j] = bytes[i++];

			tPal = new byte[28];
			for (j = 0; j < tPal.Length; j++)
				tPal[j] = bytes[i++];
			return true;
 		}
		
		public void GetSubPalettes(string sName, string[] palettes, int[] pos)
		{
			string item;
			byte[] bytes = FindResource(sName, out item);
			if (bytes == null)
				return;

			// skip the colors
			int i = 147, m = bytes.Length;
			StringBuilder str = new StringBuilder(20);
			for (int j = 0; j < pos.Length; j++)
			{
				str.Length = 0;
				i++;
				while (i < m && bytes[i] != 46/*'.'*/)
					str.Append((char)bytes[i++]);
				// pos[j] gives the slot in palettes for record j, or -1 to skip it; a record named
				// Warm is stored as sName.Warm.
				if (pos[j] != -1)
					palettes[pos[j]] = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", sName, str);
				// A name here ends at any dot; 45 skips that dot and the 44 data bytes.
				i += 45;
			}
		}
        #endregion

        #region Support routines
        private static string ExtractSafeName(string safeName)
		{
			if (safeName == null)
				return null;

			if (safeName.IndexOf("DravoTec.") >= 0)
			{
				String[] split = safeName.Split('|');
				if (split.Length == 4)
				{
					// [AssemblyName], [Namespace], [ResourceName], [StructName]
					split[0] = SerializationUtils.ReplaceDravoTecPrefix(split[0]);
					split[1] = SerializationUtils.ReplaceDravoTecPrefix(split[1]);
					safeName = string.Format(CultureInfo.InvariantCulture, "{0}|{1}|{2}|{3}", split);
				}
			}

			return safeName;
		}

		internal static bool IsCustomName(string n)
		{
			// Case-sensitive comparison; null also counts as custom.
			return n != DefaultPaletteName;
		}
		#endregion
	}
}
