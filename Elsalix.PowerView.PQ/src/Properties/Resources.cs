namespace Elsalix.PowerView.PQ.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The part's strings, embedded as Elsalix.PowerView.PQ.Properties.Resources.resources (from
    /// Resources.resx); EnumDisplayNameAttribute looks display names up here.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new ResourceManager("Elsalix.PowerView.PQ.Properties.Resources", typeof(Resources).Assembly));

        internal static CultureInfo Culture { get; set; }
    }
}
