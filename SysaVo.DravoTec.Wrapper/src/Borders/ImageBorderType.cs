/*
 * Image border styles are implicitly numbered from 0 in declaration order, so Pulsar is 24 and
 * inserting a member shifts every later value.
 */
namespace SysaVo.DravoTec.Wrapper.Borders
{
    public enum ImageBorderType
    {
        Embed,
        Emboss,
        Arch,
        ArchThick,
        ArchStroke,
        ArchStrokeThick,
        Solid,
        SolidRivet,
        SolidLines,
        SolidLinesRivet,
        Open,
        OpenRivet,
        OpenLines,
        OpenLinesRivet,
        Colonial,
        Slide,
        Rounded,
        RoundedCaption,
        RoundedShadow,
        RoundedCaptionShadow,
        Aqua,
        Butterfly,
        Gel,
        Museum,
        Pulsar,
    };
}
