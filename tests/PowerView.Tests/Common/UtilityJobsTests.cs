/*
 * Checks four helpers. The zip test checks that a single file is compressed under its bare name
 * and keeps its bytes. The kerning tests check that extra spacing is added after each drawn
 * character but only between characters when measuring. A doubled expression delimiter must
 * measure the same as the plain text. The machine id must be non-empty and the same on every read.
 * The zip test works in its own temporary folder, deleted in finally.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Elsalix.PowerView.Common;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace PowerView.Tests.Common
{
    /// <summary>
    /// The memory dump zip, text drawn with kerning and the machine fingerprint.
    /// </summary>
    public class UtilityJobsTests
    {
        [Fact]
        public void ZippedFileIsStoredUnderItsBareNameWithItsContent()
        {
            var folder = Path.Combine(Path.GetTempPath(), "PowerView.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var source = Path.Combine(folder, "dump.bin");
                File.WriteAllBytes(source, new byte[] { 1, 2, 3, 250 });
                // Returns the path of the zip written.
                var zip = SimpleZip.CompressSingleFile(source, Path.Combine(folder, "dump.zip"));

                using (var archive = new ZipFile(zip))
                {
                    // The entry is named without its folder, so looking it up by "dump.bin" finds
                    // it.
                    var entry = archive.GetEntry("dump.bin");
                    Assert.NotNull(entry);
                    using (var stream = archive.GetInputStream(entry))
                    using (var copy = new MemoryStream())
                    {
                        stream.CopyTo(copy);
                        Assert.Equal(new byte[] { 1, 2, 3, 250 }, copy.ToArray());
                    }
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void KerningIsDrawnAfterEachCharacterAndMeasuredBetweenThem()
        {
            using (var font = new Font("Arial", 10f))
            using (var bitmap = new Bitmap(200, 50))
            using (var g = Graphics.FromImage(bitmap))
            {
                var area = new Rectangle(0, 0, 200, 50);
                var drawn = TextRendererExtended.DrawStringWithKerning(g, "abc", font, area, Color.Black, TextFormatFlags.Default, 0);
                var drawnSpaced = TextRendererExtended.DrawStringWithKerning(g, "abc", font, area, Color.Black, TextFormatFlags.Default, 2);
                // Spacing 2 is added after each of the three drawn characters: 3 × 2 = 6 wider.
                Assert.Equal(drawn.Width + 6, drawnSpaced.Width);

                var measured = TextRendererExtended.MeasureStringWithKerning("abc", font, TextFormatFlags.Default, 0);
                var measuredSpaced = TextRendererExtended.MeasureStringWithKerning("abc", font, TextFormatFlags.Default, 2);
                // When measuring, spacing falls only in the two gaps between the three characters:
                // 2 × 2 = 4 wider.
                Assert.Equal(measured.Width + 4, measuredSpaced.Width);
            }
        }

        [Fact]
        public void ADoubledDelimiterInAnExpressionIsDrawnOnceAsPlainText()
        {
            using (var font = new Font("Arial", 10f))
            {
                // "a^^b" measured with the default must equal "a^b" measured with the extra false
                // argument.
                Assert.Equal(TextRendererExtended.MeasureStringExpression("a^b", font, TextFormatFlags.NoPadding, false),
                    TextRendererExtended.MeasureStringExpression("a^^b", font, TextFormatFlags.NoPadding));
            }
        }

        [Fact]
        public void MachineIdIsStableOnOneMachine()
        {
            // Read twice in a row; both reads must give the same non-empty text.
            var id = MachineInfo.UniqueID;
            Assert.False(string.IsNullOrEmpty(id));
            Assert.Equal(id, MachineInfo.UniqueID);
        }
    }
}
