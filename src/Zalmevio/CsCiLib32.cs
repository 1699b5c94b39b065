using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Zalmevio
{
	/// <summary>
	/// 画像ライブラリ (読み込み、エフェクト)、ID3 タグ、関連付け、画面設定、ヘルプ
	/// </summary>
	public class CsCiLib32
	{
		/// <summary>
		/// JPEG ファイルを 24bpp で読む (読めなければ null). F01 はガンマ補正を 24bpp にだけかける
		/// </summary>
		public static Bitmap f7JpgRead(string fname)
		{
			int bpp;
			return f7ImageReadForce24bpp(fname, out bpp);
		}
		/// <summary>
		/// System.Drawing が読める画像ファイル (BMP, JPEG, PNG, GIF, TIFF) を読む (読めなければ null)
		/// </summary>
		public static Bitmap f7ImageRead(string fname)
		{
			try
			{
				using (Image img = Image.FromFile(fname))
				{
					return new Bitmap(img);
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
		/// <summary>
		/// 画像ファイルを 24bpp で読む. bpp には元のビット深度 (読めなければ null, 0)
		/// </summary>
		public static Bitmap f7ImageReadForce24bpp(string fname, out int bpp)
		{
			bpp = 0;
			try
			{
				using (Image img = Image.FromFile(fname))
				{
					bpp = Image.GetPixelFormatSize(img.PixelFormat);
					return To24bpp(img);
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
		/// <summary>
		/// System.Drawing 以外の画像ファイルを 24bpp で読む (読めなければ null).
		/// type は拡張子による種別 (TGA, Q0, PCD, RAW, MAG) か読み込み器の種別 (ciTGA, ciPCX, ciTIF, ciPNG)
		/// </summary>
		public static Bitmap f7RgbRead(string fname, int type)
		{
			switch ((CiTypes)type)
			{
				case CiTypes.TGA:
				case CiTypes.ciTGA:
					return tgaRead(fname);
				case CiTypes.ciTIF:
				case CiTypes.ciPNG:
					int bpp;
					return f7ImageReadForce24bpp(fname, out bpp);
				default:
					// Stand-in for the native CiLib32 decoders (MAG, Q0, PCD, camera RAW, DM2, PCX):
					// no package served here reads them under Mono, so these files are not shown.
					return null;
			}
		}

		/// <summary>
		/// ガンマ補正 (出力 = 255 * (入力 / 255) ^ (1 / gamma)). 24bpp でなければ 24bpp の複製に置き換える
		/// </summary>
		public static void f7ImageGamma24(ref Bitmap bm, double gamma)
		{
			if (bm.PixelFormat != PixelFormat.Format24bppRgb)
			{
				Bitmap b24 = To24bpp(bm);
				bm.Dispose();
				bm = b24;
			}
			byte[] lut = new byte[256];
			for (int i = 0; i < 256; i++)
			{
				lut[i] = (byte)Math.Round(255.0 * Math.Pow(i / 255.0, 1.0 / gamma));
			}
			int stride;
			byte[] px = readBits(bm, out stride);
			for (int i = 0; i < px.Length; i++)
			{
				px[i] = lut[px[i]];
			}
			writeBits(bm, px);
		}

		/// <summary>
		/// 各チャネルを level 倍した新しい 24bpp 画像 (フェードの段階)
		/// </summary>
		public static Bitmap f7ImageTone24(Bitmap bm, double level)
		{
			Bitmap dst = To24bpp(bm);
			int stride;
			byte[] px = readBits(dst, out stride);
			for (int i = 0; i < px.Length; i++)
			{
				px[i] = (byte)Math.Min(255, (int)(px[i] * level + 0.5));
			}
			writeBits(dst, px);
			return dst;
		}

		/// <summary>
		/// blocksize 角のブロックをその平均色で塗った新しい 24bpp 画像 (端のブロックは欠けた大きさ)
		/// </summary>
		public static Bitmap f7ImageMosaic24(Bitmap bm, int blocksize)
		{
			Bitmap dst = To24bpp(bm);
			int stride;
			byte[] px = readBits(dst, out stride);
			int w = dst.Width;
			int h = dst.Height;
			for (int by = 0; by < h; by += blocksize)
			{
				int ey = Math.Min(h, by + blocksize);
				for (int bx = 0; bx < w; bx += blocksize)
				{
					int ex = Math.Min(w, bx + blocksize);
					long b = 0, g = 0, r = 0;
					for (int y = by; y < ey; y++)
					{
						for (int x = bx; x < ex; x++)
						{
							int o = y * stride + x * 3;
							b += px[o];
							g += px[o + 1];
							r += px[o + 2];
						}
					}
					int n = (ey - by) * (ex - bx);
					for (int y = by; y < ey; y++)
					{
						for (int x = bx; x < ex; x++)
						{
							int o = y * stride + x * 3;
							px[o] = (byte)((b + n / 2) / n);
							px[o + 1] = (byte)((g + n / 2) / n);
							px[o + 2] = (byte)((r + n / 2) / n);
						}
					}
				}
			}
			writeBits(dst, px);
			return dst;
		}

		/// <summary>
		/// src の矩形 (srcPos, size) を dst の矩形 (dstPos, size) に 50% ずつで重ねる (dst を書き換える)
		/// </summary>
		public static void f7ImageAdd24(Bitmap dst, Point dstPos, Bitmap src, Point srcPos, Size size)
		{
			if (size.Width <= 0 || size.Height <= 0)
			{
				return;
			}
			// dst is written in place, so a 32bpp dst (a copy of a picture read through
			// System.Drawing) is blended in its own format; src is read as 24bpp.
			int dn = (Image.GetPixelFormatSize(dst.PixelFormat) == 32) ? 4 : 3;
			PixelFormat dpf = (dn == 4) ? dst.PixelFormat : PixelFormat.Format24bppRgb;
			int sstride;
			byte[] spx = readBits(src, out sstride);
			// The whole bitmap is locked: libgdiplus writes a locked sub-rectangle back to the
			// wrong place.
			BitmapData bd = dst.LockBits(new Rectangle(Point.Empty, dst.Size), ImageLockMode.ReadWrite, dpf);
			try
			{
				byte[] row = new byte[size.Width * dn];
				for (int y = 0; y < size.Height; y++)
				{
					IntPtr p = new IntPtr(bd.Scan0.ToInt64() + (long)(dstPos.Y + y) * bd.Stride + dstPos.X * dn);
					Marshal.Copy(p, row, 0, row.Length);
					int so = (srcPos.Y + y) * sstride + srcPos.X * 3;
					for (int x = 0; x < size.Width; x++)
					{
						for (int c = 0; c < 3; c++)
						{
							row[x * dn + c] = (byte)((row[x * dn + c] + spx[so + x * 3 + c] + 1) / 2);
						}
					}
					Marshal.Copy(row, 0, p, row.Length);
				}
			}
			finally
			{
				dst.UnlockBits(bd);
			}
		}

		/// <summary>
		/// size に拡大縮小した新しい 24bpp 画像 (縮小は面積平均、拡大は双一次補間)
		/// </summary>
		public static Bitmap f7ImageZoom24(Bitmap bm, Size size)
		{
			int sstride;
			byte[] spx = readBits(bm, out sstride);
			int sw = bm.Width;
			int sh = bm.Height;
			int dw = size.Width;
			int dh = size.Height;
			Bitmap dst = new Bitmap(dw, dh, PixelFormat.Format24bppRgb);
			int dstride;
			byte[] dpx = readBits(dst, out dstride);
			bool enlarge = (dw >= sw && dh >= sh);
			for (int y = 0; y < dh; y++)
			{
				for (int x = 0; x < dw; x++)
				{
					int o = y * dstride + x * 3;
					if (enlarge)
					{
						// Pixel centres map onto the source; the four neighbours are weighted.
						double fx = Math.Max(0.0, Math.Min(sw - 1, (x + 0.5) * sw / dw - 0.5));
						double fy = Math.Max(0.0, Math.Min(sh - 1, (y + 0.5) * sh / dh - 0.5));
						int x0 = (int)fx;
						int y0 = (int)fy;
						int x1 = Math.Min(sw - 1, x0 + 1);
						int y1 = Math.Min(sh - 1, y0 + 1);
						double ax = fx - x0;
						double ay = fy - y0;
						for (int c = 0; c < 3; c++)
						{
							double top = spx[y0 * sstride + x0 * 3 + c] * (1 - ax) + spx[y0 * sstride + x1 * 3 + c] * ax;
							double bottom = spx[y1 * sstride + x0 * 3 + c] * (1 - ax) + spx[y1 * sstride + x1 * 3 + c] * ax;
							dpx[o + c] = (byte)(top * (1 - ay) + bottom * ay + 0.5);
						}
					}
					else
					{
						// The source pixels under this pixel are averaged (at least one).
						int x0 = (int)((long)x * sw / dw);
						int x1 = Math.Max(x0 + 1, (int)((long)(x + 1) * sw / dw));
						int y0 = (int)((long)y * sh / dh);
						int y1 = Math.Max(y0 + 1, (int)((long)(y + 1) * sh / dh));
						int n = (x1 - x0) * (y1 - y0);
						for (int c = 0; c < 3; c++)
						{
							int sum = 0;
							for (int sy = y0; sy < y1; sy++)
							{
								for (int sx = x0; sx < x1; sx++)
								{
									sum += spx[sy * sstride + sx * 3 + c];
								}
							}
							dpx[o + c] = (byte)((sum + n / 2) / n);
						}
					}
				}
			}
			writeBits(dst, dpx);
			return dst;
		}

		/// <summary>
		/// 縦横比を保って client に収まる大きさ size と、中央に置く左上 point を求める.
		/// 画像がすでにその大きさなら false (拡大縮小不要)
		/// </summary>
		public static bool CalcStretchedSize(Size image, Size client, ref Size size, ref Point point)
		{
			if (image.Width <= 0 || image.Height <= 0)
			{
				return false;
			}
			// Compare the aspect ratios in integers: a wider picture fills the client's width.
			if ((long)image.Width * client.Height >= (long)image.Height * client.Width)
			{
				size = new Size(client.Width, (int)((long)image.Height * client.Width / image.Width));
			}
			else
			{
				size = new Size((int)((long)image.Width * client.Height / image.Height), client.Height);
			}
			point = new Point((client.Width - size.Width) / 2, (client.Height - size.Height) / 2);
			return size != image;
		}

		/// <summary>
		/// 主画面の大きさ、色深度、リフレッシュレート (わからないので 60)
		/// </summary>
		public static void GetDisplaySet(out Size size, out int bpp, out int freq)
		{
			size = Screen.PrimaryScreen.Bounds.Size;
			bpp = Screen.PrimaryScreen.BitsPerPixel;
			freq = 60;
		}

		/// <summary>
		/// 画面モードの変更
		/// </summary>
		public static bool ChangeDisplaySet(Size size, int bpp, int freq)
		{
			// Stand-in for the display-mode change (ChangeDisplaySettings): these machines have no
			// device to switch modes, so it always fails and the caller keeps the current mode.
			return false;
		}

		/// <summary>
		/// 拡張子 ext を progId に関連付ける (HKEY_CURRENT_USER\Software\Classes). 書けたら true
		/// </summary>
		public static bool SetShellOpen(string ext, string progId, string description, string command, string icon)
		{
			try
			{
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Classes\" + ext))
				{
					key.SetValue("", progId);
				}
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Classes\" + progId))
				{
					key.SetValue("", description);
					using (RegistryKey sub = key.CreateSubKey("DefaultIcon"))
					{
						sub.SetValue("", icon);
					}
					using (RegistryKey sub = key.CreateSubKey(@"shell\open\command"))
					{
						sub.SetValue("", command);
					}
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// ID3 タグを読む. 0 成功、-1 ファイルが読めない、-2 ID3 タグがない
		/// </summary>
		public static int GetID3TAG(string fname, out ID3TagStruct tag)
		{
			tag = new ID3TagStruct();
			try
			{
				using (TagLib.File file = TagLib.File.Create(fname))
				{
					if ((file.TagTypesOnDisk & (TagLib.TagTypes.Id3v1 | TagLib.TagTypes.Id3v2)) == 0)
					{
						return -2;
					}
					TagLib.Tag t = file.Tag;
					tag.Title = t.Title ?? "";
					tag.Artist = t.FirstPerformer ?? "";
					tag.Album = t.Album ?? "";
					tag.Year = (t.Year == 0) ? "" : t.Year.ToString();
					tag.Comment = t.Comment ?? "";
					tag.Track = (int)t.Track;
					tag.Genre = t.FirstGenre ?? "";
				}
				return 0;
			}
			catch (Exception)
			{
				return -1;
			}
		}

		/// <summary>
		/// ID3 タグを書く (ID3v2 がなければ作る. ID3v1 があればそれも書く). 失敗で false
		/// </summary>
		public static bool SetID3TAG(string fname, ID3TagStruct tag)
		{
			try
			{
				using (TagLib.File file = TagLib.File.Create(fname))
				{
					file.GetTag(TagLib.TagTypes.Id3v2, true);
					TagLib.Tag t = file.Tag;
					t.Title = tag.Title;
					t.Performers = String.IsNullOrEmpty(tag.Artist) ? new string[0] : new string[] { tag.Artist };
					t.Album = tag.Album;
					uint year;
					t.Year = uint.TryParse(tag.Year, out year) ? year : 0;
					t.Comment = tag.Comment;
					t.Track = (uint)Math.Max(0, tag.Track);
					t.Genres = String.IsNullOrEmpty(tag.Genre) ? new string[0] : new string[] { tag.Genre };
					file.Save();
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// ヘルプファイルをシステムの表示プログラムで開く. ないか開けなければ false
		/// </summary>
		public static bool CsHtmlHelp(string chmPath)
		{
			if (!File.Exists(chmPath))
			{
				return false;
			}
			try
			{
				ProcessStartInfo psi = new ProcessStartInfo(chmPath);
				psi.UseShellExecute = true;
				Process.Start(psi);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// TGA を Pfim で読んで 24bpp にする (読めなければ null)
		/// </summary>
		private static Bitmap tgaRead(string fname)
		{
			try
			{
				using (FileStream fs = File.OpenRead(fname))
				{
					Pfim.IImage img = Pfim.Targa.Create(fs, new Pfim.PfimConfig());
					Bitmap bm = new Bitmap(img.Width, img.Height, PixelFormat.Format24bppRgb);
					int stride;
					byte[] px = readBits(bm, out stride);
					byte[] data = img.Data;
					for (int y = 0; y < img.Height; y++)
					{
						for (int x = 0; x < img.Width; x++)
						{
							int o = y * stride + x * 3;
							int s = y * img.Stride;
							switch (img.Format)
							{
								case Pfim.ImageFormat.Rgb24:
									s += x * 3;
									px[o] = data[s];
									px[o + 1] = data[s + 1];
									px[o + 2] = data[s + 2];
									break;
								case Pfim.ImageFormat.Rgba32:
									s += x * 4;
									px[o] = data[s];
									px[o + 1] = data[s + 1];
									px[o + 2] = data[s + 2];
									break;
								case Pfim.ImageFormat.Rgb8:
									px[o] = px[o + 1] = px[o + 2] = data[s + x];
									break;
								case Pfim.ImageFormat.R5g5b5:
								case Pfim.ImageFormat.R5g5b5a1:
									int v = data[s + x * 2] | (data[s + x * 2 + 1] << 8);
									px[o] = (byte)((v & 0x1f) * 255 / 31);
									px[o + 1] = (byte)(((v >> 5) & 0x1f) * 255 / 31);
									px[o + 2] = (byte)(((v >> 10) & 0x1f) * 255 / 31);
									break;
								default:
									bm.Dispose();
									return null;
							}
						}
					}
					writeBits(bm, px);
					return bm;
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// 24bpp 画像の画素列 (行ごとに stride バイト)
		/// </summary>
		private static byte[] readBits(Bitmap bm, out int stride)
		{
			BitmapData bd = bm.LockBits(new Rectangle(Point.Empty, bm.Size), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
			stride = bd.Stride;
			byte[] px = new byte[bd.Stride * bm.Height];
			Marshal.Copy(bd.Scan0, px, 0, px.Length);
			bm.UnlockBits(bd);
			return px;
		}

		/// <summary>
		/// readBits で読んだ画素列を 24bpp 画像に書き戻す
		/// </summary>
		private static void writeBits(Bitmap bm, byte[] px)
		{
			BitmapData bd = bm.LockBits(new Rectangle(Point.Empty, bm.Size), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
			Marshal.Copy(px, 0, bd.Scan0, px.Length);
			bm.UnlockBits(bd);
		}

		private static Bitmap To24bpp(Image img)
		{
			Bitmap bm = new Bitmap(img.Width, img.Height, PixelFormat.Format24bppRgb);
			using (Graphics g = Graphics.FromImage(bm))
			{
				g.DrawImage(img, 0, 0, img.Width, img.Height);
			}
			return bm;
		}
	}
}
