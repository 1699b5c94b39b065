/*
 * Holds one catalog entry: its file name, title, comment, type, original image size and depth,
 * marks for each plane, stored order and thumbnail. The file constructor checks that the file
 * exists and that its extension is known, reads the image through ReadImage, keeps only the
 * reduced copy from MakeThumbnail and disposes the full image.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace Zalmevio
{
	/// <summary>
	/// カタログ項目 1 件 (クリップボード、ドラッグ＆ドロップで CiItem[] として渡すため Serializable)
	/// </summary>
	[Serializable]
	public class CiItem
	{
		public string  orgFilename = "";	// オリジナルファイル名
		public string  Title = "";			// 表示名
		public string  Comment = "";		// コメント
		public CiTypes ciType = CiTypes.UNKNOWN;
		public int     orgWidth;			// オリジナル画像の大きさ
		public int     orgHeight;
		public int     orgBpp;
		/// <summary>
		/// Three planes match the 0..2 range of CPanelBoard.MarkPlane.
		/// </summary>
		public int[]   slideMark = new int[3];	// マークプレーン 0..2 ごとのマーク (1: マーク)
		public int     seqNo;				// 記憶した並び順
		public Bitmap  thumbnail;			// サムネイル (なければ null)

		/// <summary>サムネイルの最大の大きさ</summary>
		public const int ThumbWidth  = 128;
		public const int ThumbHeight = 96;

		/// <summary>
		/// 空の項目 (CMN ファイルの読み込み用)
		/// </summary>
		public CiItem()
		{
		}

		/// <summary>
		/// ファイルから項目を作る. 画像ならサムネイルも作る
		/// </summary>
		/// <exception cref="FileNotFoundException">ファイルがない</exception>
		/// <exception cref="ArgumentException">扱えない種別のファイル</exception>
		public CiItem(string fname)
		{
			if (!File.Exists(fname))
			{
				throw new FileNotFoundException("ファイルが見つかりません.", fname);
			}
			CiTypes type = CiList.isCiType(fname);
			if (type == CiTypes.UNKNOWN)
			{
				throw new ArgumentException("扱えない種別のファイルです: " + fname, "fname");
			}
			orgFilename = fname;
			Title       = Path.GetFileName(fname);
			ciType      = type;
			int bpp;
			// For types that are not images, ReadImage returns null, which leaves size, depth and
			// thumbnail unset.
			using (Bitmap bm = ReadImage(fname, type, out bpp))
			{
				if (bm != null)
				{
					orgWidth  = bm.Width;
					orgHeight = bm.Height;
					orgBpp    = bpp;
					thumbnail = MakeThumbnail(bm);
				}
			}
		}

		/// <summary>
		/// 種別に応じた読み込み器で画像を読む (画像でないか読めなければ null)
		/// </summary>
		internal static Bitmap ReadImage(string fname, CiTypes type, out int bpp)
		{
			// bpp defaults to 24; the 24-bit reader may replace it, and types that are not images
			// set it to 0.
			bpp = 24;
			switch (type)
			{
				case CiTypes.JPG:
					return CsCiLib32.f7JpgRead(fname);
				case CiTypes.BMP:
				case CiTypes.GIF:
				case CiTypes.PNG:
					return CsCiLib32.f7ImageReadForce24bpp(fname, out bpp);
				case CiTypes.TGA:
				case CiTypes.PCD:
				case CiTypes.Q0:
				case CiTypes.RAW:
				case CiTypes.MAG:
					return CsCiLib32.f7RgbRead(fname, (int)type);
				default:
					bpp = 0;
					return null;
			}
		}

		/// <summary>
		/// 縦横比を保って 128×96 に収まるサムネイルを作る (拡大はしない)
		/// </summary>
		internal static Bitmap MakeThumbnail(Bitmap bm)
		{
			// The scale is capped at 1 so images are never enlarged. 640×480 gives min(0.2, 0.2) =
			// 0.2 and a 128×96 thumbnail, while 100×50 stays 100×50.
			double scale = Math.Min(1.0, Math.Min((double)ThumbWidth / bm.Width, (double)ThumbHeight / bm.Height));
			// Max(1) keeps very thin images valid: 1000×10 scales by 0.128 to 128×1.
			int w = Math.Max(1, (int)Math.Round(bm.Width * scale));
			int h = Math.Max(1, (int)Math.Round(bm.Height * scale));
			// The thumbnail is a separate bitmap, so it survives when the caller disposes bm.
			Bitmap thumb = new Bitmap(w, h);
			using (Graphics g = Graphics.FromImage(thumb))
			{
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.DrawImage(bm, 0, 0, w, h);
			}
			return thumb;
		}
	}
}
