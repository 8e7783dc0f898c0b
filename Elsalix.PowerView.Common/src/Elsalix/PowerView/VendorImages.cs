using System.Drawing;

namespace Elsalix.PowerView
{
    /// <summary>
    /// The vendor's images, embedded in this assembly; each call gives a new bitmap.
    /// </summary>
    public static class VendorImages
    {
        public static Bitmap Logo_72x72 => Load("Logo_72x72.png");

        private static Bitmap Load(string name)
        {
            using (var stream = typeof(VendorImages).Assembly.GetManifestResourceStream(typeof(VendorImages).FullName + "." + name))
            {
                return new Bitmap(stream);
            }
        }
    }
}
