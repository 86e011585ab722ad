/*
 * Makes temporary folders and generated bitmaps, builds ZisuiImage instances, pumps the UI thread
 * while waiting for a condition, and compares colours within a tolerance.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Zisui.Tests
{
    /// <summary>Pictures and folders made by the tests, and a wait that keeps the UI thread pumping.</summary>
    static class TestImages
    {
        public static string NewFolder()
        {
            // A GUID name gives each call a fresh folder under the temp path, and nothing here
            // deletes it.
            string dir = Path.Combine(Path.GetTempPath(), "zisui-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Save(string path, int w, int h, Func<int, int, Color> color, ImageFormat format,
            PixelFormat pf = PixelFormat.Format24bppRgb)
        {
            // Creates missing parent folders, such as sub in a tree, before saving.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var bmp = new Bitmap(w, h, pf))
            {
                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w; x++)
                        bmp.SetPixel(x, y, color(x, y));
                bmp.Save(path, format);
            }
            return path;
        }

        public static ZisuiImage Image(string path, ConvertParam pm)
        {
            // No handlers are attached: Convert runs without them.
            var zi = new ZisuiImage() { ConvertParam = pm };
            zi.SetImagePath(path);
            return zi;
        }

        public static ConvertParam Plain()
        {
            var pm = ConvertParam.Default;
            // Default with sharpening and gray output turned off, so a test sees the other rules
            // on their own.
            pm.sharpness = 0;
            pm.gray = GrayScale.None;
            return pm;
        }

        public static void PumpUntil(Func<bool> done)
        {
            // Waits at most 30 seconds, pumping messages every 10 ms. The final DoEvents and check
            // let a condition that became true during the last pass succeed instead of throwing.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Application.DoEvents();
            if (!done())
                throw new TimeoutException();
        }

        public static Color Pixel(string path, int x, int y)
        {
            // Disposing the bitmap releases the file that GDI+ holds open while the bitmap lives.
            using (var bmp = new Bitmap(path))
                return bmp.GetPixel(x, y);
        }

        public static void Near(Color expected, Color actual, int tolerance = 0)
        {
            // Alpha is not compared, and each of R, G and B may differ by up to the tolerance.
            Assert(Math.Abs(expected.R - actual.R) <= tolerance && Math.Abs(expected.G - actual.G) <= tolerance
                && Math.Abs(expected.B - actual.B) <= tolerance, expected + " != " + actual);
        }

        static void Assert(bool ok, string message)
        {
            // Throws xUnit's own exception, so the failure is reported like an assertion.
            if (!ok)
                throw new Xunit.Sdk.XunitException(message);
        }
    }
}
