/*
 * Marker shapes with explicit values 0 to 12; HorzLine and VertLine carry the EnumValue names
 * HorizontalLine and VerticalLine.
 */
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
        public enum MarkerShape {
		    None = 0,
		    Rect = 1,
		    Circle = 2,
		    Triangle = 3,
		    Diamond = 4,
		    Marble = 5,
		    [EnumValue("HorizontalLine")]HorzLine = 6,
		    [EnumValue("VerticalLine")]VertLine = 7,
		    Cross = 8,
		    InvertedTriangle = 9,
		    X = 10,
		    Picture = 11,
		    Many = 12
	    };
}
