using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Zalmevio
{
	/// <summary>
	/// 画像ライブラリ (読み込み、エフェクト)、ID3 タグ、関連付け、画面設定、ヘルプ
	/// </summary>
	public class CsCiLib32
	{
		/// <summary>
		/// JPEG ファイルを読む (読めなければ null)
		/// </summary>
		public static Bitmap f7JpgRead(string fname)
		{
			return f7ImageRead(fname);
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
		public static Bitmap f7RgbRead(string fname, int type) { throw new NotImplementedException(); }
		public static void f7ImageGamma24(ref Bitmap bm, double gamma) { throw new NotImplementedException(); }
		public static Bitmap f7ImageTone24(Bitmap bm, double level) { throw new NotImplementedException(); }
		public static Bitmap f7ImageMosaic24(Bitmap bm, int blocksize) { throw new NotImplementedException(); }
		public static void f7ImageAdd24(Bitmap dst, Point dstPos, Bitmap src, Point srcPos, Size size) { throw new NotImplementedException(); }
		public static Bitmap f7ImageZoom24(Bitmap bm, Size size) { throw new NotImplementedException(); }
		public static bool CalcStretchedSize(Size image, Size client, ref Size size, ref Point point) { throw new NotImplementedException(); }
		public static void GetDisplaySet(out Size size, out int bpp, out int freq) { throw new NotImplementedException(); }
		public static bool ChangeDisplaySet(Size size, int bpp, int freq) { throw new NotImplementedException(); }
		public static bool SetShellOpen(string ext, string progId, string description, string command, string icon) { throw new NotImplementedException(); }
		public static int GetID3TAG(string fname, out ID3TagStruct tag) { throw new NotImplementedException(); }
		public static bool SetID3TAG(string fname, ID3TagStruct tag) { throw new NotImplementedException(); }
		public static bool CsHtmlHelp(string chmPath) { throw new NotImplementedException(); }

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
