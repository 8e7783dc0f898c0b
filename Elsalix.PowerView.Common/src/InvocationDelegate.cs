/*
 * Callback shape receiving a target, a reflected method and its arguments, and returning an
 * object.
 */
using System;
using System.Reflection;

namespace Elsalix.PowerView.Common
{
    public delegate Object InvocationDelegate(Object target, MethodBase method, Object[] parameters);
}
