/*
 * Checks that ColorBits turns raw pixel bytes into colours: packed indexes without a palette read
 * as grays, palette entries are used as they stand and set the Grayscale flag, and alpha is
 * blended onto white. Each case describes a one-row buffer and reads a single pixel back through
 * GetColor.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Xunit;

namespace Zisui.Tests
{
    public class ColorBitsTests
    {
        /// <summary>Reads pixel x of a one-row buffer in the given format.</summary>
        static Color Read(PixelFormat pf, byte[] row, int x, ColorPalette palette = null)
        {
            // The array is pinned so its address stays fixed while ColorBits reads through Scan0,
            // and the finally block frees the handle even when GetColor throws.
            var handle = GCHandle.Alloc(row, GCHandleType.Pinned);
            try
            {
                // Width is always 8 and Stride is the whole array, so each case lays its pixels
                // out in one row.
                var data = new BitmapData() { Scan0 = handle.AddrOfPinnedObject(), Width = 8, Height = 1, Stride = row.Length, PixelFormat = pf };
                return new ColorBits(data, palette).GetColor(x, 0);
            }
            finally
            {
                handle.Free();
            }
        }

        [Theory]
        [InlineData(PixelFormat.Format1bppIndexed, new byte[] { 0xA0, 0, 0, 0 }, 2, 255)]
        [InlineData(PixelFormat.Format4bppIndexed, new byte[] { 0x3C, 0, 0, 0 }, 1, 192)]
        [InlineData(PixelFormat.Format8bppIndexed, new byte[] { 0, 77, 0, 0, 0, 0, 0, 0 }, 1, 77)]
        public void PackedIndexesReadThroughAGrayRampWithoutAPalette(PixelFormat pf, byte[] row, int x, int gray)
        {
            // In 0xA0 the bits are 1010 0000, so 1bpp pixel 2 is 1 and reads as 255. In 0x3C,
            // pixel 1 is the low nibble, 12, and is expected as 192.
            Assert.Equal(Color.FromArgb(gray, gray, gray).ToArgb(), Read(pf, row, x).ToArgb());
        }

        [Fact]
        public void APaletteIsGrayOnlyWhenEveryEntryIs()
        {
            using (var bmp = new Bitmap(1, 1, PixelFormat.Format8bppIndexed))
            {
                ColorPalette palette = bmp.Palette;
                for (int i = 0; i < 256; i++)
                    palette.Entries[i] = Color.FromArgb(i, i, i);
                // This BitmapData has no Scan0, so Grayscale is expected from the palette alone;
                // one entry off gray, 9,9,10, clears it.
                var data = new BitmapData() { Width = 1, Height = 1, Stride = 4, PixelFormat = PixelFormat.Format8bppIndexed };
                Assert.True(new ColorBits(data, palette).Grayscale);
                palette.Entries[9] = Color.FromArgb(9, 9, 10);
                Assert.False(new ColorBits(data, palette).Grayscale);
                Assert.Equal(Color.FromArgb(9, 9, 10).ToArgb(), Read(PixelFormat.Format8bppIndexed, new byte[8] { 9, 0, 0, 0, 0, 0, 0, 0 }, 0, palette).ToArgb());
            }
        }

        [Theory]
        [InlineData(255, 200, 100, 50)]
        [InlineData(0, 255, 255, 255)]
        public void AlphaIsLaidOnAWhitePage(int alpha, int r, int g, int b)
        {
            byte[] row = new byte[32];
            // On a little-endian machine GetBytes writes blue, green, red and alpha, so bytes 4 to
            // 7 are pixel 1. Alpha 255 keeps 200,100,50, and alpha 0 leaves white.
            BitConverter.GetBytes(alpha << 24 | 200 << 16 | 100 << 8 | 50).CopyTo(row, 4);
            Assert.Equal(Color.FromArgb(r, g, b).ToArgb(), Read(PixelFormat.Format32bppArgb, row, 1).ToArgb());
        }
    }
}
