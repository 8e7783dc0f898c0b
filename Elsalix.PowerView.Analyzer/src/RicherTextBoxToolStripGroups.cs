/*
 * Bit flags for groups of toolbar items; each value is a distinct power of two, so SaveAndLoad |
 * Alignment is 9.
 */
using System;

namespace Elsalix.PowerView.Analyzer
{
    [Flags]
    public enum RicherTextBoxToolStripGroups
    {
        SaveAndLoad = 1,
        FontNameAndSize = 2,
        BoldUnderlineItalic = 4,
        Alignment = 8,
        FontColor = 16,
        IndentationAndBullets = 32,
        Insert = 64,
        Zoom = 128
    }
}
