/*
 * Bit flags returned by hit tests on annotation objects. Each resize direction includes the Size
 * bit 0x40 and adds one bit of its own. Start and End combine two directions, and several later
 * names reuse existing values.
 */
namespace DravoTec.WinForms.Annotation
{
    using DravoTec.WinForms;

    [System.Flags]
    public enum HitFlag
    {
        NoHit = 0,
        Move = 0x10,
        Select = 0x20,
        Size = 0x40,
        /// <summary>
        /// 320 is 0x140, which is Size (0x40) plus 0x100; testing against Size therefore matches
        /// any of the four directions.
        /// </summary>
        SizeUp = 320,
        SizeDown = 0x240,
        SizeLeft = 0x440,
        SizeRight = 0x840,
        Multi = 0x1000,
        Activate = 0x2000,
        Modify = 0x4000,
        Capture = 0x8000,
        /// <summary>
        /// Cursor covers the low four bits, which DragMove also uses.
        /// </summary>
        Cursor = 15,
        /// <summary>The names the objects' hit tests use for the same handles.</summary>
        Start = SizeUp | SizeLeft,
        End = SizeDown | SizeRight,
        Annotation = SizeDown | SizeRight,
        VertexHit = SizeUp | SizeDown | SizeLeft | SizeRight,
        ObjectHit = Select,
        DragMove = Move | 1,
        Is = SizeDown,
        Fill = SizeRight,
        /// <summary>Marks without a handle of their own.</summary>
        Locked = 0x10000,
        LastModify = 0x20000,
        KeyNoHit = 0x40000,
        Resizable = 0x80000,
        Border = 0x100000,
        Text = 0x200000
    }
}
