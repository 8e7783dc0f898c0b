/*
 * Annotation command identifiers in one numeric block. FirstCommand (0x6500) and LastCommand
 * (0x6600) bound the range, and the named commands run one after another from 0x6501 to 0x6520.
 */
namespace DravoTec.WinForms.Annotation
{
    using DravoTec.WinForms;
    using System;
    using System.Windows.Forms;

    public enum AnnCommandID
    {
        FirstCommand = 0x6500,
        /// <summary>
        /// Reserved, at 0x65ff, lies inside the range above every named command and one below
        /// LastCommand.
        /// </summary>
        Reserved = 0x65ff,
        LastCommand = 0x6600,
        /// <summary>
        /// Selector shares 0x6500 with FirstCommand, so the two compare equal, and Enum.ToString on
        /// that value may return either name.
        /// </summary>
        Selector = 0x6500,
        NewRectangle = 0x6501,
        NewCircle = 0x6502,
        NewArrow = 0x6503,
        NewArc = 0x6504,
        NewPicture = 0x6505,
        NewText = 0x6506,
        NewBalloon = 0x6507,
        NewPolygon = 0x6508,
        FillColor = 0x6509,
        BorderColor = 0x650a,
        Cut = 0x650b,
        Copy = 0x650c,
        Paste = 0x650d,
        BringToFront = 0x650e,
        SendToBack = 0x650f,
        Group = 0x6510,
        Ungroup = 0x6511,
        FlipVertical = 0x6512,
        FlipHorizontal = 0x6513,
        RotateRight = 0x6514,
        RotateLeft = 0x6515,
        Attach = 0x6516,
        Detach = 0x6517,
        AttachCenter = 0x6518,
        AttachElastic = 0x6519,
        Lock = 0x651a,
        Delete = 0x651b,
        Object = 0x651c,
        BorderWidth = 0x651d,
        BorderStyle = 0x651e,
        ChangeFont = 0x651f,
        LoadPicture = 0x6520
    }
}
