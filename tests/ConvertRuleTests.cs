/*
 * Runs ZisuiImage on small generated bitmaps and checks one page rule per test: sharpening,
 * reduction size and sampling, rotation, contrast, gray output, and the saved format and
 * extension. Each test changes ConvertParam fields from Default or Plain, converts, and reads
 * pixels, sizes or saved bytes from the result.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Xunit;

namespace Zisui.Tests
{
    /// <summary>The rules that ZisuiImage applies to one page.</summary>
    public class ConvertRuleTests
    {
        static string Bmp(int w, int h, Func<int, int, Color> color)
        {
            return TestImages.Save(Path.Combine(TestImages.NewFolder(), "src.bmp"), w, h, color, ImageFormat.Bmp);
        }

        static Bitmap Convert(string path, ConvertParam pm)
        {
            var zi = TestImages.Image(path, pm);
            zi.Convert();
            // ResultImage is read only after Convert has run on the image.
            return zi.ResultImage;
        }

        [Theory]
        [InlineData(100, 135)]
        [InlineData(0, 120)]
        public void SharpeningPushesAPixelAwayFromItsBlur(int sharpness, int expected)
        {
            // Centre 120 among 100s: the 1-2-1 mask blurs it to 105, and 100 % sharpness gives 135.
            string path = Bmp(3, 3, (x, y) => x == 1 && y == 1 ? Color.FromArgb(120, 120, 120) : Color.FromArgb(100, 100, 100));
            var pm = TestImages.Plain();
            pm.sharpness = sharpness;
            // With sharpness 0 the centre stays at 120. A half turn of a 3×3 page leaves the
            // centre at (1,1), so the same pixel is read either way.
            pm.rotate = Rotate.R180;
            Assert.Equal(expected, Convert(path, pm).GetPixel(1, 1).R);
        }

        [Theory]
        [InlineData(ReductionType.Horizon, 50, 50, 25)]
        [InlineData(ReductionType.Vertical, 50, 100, 50)]
        [InlineData(ReductionType.Percent, 25, 50, 25)]
        [InlineData(ReductionType.Vertical, 480, 200, 100)]
        public void ReductionSizeFollowsItsTypeAndNeverEnlarges(ReductionType type, int value, int w, int h)
        {
            var pm = ConvertParam.Default;
            pm.redtype = type;
            pm.redvalue = value;
            // From a 200×100 source: Horizon 50 sets the width and keeps the ratio, giving 50×25.
            // Vertical 50 sets the height, giving 100×50. Percent 25 gives 50×25. Vertical 480
            // asks for more than 100, so the page stays 200×100.
            Assert.Equal(new Size(w, h), Convert(Bmp(200, 100, (x, y) => Color.Gray), pm).Size);
        }

        [Theory]
        [InlineData(ReductAlgorithm.Nearest, 60)]
        [InlineData(ReductAlgorithm.Bilinear, 80)]
        [InlineData(ReductAlgorithm.HiResample, 90)]
        public void EachAlgorithmSamplesTheSourceItsOwnWay(ReductAlgorithm algorithm, int expected)
        {
            // 4 px ramp 0, 60, 120, 180 shrunk to 3 px: the middle pixel samples source x 1.33.
            var pm = TestImages.Plain();
            pm.redtype = ReductionType.Percent;
            pm.redvalue = 75;
            pm.algorithm = algorithm;
            var result = Convert(Bmp(4, 4, (x, y) => Color.FromArgb(x * 60, x * 60, x * 60)), pm);
            Assert.Equal(new Size(3, 3), result.Size);
            // Nearest takes source pixel 1, which is 60. Bilinear weighs 60 and 120 a third of the
            // way, which gives 80.
            Assert.Equal(expected, result.GetPixel(1, 1).R);
        }

        [Theory]
        [InlineData(Rotate.R90, 0, 0, 0, 1)]
        [InlineData(Rotate.R180, 1, 0, 0, 0)]
        [InlineData(Rotate.R270, 0, 1, 0, 0)]
        public void RotationTurnsThePageClockwise(Rotate rotate, int redX, int redY, int blueX, int blueY)
        {
            var pm = TestImages.Plain();
            pm.rotate = rotate;
            var result = Convert(Bmp(2, 1, (x, y) => x == 0 ? Color.Red : Color.Blue), pm);
            // Only the quarter turns swap width and height, so the 2×1 page becomes 1×2.
            Assert.Equal(rotate == Rotate.R180 ? new Size(2, 1) : new Size(1, 2), result.Size);
            // Turning clockwise, R90 puts the left red pixel on top and R270 puts it at the
            // bottom, while R180 moves it to the right.
            Assert.Equal(Color.Red.ToArgb(), result.GetPixel(redX, redY).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), result.GetPixel(blueX, blueY).ToArgb());
        }

        [Fact]
        public void ContrastStretchesItsRangeToTheFullScale()
        {
            var pm = TestImages.Plain();
            pm.contrast = 20;
            int[] source = { 10, 20, 120, 235, 250 };
            var result = Convert(Bmp(5, 1, (x, y) => Color.FromArgb(source[x], source[x], source[x])), pm);
            // With contrast 20, values at or below 20 become 0 and values at or above 235 become
            // 255. 120 becomes 118, since (120 − 20) × 255 / 215 ≈ 118.6 is truncated.
            Assert.Equal(new[] { 0, 0, 118, 255, 255 }, new[] { 0, 1, 2, 3, 4 }.Select(x => (int)result.GetPixel(x, 0).R));
        }

        [Theory]
        [InlineData(GrayScale.None, true, false)]
        [InlineData(GrayScale.GrayOnly, true, true)]
        [InlineData(GrayScale.GrayOnly, false, false)]
        [InlineData(GrayScale.Always, false, true)]
        public void GrayOutputFollowsTheSettingAndTheSource(GrayScale gray, bool graySource, bool grayResult)
        {
            using (var bmp = new Bitmap(2, 2, PixelFormat.Format8bppIndexed))
            {
                ColorPalette palette = bmp.Palette;
                for (int i = 0; i < 256; i++)
                    palette.Entries[i] = graySource ? Color.FromArgb(i, i, i) : Color.FromArgb(i, 0, 0);
                bmp.Palette = palette;
                var data = bmp.LockBits(new Rectangle(0, 0, 2, 2), ImageLockMode.ReadOnly, bmp.PixelFormat);
                var pm = ConvertParam.Default;
                pm.gray = gray;
                var zi = TestImages.Image(null, pm);
                // Sharpness is called directly on locked bits with no path set, and only the
                // returned Grayscale flag is checked: None is never gray, Always is always gray,
                // and GrayOnly is gray only for a gray source.
                var result = zi.Sharpness(new ColorBits(data, bmp.Palette));
                Assert.Equal(grayResult, result.Grayscale);
                bmp.UnlockBits(data);
            }
        }

        [Theory]
        [InlineData(SaveFormat.Jpeg90, 3)]
        [InlineData(SaveFormat.Jpeg10, 80)]
        public void JpegQualityFollowsTheFormat(SaveFormat format, int firstQuantizer)
        {
            // libjpeg scales its first luminance quantizer, 3 at quality 90 and 80 at quality 10.
            var pm = ConvertParam.Default;
            pm.format = format;
            var zi = TestImages.Image(Bmp(16, 16, (x, y) => Color.Gray), pm);
            zi.Convert();
            // The .bmp name passed in is replaced by the format's extension, and OutputPath gives
            // the file that was actually written.
            zi.SaveImage(Path.Combine(TestImages.NewFolder(), "out.bmp"));
            byte[] jpeg = File.ReadAllBytes(zi.OutputPath);
            // 0xFF 0xDB marks the quantization table. After the two marker bytes, two length bytes
            // and one precision-and-table byte, offset 5 holds the first quantizer value.
            int dqt = Enumerable.Range(0, jpeg.Length - 1).First(i => jpeg[i] == 0xFF && jpeg[i + 1] == 0xDB);
            Assert.Equal(firstQuantizer, jpeg[dqt + 5]);
        }

        [Theory]
        [InlineData(SaveFormat.Jpeg80, ".jpg", "Jpeg")]
        [InlineData(SaveFormat.Png, ".png", "Png")]
        [InlineData(SaveFormat.Bmp, ".bmp", "Bmp")]
        [InlineData(SaveFormat.Tiff, ".tif", "Tiff")]
        public void SaveImageWritesTheFormatsExtension(SaveFormat format, string extension, string written)
        {
            var pm = ConvertParam.Default;
            pm.format = format;
            var zi = TestImages.Image(Bmp(8, 8, (x, y) => Color.Gray), pm);
            zi.Convert();
            string dir = TestImages.NewFolder();
            // The .gif name is replaced, so the saved file's own format is checked against the
            // setting, not the name passed in.
            zi.SaveImage(Path.Combine(dir, "page.gif"));
            Assert.Equal(Path.Combine(dir, "page" + extension), zi.OutputPath);
            using (var saved = new Bitmap(zi.OutputPath))
                Assert.Equal(written, new ImageFormatConverter().ConvertToString(saved.RawFormat));
        }
    }
}
