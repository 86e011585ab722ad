/*
 * Wraps a raw pixel buffer: either unmanaged memory it allocates and owns, or the locked memory of
 * a GDI+ bitmap that it only borrows. It reads any supported pixel as an opaque Color, and it
 * writes colours into 8-bit gray or 24-bit RGB buffers. Dispose frees only the allocated kind. A
 * borrowed Scan0 must stay locked while the object is in use, and the caller unlocks it. Indexed
 * formats look pixels up through a palette; when none is given, a gray ramp is built.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;

namespace Zisui
{
	public class ColorBits : IDisposable
	{
		PixelFormat pf;
		int row;
		Color[] palette;
		unsafe byte* bits;
		int width;
		int height;
		bool grayscale;
		/// <summary>
		/// True only for buffers from the allocating constructor, so Dispose never frees memory
		/// that belongs to a bitmap.
		/// </summary>
		bool alloced;

		public int Width
		{
			get { return width; }
		}

		public int Height
		{
			get { return height; }
		}

		public int BufferSize
		{
			get { return row * height; }
		}

		public unsafe byte* Ptr
		{
			get { return bits; }
		}

		public bool Grayscale
		{
			get { return grayscale; }
		}

		public PixelFormat PixelFormat
		{
			get { return pf; }
		}

		public unsafe ColorBits(int width, int height, bool gray)
		{
			this.width = width;
			this.height = height;
			grayscale = gray;
			if (gray)
			{
				palette = new Color[256];
				for (int i = 0; i < 256; i++)
				{
					palette[i] = Color.FromArgb(i, i, i);
				}
				// Rows are rounded up to a multiple of 4 bytes: width 5 gives 8 bytes in gray and
				// 16 bytes in 24-bit.
				row = GetStride(width, 8);
				pf = PixelFormat.Format8bppIndexed;
			}
			else
			{
				palette = null;
				row = GetStride(width, 24);
				pf = PixelFormat.Format24bppRgb;
			}
			bits = (byte*)Marshal.AllocHGlobal(row * height);
			alloced = true;
		}

		~ColorBits()
		{
			Dispose();
		}

		public unsafe void Dispose()
		{
			if (alloced && bits != null)
			{
				Marshal.FreeHGlobal((IntPtr)bits);
				bits = null;
			}
		}

		public unsafe ColorBits(BitmapData bmdata, ColorPalette cpalette)
		{
			this.bits = (byte*)bmdata.Scan0;
			this.width = bmdata.Width;
			this.height = bmdata.Height;
			this.row = bmdata.Stride;
			this.pf = bmdata.PixelFormat;
			// Grayscale is worked out only for indexed formats; direct-colour formats leave it
			// false and palette null.
			if ((bmdata.PixelFormat & PixelFormat.Indexed) != 0)
			{
				// PixelFormat.Index or 8bit
				if (cpalette == null)
				{
					// With no palette given, a gray ramp is built: 1bpp gives 0 and 255, 4bpp
					// gives 0, 16, ... 240, and 8bpp gives 0 to 255.
					int step;
					if (bmdata.PixelFormat == PixelFormat.Format1bppIndexed)
					{
						palette = new Color[2];
						step = 255;
					}
					else if (bmdata.PixelFormat == PixelFormat.Format4bppIndexed)
					{
						palette = new Color[16];
						step = 16;
					}
					else
					{
						palette = new Color[256];
						step = 1;
					}
					int c = 0;
					for (int i = 0; i < palette.Length; i++)
					{
						if (c > 255)
						{
							c = 255;
						}
						palette[i] = Color.FromArgb(255, c, c, c);
						c += step;
					}
					grayscale = true;
				}
				else
				{
					palette = cpalette.Entries;
					grayscale = true;
					// パレットがグレースケールか判定する
					foreach (Color c in palette)
					{
						if (c.R != c.G || c.G != c.B)
						{
							grayscale = false;
							break;
						}
					}
				}
			}
		}

		unsafe byte Get1bitPalette(byte* bits, int x, int y)
		{
			// Eight pixels per byte, most significant bit first: x = 10 reads byte 1, shifted
			// right by 5.
			return (byte)((bits[y * row + (x >> 3)] >> (7 - (x % 8))) & 0x01);
		}

		unsafe byte Get4bitPalette(byte* bits, int x, int y)
		{
			// Two pixels per byte: an even x takes the high nibble (shift 4) and an odd x the low
			// nibble, so x = 5 reads the low nibble of byte 2.
			return (byte)((bits[y * row + (x >> 1)] >> ((x & 1 ^ 1) << 2)) & 0x0f);
		}

		unsafe byte Get8bitPalette(byte* bits, int x, int y)
		{
			return bits[y * row + x];
		}

		byte GetAlphaBlend(int a, int v)
		{
			// Composites the channel over white: a = 128 with v = 0 gives 0 + 127 = 127, and a =
			// 255 returns v unchanged.
			v = v * a / 255 + 255 - a;
			if (v > 255)
			{
				v = 255;
			}
			else if (v < 0)
			{
				v = 0;
			}
			return (byte)v;
		}

		public unsafe Color GetColor(int x, int y)
		{
			// Out-of-range coordinates are clamped to the nearest edge pixel, so neighbourhood
			// filters can read past the borders.
			if (x < 0)
			{
				x = 0;
			}
			else if (x >= width)
			{
				x = width - 1;
			}
			if (y < 0)
			{
				y = 0;
			}
			else if (y >= height)
			{
				y = height - 1;
			}

			Color c;
			switch (pf)
			{
				case PixelFormat.Format1bppIndexed:
					c = palette[Get1bitPalette(bits, x, y)];
					break;
				case PixelFormat.Format4bppIndexed:
					c = palette[Get4bitPalette(bits, x, y)];
					break;
				case PixelFormat.Format8bppIndexed:
					c = palette[Get8bitPalette(bits, x, y)];
					break;
				case PixelFormat.Format16bppRgb555:
					{
						uint v = ((ushort*)bits)[(y * row / 2) + x];
						// Each 5-bit channel is scaled by a left shift of 3, so full intensity
						// becomes 248, not 255.
						c = Color.FromArgb((byte)(((v >> 10) & 0x1f) << 3), (byte)(((v >> 5) & 0x1f) << 3), (byte)(((v) & 0x1f) << 3));
						break;
					}
				case PixelFormat.Format24bppRgb:
					{
						int i = y * row + x * 3;
						c = Color.FromArgb(bits[i + 2], bits[i + 1], bits[i]);
						break;
					}
				case PixelFormat.Format32bppRgb:
					{
						uint v = ((uint*)bits)[(y * (row >> 2)) + x];
						c = Color.FromArgb((byte)((v >> 16) & 0xff), (byte)((v >> 8) & 0xff), (byte)((v) & 0xff));
						break;
					}
				case PixelFormat.Format32bppArgb:
					{
						uint v = ((uint*)bits)[(y * (row >> 2)) + x];
						int alpha = (int)((v >> 24) & 0xff);
						c = Color.FromArgb(GetAlphaBlend(alpha, (int)((v >> 16) & 0xff)), GetAlphaBlend(alpha, (int)((v >> 8) & 0xff)), GetAlphaBlend(alpha, (int)((v) & 0xff)));
						break;
					}
				default:
					throw new Exception();
			}

			return c;
		}

		public unsafe void SetColor(int x, int y, Color c)
		{
			if (pf == PixelFormat.Format8bppIndexed)
			{
				// Stores luminance with weights 77, 151 and 28 out of 256, so white gives 256 *
				// 255 / 256 = 255. Unlike GetColor, this does not clamp coordinates.
				bits[y * row + x] = (byte)((77 * c.R + 28 * c.B + 151 * c.G) / 256);
			}
			else if (pf == PixelFormat.Format24bppRgb)
			{
				bits[y * row + x * 3] = c.B;
				bits[y * row + x * 3 + 1] = c.G;
				bits[y * row + x * 3 + 2] = c.R;
			}
			else
			{
				throw new NotSupportedException();
			}
		}

		public static int GetStride(int w, int b)
		{
			return (w * b + 31) / 32 * 4;
		}
	}
}
