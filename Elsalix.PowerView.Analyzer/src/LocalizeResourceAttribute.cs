using System;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Names the resource file (base name) and the namespace of the resources that a class's
    /// texts are localized from.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class LocalizeResourceAttribute : Attribute
    {
        public LocalizeResourceAttribute(string baseName, string resourceNamespace)
        {
            BaseName = baseName;
            ResourceNamespace = resourceNamespace;
        }

        public string BaseName { get; private set; }
        public string ResourceNamespace { get; private set; }
    }
}
