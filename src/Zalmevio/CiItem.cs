using System;
using System.Drawing;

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
		public int[]   slideMark = new int[3];	// マークプレーン 0..2 ごとのマーク (1: マーク)
		public int     seqNo;				// 記憶した並び順
		public Bitmap  thumbnail;			// サムネイル (なければ null)
	}
}
