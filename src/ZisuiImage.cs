/*
 * Converts one image file for output. It loads and caches the source bitmap and sharpens it into
 * an owned ColorBits buffer. It then reduces, stretches contrast and rotates into a new bitmap,
 * optionally applies JPEG loss, and saves under the chosen format's extension. Convert runs before
 * SaveImage; when it throws NoNeedConvertionException, the result stays null and SaveImage writes
 * the source as it is. StateChanged reports each stage, and ProgressValueChanged reports per-mille
 * progress from 0 to 1000.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Zisui.Properties;
using System.IO;

namespace Zisui
{
	/// <summary>
	/// Thrown by Convert when the parameters would leave the image unchanged: no reduction, no
	/// contrast, no rotation, and sharpness not above zero.
	/// </summary>
	public class NoNeedConvertionException : Exception
	{
		public NoNeedConvertionException()
			: base()
		{
		}
	}

	public class ZisuiImage
	{
		string path;
		/// <summary>
		/// image_b holds the decoded source and is kept across conversions while the path stays the
		/// same; image_a holds the result.
		/// </summary>
		Bitmap image_b;
		Bitmap image_a;
		ConvertParam cp;
		object tag;

		/// <summary>
		/// Maps each channel value through the contrast stretch; it is null when contrast is 0 or
		/// less.
		/// </summary>
		byte[] contrast_table;

		// native memory move
		// dll を使用するため、ウィンドウズ以外の環境での移植の場合はなんとかしてください
		[DllImport("kernel32", EntryPoint = "CopyMemory")]
		private static extern void CopyMemory(IntPtr Destination, IntPtr Source, UIntPtr Length);

		// 32bit jpeg lib
		[DllImport("jpeg32.dll", CharSet = CharSet.Unicode)]
		private static extern bool SaveAsJpeg(string filename, int quality, bool gray, int row, int width, int height, IntPtr buf);

		// 64bit jpeg lib
		[DllImport("jpeg64.dll", CharSet = CharSet.Unicode)]
		private static extern bool SaveAsJpeg64(string filename, int quality, bool gray, int row, int width, int height, IntPtr buf);

		// 変換中か？
		bool converting;

		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		public string FilePath
		{
			get { return path; }
		}

		void Initalize(ConvertParam pm)
		{
			cp = pm;
			image_b = null;
			image_a = null;
			path = null;
			tag = null;
		}

		string output = string.Empty;

		public ZisuiImage()
		{
			Initalize(ConvertParam.Default);
		}

		public ConvertParam ConvertParam
		{
			get
			{
				return cp;
			}
			set
			{
				// Assignments made while Convert runs are ignored, so a running conversion keeps
				// one parameter set throughout.
				if (!converting)
				{
					cp = value;
				}
			}
		}

		public bool Available
		{
			get
			{
				return path != null;
			}
		}

		public Bitmap ResultImage
		{
			get
			{
				return image_a;
			}
		}

		public void SetImagePath(string path)
		{
			// A new path drops the cached source so that the next Convert reloads it; the same
			// path keeps it.
			if (this.path != path)
			{
				if (image_b != null)
				{
					image_b.Dispose();
				}
				image_b = null;
			}
			this.path = path;

		}

		/// <summary>
		/// 現在実行している処理を通知する
		/// </summary>
		public event ZisuiStateChangedHandler StateChanged;

		/// <summary>
		/// 途中経過を通知する
		/// </summary>
		public event ZisuiProgressChangedHandler ProgressValueChanged;
		

		byte SharpFix(int s, int n)
		{
			// n is a 3x3 weighted sum whose mask totals 16, so n / 16 is the blurred value. The
			// difference from it is added back, scaled by sharpness percent: s = 100, blur 80 and
			// sharpness 100 give 120.
			int v = s + (s - n / 16) * cp.sharpness / 100;
			if (v < 0)
			{
				v = 0;
			}
			else if (v > 255)
			{
				v = 255;
			}
			return (byte)v;
		}

		public unsafe ColorBits Sharpness(ColorBits bits)
		{
			StateChanged?.Invoke(this, ConvertState.Sharpness);

			// 変換後のビットマップを設計する
			int h = bits.Height;
			int w = bits.Width;

			ColorBits ret;
			// Output is 8-bit gray when gray is Always, or when it is GrayOnly and the source is
			// gray; otherwise it is 24-bit RGB.
			if (cp.gray == GrayScale.Always || (cp.gray == GrayScale.GrayOnly && bits.Grayscale))
			{
				ret = new ColorBits(w, h, true);
			}
			else
			{
				ret = new ColorBits(w, h, false);
			}

			// With no sharpening and matching formats, the buffer is copied in one block. A
			// negative sharpness skips the filter but still copies pixel by pixel.
			if (cp.sharpness == 0)
			{
				if ((bits.Grayscale == ret.Grayscale && bits.PixelFormat == ret.PixelFormat) ||
					(bits.PixelFormat == PixelFormat.Format24bppRgb && ret.PixelFormat == PixelFormat.Format24bppRgb))
				{
					CopyMemory((IntPtr)ret.Ptr, (IntPtr)bits.Ptr, (UIntPtr)(ulong)ret.BufferSize);
					return ret;
				}
			}

			int[] mask = new int[9] { 1, 2, 1, 2, 4, 2, 1, 2, 1 };
			for (int y = 0; y < h; y++)
			{
				if ((y % 100 == 0) || (y == h - 1))
				{
					ProgressValueChanged?.Invoke(this, (y * 1000 / h));
				}
				for (int x = 0; x < w; x++)
				{
					Color c = bits.GetColor(x, y);
					if (cp.sharpness > 0)
					{
						int m = 0;
						int r = 0;
						int gr = 0;
						int b = 0;
						for (int yi = -1; yi <= 1; yi++)
						{
							for (int xj = -1; xj <= 1; xj++)
							{
								// Neighbours are clamped to the edge, so border pixels reuse their
								// own edge values in the sum.
								int nx = x + xj;
								if (nx < 0)
								{
									nx = 0;
								}
								else if (nx >= w)
								{
									nx = w - 1;
								}
								int ny = y + yi;
								if (ny < 0)
								{
									ny = 0;
								}
								else if (ny >= h)
								{
									ny = h - 1;
								}
								Color d = bits.GetColor(nx, ny);
								r += d.R * mask[m];
								gr += d.G * mask[m];
								b += d.B * mask[m];
								m++;
							}
						}
						c = Color.FromArgb(SharpFix(c.R, r), SharpFix(c.G, gr), SharpFix(c.B, b));
					}

					// SetColor turns the colour into luminance when ret is gray.
					ret.SetColor(x, y, c);
				}
			}
			return ret;
		}

		byte LinarPol(double c1, double c2, double c3, double c4, double xr, double yr)
		{
			// Interpolates along x within the top pair and the bottom pair, then along y. Adding
			// 0.5 rounds to the nearest value before clamping.
			double t1 = c1 * (1 - xr) + c3 * xr;
			double t2 = c2 * (1 - xr) + c4 * xr;

			double v = t1 * (1 - yr) + t2 * yr + 0.5;
			if (v < 0.0)
			{
				v = 0.0;
			}
			else if (v > 255.0)
			{
				v = 255.0;
			}
			return (byte)v;
		}

		Color ReductByLinear(ColorBits obits, ColorBits abits, double x, double y)
		{
			int mx = (int)x;
			int my = (int)y;
			double xr = x - mx;
			double yr = y - my;

			// At the right or bottom edge, GetColor clamps mx + 1 or my + 1, so the edge pixel is
			// repeated.
			Color c00 = obits.GetColor(mx, my);
			Color c01 = obits.GetColor(mx, my + 1);
			Color c10 = obits.GetColor(mx + 1, my);
			Color c11 = obits.GetColor(mx + 1, my + 1);

			return Color.FromArgb(LinarPol(c00.R, c01.R, c10.R, c11.R, xr, yr),
				LinarPol(c00.G, c01.G, c10.G, c11.G, xr, yr),
				LinarPol(c00.B, c01.B, c10.B, c11.B, xr, yr));
		}

		Color HiSmall(ColorBits obits, ColorBits abits, double x1, double y1, double x2, double y2)
		{
			// Averages every source pixel that covers the target rectangle, weighting each by its
			// overlap area. Shrinking 1000 to 400 gives x from 0 to 2.5, so pixels 0 and 1 weigh 1
			// and pixel 2 weighs 0.5.
			int xx1 = (int)x1;
			int yy1 = (int)y1;
			int xx2 = (int)Math.Ceiling(x2);
			int yy2 = (int)Math.Ceiling(y2);

			double s_sum = 0.0;
			double r_sum = 0.0;
			double g_sum = 0.0;
			double b_sum = 0.0;

			for (int yp = yy1; yp < yy2; yp++)
			{
				double o_y1 = yp;
				double o_y2 = yp + 1;
				if (o_y1 < y1)
				{
					o_y1 = y1;
				}
				if (o_y2 > y2)
				{
					o_y2 = y2;
				}
				double e_y = o_y2 - o_y1;

				for (int xp = xx1; xp < xx2; xp++)
				{
					Color co = obits.GetColor(xp, yp);
					double o_x1 = xp;
					double o_x2 = xp + 1;
					if (o_x1 < x1)
					{
						o_x1 = x1;
					}
					if (o_x2 > x2)
					{
						o_x2 = x2;
					}
					double e = (o_x2 - o_x1) * e_y;
					s_sum += e;
					r_sum += co.R * e;
					g_sum += co.G * e;
					b_sum += co.B * e;
				}
			}

			// An empty rectangle covers no area, so it yields white instead of dividing by zero.
			if (s_sum == 0.0)
			{
				return Color.White;
			}

			r_sum /= s_sum;
			g_sum /= s_sum;
			b_sum /= s_sum;

			return Color.FromArgb((byte)(r_sum + 0.5), (byte)(g_sum + 0.5), (byte)(b_sum + 0.5));
		}

		void SetColorWithRotation(ColorBits bits, int x, int y, Color c)
		{
			// bits already has the rotated size. R90 sends (x, y) to (W-1-y, x): in a 4x3 source,
			// the top-left (0,0) lands at (2,0), the top-right of the 3x4 target, which is a
			// clockwise turn. R270 turns the other way.
			switch (cp.rotate)
			{
				case Rotate.R90:
					bits.SetColor(bits.Width - 1 - y, x, c);
					break;
				case Rotate.R180:
					bits.SetColor(bits.Width - 1 - x, bits.Height - 1 - y, c);
					break;
				case Rotate.R270:
					bits.SetColor(y, bits.Height - 1 - x, c);
					break;
				default:
					bits.SetColor(x, y, c);
					break;
			}
		}

		void ReduceAndContrast(ColorBits bits, Bitmap img)
		{
			StateChanged?.Invoke(this, ConvertState.Reduction);
			BitmapData bmdata = null;
			try
			{
				int ow = image_b.Width;
				int oh = image_b.Height;
				int aw = img.Width;
				int ah = img.Height;
				int w, h;
				// img already has the rotated dimensions, so they are swapped back to walk the
				// pixels in source orientation.
				if (cp.rotate == Rotate.R90 || cp.rotate == Rotate.R270)
				{
					w = ah;
					h = aw;
				}
				else
				{
					w = aw;
					h = ah;
				}

				bmdata = img.LockBits(new Rectangle(0, 0, img.Width, img.Height),
				ImageLockMode.WriteOnly, img.PixelFormat);
				ColorBits abits = new ColorBits(bmdata, img.Palette);

				for (int y = 0; y < h; y++)
				{
					int p = (y * 1000 / h);
					// Progress is reported only when the per-mille value lands exactly on a
					// multiple of 100.
					if (p % 100 == 0)
					{
						ProgressValueChanged?.Invoke(this, p);
					}
					for (int x = 0; x < w; x++)
					{
						Color c;
						if (cp.algorithm == ReductAlgorithm.Nearest)
						{
							// Nearest scales the target position down to a source pixel with
							// integer division: x = 3 when shrinking 1000 to 400 reads source x 7.
							c = bits.GetColor(x * ow / w, y * oh / h);
						}
						else
						{
							double lx = (double)x * ow / w;
							double ly = (double)y * oh / h;
							if (cp.algorithm == ReductAlgorithm.Bilinear)
							{
								c = ReductByLinear(bits, abits, lx, ly);
							}
							else
							{
								double hx = (double)(x + 1) * ow / w;
								double hy = (double)(y + 1) * oh / h;
								c = HiSmall(bits, abits, lx, ly, hx, hy);
							}
						}
						if (contrast_table != null)
						{
							c = Color.FromArgb(contrast_table[c.R], contrast_table[c.G], contrast_table[c.B]);
						}

						SetColorWithRotation(abits, x, y, c);
					}
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				// Any exception in the loop is swallowed, leaving the rest of img as it was
				// created, and the lock is still released here.
				if (bmdata != null)
				{
					img.UnlockBits(bmdata);
				}
			}
		}

		Bitmap CreateImage(int width, int height, bool gray)
		{
			int w, h;
			if (cp.rotate == Rotate.R90 || cp.rotate == Rotate.R270)
			{
				w = height;
				h = width;
			}
			else
			{
				w = width;
				h = height;
			}
			// Width and height are swapped for 90 and 270 degrees, so callers pass the unrotated
			// size.
			Bitmap ret = new Bitmap(w, h, gray ? PixelFormat.Format8bppIndexed : PixelFormat.Format24bppRgb);
			if (gray)
			{
				// Palette returns a copy, so the gray ramp takes effect only once it is assigned
				// back.
				ColorPalette cp = ret.Palette;
				for (int i = 0; i < 256; i++)
				{
					cp.Entries[i] = Color.FromArgb(i, i, i);
				}
				ret.Palette = cp;
			}
			return ret;
		}

		public unsafe void Convert(bool compress = false)
		{
			converting = true;
			ColorBits abits = null;
			BitmapData odata = null;
			BitmapData adata = null;
			try
			{
				// The previous result may still be on screen, so an abort must not dispose it.
				image_a = null;
				if (image_b == null)
				{
					Bitmap b = null;
					// Undefined marks that LockBits has not yet succeeded, so the catch unlocks
					// only a lock that really exists.
					BitmapData o = new BitmapData();
					o.PixelFormat = PixelFormat.Undefined;
					try
					{
						b = (Bitmap)Bitmap.FromFile(path);
						o = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadOnly, b.PixelFormat);
						image_b = b;
						odata = o;
					}
					catch (Exception)
					{
						// もし、この関数内でLockBitsしていて
						// 例外が発生したらUnlockはしてやろう
						if (o.PixelFormat != PixelFormat.Undefined)
						{
							b.UnlockBits(o);
						}
						if (b != null)
						{
							b.Dispose();
						}
						// もし、既存のimage_bがあったら捨てよう
						image_b = null;
						image_a = null;
						odata = null;
						throw new Exception(Resources.str_UnsupportFormat);
					}
				}
				else
				{
					// Locked in a finally block, which a thread abort cannot cut short, so odata
					// always records the lock and the finally below releases it.
					try
					{
					}
					finally
					{
						odata = image_b.LockBits(new Rectangle(0, 0, image_b.Width, image_b.Height), ImageLockMode.ReadOnly, image_b.PixelFormat);
					}
				}

				if (cp.contrast > 0)
				{
					contrast_table = new byte[256];
					// Stretches the range [contrast, 255 - contrast] to [0, 255], clamping values
					// outside it. With contrast 20, acl is 255 / 215, so 20 maps to 0 and 235 maps
					// to 255.
					double acl = 255.0 / (255 - cp.contrast - cp.contrast);
					for (int i = 0; i < 256; i++)
					{
						double c = acl * (i - cp.contrast);
						if (c < 0.0)
						{
							c = 0.0;
						}
						else if (c > 255.0)
						{
							c = 255.0;
						}
						contrast_table[i] = (byte)c;
					}
				}
				else
				{
					contrast_table = null;
				}
				

				// Sharpness reads through the locked source and returns an owned buffer, which the
				// finally block disposes.
				abits = Sharpness(new ColorBits(odata, image_b.Palette));

				// Reduction happens only when shrinking: Percent below 100, or a height or width
				// above redvalue; smaller images are not enlarged.
				if ((cp.redtype == ReductionType.Percent && cp.redvalue < 100) ||
					(cp.redtype == ReductionType.Vertical && image_b.Height > cp.redvalue) ||
					(cp.redtype == ReductionType.Horizon && image_b.Width > cp.redvalue))
				{
					/* 縮小をする */
					double kj;
					switch (cp.redtype)
					{
						case ReductionType.Horizon:
							kj = (double)cp.redvalue / image_b.Width;
							break;
						case ReductionType.Percent:
							kj = cp.redvalue / 100.0;
							break;
						default:
							kj = (double)cp.redvalue / image_b.Height;
							break;
					}

					// For Vertical 480 and a 900x1200 source, kj is 0.4 and the result is 360x480,
					// rounded to the nearest pixel.
					image_a = CreateImage((int)(image_b.Width * kj + 0.5), (int)(image_b.Height * kj + 0.5), abits.Grayscale);

					/* 縮小と階調変換 */
					ReduceAndContrast(abits, image_a);
				}
				else if (contrast_table != null || cp.rotate != Rotate.R0)
				{
					StateChanged?.Invoke(this, ConvertState.Contrast);

					image_a = CreateImage(image_b.Width, image_b.Height, abits.Grayscale);
					adata = image_a.LockBits(new Rectangle(0, 0, image_a.Width, image_a.Height),
						ImageLockMode.WriteOnly, image_a.PixelFormat);
					ColorBits bits = new ColorBits(adata, image_a.Palette);
					for (int oy = 0; oy < image_b.Height; oy++)
					{
						int p = (oy * 1000 / image_b.Height);
						if (p % 100 == 0)
						{
							ProgressValueChanged?.Invoke(this, p);
						}
						for (int ox = 0; ox < image_b.Width; ox++)
						{
							Color c = abits.GetColor(ox, oy);

							if (contrast_table != null)
							{
								c = Color.FromArgb(contrast_table[c.R], contrast_table[c.G], contrast_table[c.B]);
							}

							SetColorWithRotation(bits, ox, oy, c);
						}
					}
					image_a.UnlockBits(adata);
					adata = null;
				}
				else
				{
					// Only sharpening changed the pixels, so the sharpened buffer is copied whole
					// into a new bitmap of the same size.
					if (cp.sharpness > 0)
					{
						image_a = CreateImage(image_b.Width, image_b.Height, abits.Grayscale);

						adata = image_a.LockBits(new Rectangle(0, 0, image_a.Width, image_b.Height),
							ImageLockMode.WriteOnly, image_a.PixelFormat);
						CopyMemory(adata.Scan0, (IntPtr)abits.Ptr, (UIntPtr)(ulong)(adata.Stride * adata.Height));
						image_a.UnlockBits(adata);
						adata = null;
					}
					else
					{
						throw new NoNeedConvertionException();
					}
				}
				// Unlocked and cleared before compression so that the finally block does not
				// unlock it a second time.
				image_b.UnlockBits(odata);
				odata = null;

				if (compress)
				{
					CompressJpeg();
				}

				StateChanged?.Invoke(this, ConvertState.Finish);
			}
			catch (System.Threading.ThreadAbortException)
			{
				// An aborted conversion discards its partial result, unlocking it first if it is
				// still locked.
				if (adata != null)
				{
					image_a.UnlockBits(adata);
				}
				if (image_a != null)
				{
					image_a.Dispose();
					image_a = null;
				}
			}
			finally
			{
				if (odata != null)
				{
					image_b.UnlockBits(odata);
				}
				if (abits != null)
				{
					abits.Dispose();
				}
				// Reset on every exit path so that ConvertParam can be set again.
				converting = false;
			}
		}

		int GetJpegQuality(SaveFormat sf)
		{
			switch (sf)
			{
				case SaveFormat.Jpeg90:
					return 90;
				case SaveFormat.Jpeg80:
					return 80;
				case SaveFormat.Jpeg70:
					return 70;
				case SaveFormat.Jpeg60:
					return 60;
				case SaveFormat.Jpeg50:
					return 50;
				case SaveFormat.Jpeg40:
					return 40;
				case SaveFormat.Jpeg30:
					return 30;
				case SaveFormat.Jpeg20:
					return 20;
				case SaveFormat.Jpeg10:
					return 10;
			}
			// 0 marks non-JPEG formats, and CompressJpeg returns early on it.
			return 0;
		}

		void CompressJpeg()
		{
			int quality = GetJpegQuality(cp.format);
			if (quality == 0)
			{
				return;
			}
			StateChanged?.Invoke(this, ConvertState.CompressJpeg);

			EncoderParameters ep = new EncoderParameters(1);
			ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);

			ImageCodecInfo ici = null;
			foreach (ImageCodecInfo i in ImageCodecInfo.GetImageEncoders())
			{
				if (i.MimeType == "image/jpeg")
				{
					ici = i;
					break;
				}
			}

			// フッターがヘンになるので、Fileを直には参照しないようにストリームでやるよ
			MemoryStream ms = new MemoryStream();
			// Encoding and decoding in memory replaces image_a with a bitmap that carries the JPEG
			// compression loss at the chosen quality.
			image_a.Save(ms, ici, ep);

			// 作成した画像を読み直し。ストリームは閉じるので、画素を新しいビットマップに写す
			using (Image jpeg = Image.FromStream(ms))
			{
				image_a.Dispose();
				image_a = new Bitmap(jpeg);
			}
			ms.Close();
		}

		public string OutputPath
		{
			get
			{
				return output;
			}
		}

		public void SaveImage(string path)
		{
			string exp;
			ImageFormat sf = ImageFormat.Png;

			// Any format other than Bmp, Tiff or Png is written as JPEG.
			if (cp.format == SaveFormat.Bmp)
			{
				sf = ImageFormat.Bmp;
				exp = ".bmp";
			}
			else if (cp.format == SaveFormat.Tiff)
			{
				sf = ImageFormat.Tiff;
				exp = ".tif";
			}
			else if (cp.format == SaveFormat.Png)
			{
				sf = ImageFormat.Png;
				exp = ".png";
			}
			else
			{
				exp = ".jpg";
			}
			// 拡張子を置き換える
			path = Path.GetDirectoryName(path) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(path) + exp;
			// output records the rewritten path, which keeps the directory and base name: b.png
			// saved as JPEG becomes b.jpg.
			output = path;

			StateChanged?.Invoke(this, ConvertState.Save);

			if (image_a == null)
			{
				// そのままコピーするという事を表現したかっただけ…
				image_a = image_b;
			}

			// jpegの場合はビッドマップからコピーする
			if (exp == ".jpg")
			{
				// JPEG is written by the native library from the locked pixels. It uses the DLL
				// that matches the process bitness and passes 8-bit indexed images as gray.
				BitmapData bmdata = image_a.LockBits(new Rectangle(0, 0, image_a.Width, image_a.Height),
				ImageLockMode.ReadOnly, image_a.PixelFormat);
				int quality = GetJpegQuality(cp.format);
				bool saved;
				if (Environment.Is64BitProcess)
				{
					saved = SaveAsJpeg64(path, quality, image_a.PixelFormat == PixelFormat.Format8bppIndexed, bmdata.Stride, bmdata.Width, bmdata.Height, bmdata.Scan0);
				}
				else
				{
					saved = SaveAsJpeg(path, quality, image_a.PixelFormat == PixelFormat.Format8bppIndexed, bmdata.Stride, bmdata.Width, bmdata.Height, bmdata.Scan0);
				}
				image_a.UnlockBits(bmdata);
				if (!saved)
				{
					// The bits are already unlocked when the failure is raised.
					throw new IOException();
				}
			}
			else
			{
				image_a.Save(path, sf);
			}
		}
	}
}
