/*
 * Internal helpers shared by the wrappers: an enum-name check, mapping between bar shapes and
 * signed side counts, choosing the wrapper for a raw DravoTec border or background by exact
 * runtime type, and translating command IDs in one fixed range.
 */
using System;
using FX = DravoTec.WinForms;
using FXA = DravoTec.WinForms.Adornments;

namespace SysaVo.DravoTec.Wrapper.Internal
{
	/// <summary>
	/// Summary description for Utils.
	/// </summary>
	internal static class Utils
	{
		/// <summary>
		/// Determines if a value stored in an enumeration is valid afterwards.
		/// </summary>
		/// <param name="value">The value</param>
		/// <returns>true, if the value is valid, otherwise false</returns>
		public static bool IsValidEnum(object value)
		{
			System.IConvertible cnv = (System.IConvertible)value;

			// A named value prints its name while an unnamed one prints its number, so a value
			// with no name returns false; a value outside the int range makes ToInt32 throw.
			return (cnv.ToInt32(null).ToString()!=value.ToString());
		}

		public static short GetCylSides(FX.BarShape shape)
		{
			switch(shape)
			{
				case FX.BarShape.Cone:
					return -24;
				case FX.BarShape.Cylinder:
					return 24;
				default:
					return 0;
			}
		}

		public static SysaVo.DravoTec.Wrapper.Base.IBorderAdornment GetBorder(object border)
		{
			Type borderType = border.GetType();

			// Compares exact types, so a subclass of a known border falls through to the
			// exception; a null argument throws at GetType.
			if (borderType == typeof(FXA.SimpleBorder))
			{
				return new DefaultBorder((FXA.SimpleBorder)border);
			}
			else if (borderType == typeof(FXA.ImageBorder))
			{
				return new SysaVo.DravoTec.Wrapper.Borders.ImageBorder((FXA.ImageBorder)border);
			}
			else
				throw new NotImplementedException("The selected border does not have a wrapper.");

		}

		public static SysaVo.DravoTec.Wrapper.Base.IBackAdornment GetBackground(object background)
		{
			Type backgrType = background.GetType();

			if(backgrType == typeof(FXA.GradientBackground))
			{
				return new SysaVo.DravoTec.Wrapper.Borders.GradientBackground((FXA.GradientBackground)background);
			}
			else if (backgrType == typeof(FXA.ImageBackground))
			{
				return new SysaVo.DravoTec.Wrapper.Borders.ImageBackground((FXA.ImageBackground)background);
			}
			else if (backgrType == typeof(FXA.SolidBackground))
			{
				return new SysaVo.DravoTec.Wrapper.Borders.DefaultBackground((FXA.SolidBackground)background);
			}
			else
				throw new NotImplementedException("The selected background does not have a wrapper.");
		}

		public static FX.BarShape ConvertCylSides(short sides)
		{
			// Only the sign is used: -24 gives Cone, 6 gives Cylinder and 0 gives Rectangle.
			// GetCylSides returns 0 for any shape other than Cone and Cylinder, so those shapes
			// come back as Rectangle.
			if (sides==0)
				return FX.BarShape.Rectangle;
			else if (sides>0)
				return FX.BarShape.Cylinder;
			else
				return FX.BarShape.Cone;
		}

		public static int ConvertCommandId (int nID)
		{
			// The inclusive range holds 512 IDs; anything outside it passes through unchanged.
			if (nID>=29440 && nID<=29951)
			{
				CommandID id = (CommandID)nID;
				return (int)EnumConverter<CommandID, FX.CommandId>.ConvertFromWrapper(id);	
			}
			else
				return nID;
		}
	}
}
