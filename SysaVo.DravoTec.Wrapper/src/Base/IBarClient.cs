/*
 * Layout contract for a bar client: width, height, back color, docking position, visibility and
 * automatic sizing, all read-write.
 */
namespace SysaVo.DravoTec.Wrapper.Base {
    using System.Drawing;

    public interface IBarClient {
        bool AutoSize { get; set; }

        Color BackColor { get; set; }

        Docked Docked { get; set; }

        int Height { get; set; }

        bool Visible { get; set; }

        int Width { get; set; }
    }
}
