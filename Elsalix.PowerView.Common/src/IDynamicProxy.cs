/*
 * Proxy contract holding a call target, an InvocationDelegate handler, a strictness switch and a
 * type list.
 */
using System;

namespace Elsalix.PowerView.Common
{
public interface IDynamicProxy
{
    object ProxyTarget { get; set; }
    InvocationDelegate InvocationHandler { get; set; }
    Boolean Strict { get; set; }
    Type[] SupportedTypes { get; set; }
}
}
