/*
 * Handler signature for events that carry ChangedByUserEventArgs.
 */
namespace SysaVo.DravoTec.Wrapper
{
	public delegate void ChangedByUserEventHandler(object sender, ChangedByUserEventArgs e);
}
