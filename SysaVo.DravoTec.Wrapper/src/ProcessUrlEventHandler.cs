/*
 * Declares the handler signature for URL processing events that carry ProcessUrlEventArgs.
 */
namespace SysaVo.DravoTec.Wrapper
{
    public delegate void ProcessUrlEventHandler(object sender, ProcessUrlEventArgs e);
}
