/*
 * Handler signature for events that carry ConditionalAttributesEventArgs.
 */
namespace SysaVo.DravoTec.Wrapper
{
	public delegate void ConditionalAttributesEventHandler( object sender,ConditionalAttributesEventArgs e );
}
