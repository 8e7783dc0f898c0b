// Stand-in for Stimulsoft.Base.StiLicense: holds the key the program sets; the stand-in knows no valid key, so reports stay unlicensed.
namespace Stimulsoft.Base
{
    public static class StiLicense
    {
        /// <summary>The licence key the program registers at start.</summary>
        public static string Key { get; set; }

        /// <summary>
        /// Always false: the stand-in accepts no key, so every rendered page carries the
        /// unlicensed notice.
        /// </summary>
        public static bool IsLicensed => false;
    }
}
