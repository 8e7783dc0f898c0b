// Compiler support type for init-only setters and records (Common/Chart/ConstantLine.cs); .NET Framework 4.8 does not ship it.
namespace System.Runtime.CompilerServices
{
    internal static class IsExternalInit
    {
    }
}
