/*
 * Declares the handler signature for highlight events, which receive the sender and a
 * HighlightEventArgs.
 */
namespace SysaVo.DravoTec.Wrapper.Base
{
    public delegate void HighlightEventHandler(object sender, HighlightEventArgs e);
}
