using System;
using System.Drawing;

namespace Zalmevio
{
	/// <summary>
	/// スライド表示のパラメータ (値の比較は Equals で)
	/// </summary>
	[Serializable]
	public struct SlideParamStruct
	{
		public int    SlideAuto;		// 1: 自動送り 0: 手動送り
		public int    SlideCenter;		// 1: 中央に表示
		public int    SlideClear;		// 1: 画面をクリア
		public int    SlideCursor;		// 1: カーソルを隠す
		public int    SlideEffect;		// 0..5: なし/オーバーラップ/フェードイン/フェードアウト/フェードイン・アウト/モザイク
		public double SlideGamma;		// ガンマ補正値 (1.0 で補正なし)
		public int    SlideHoldmsec;	// 表示時間(ms)
		public int    SlideLoop;		// 1: ループ
		public int    SlideMarkmode;	// 0: マーク無視 1: マーク項目のみ 2: マーク項目以外
		public int    SlideZoom;		// 1: 画面に合わせて拡大縮小
		public Size   SlideWinsize;		// Empty で全画面
		public Point  SlideWinpos;
		public int    SlScreenChangeUse;
		public int    SlScreenChangeWidth;
		public int    SlScreenChangeHeight;
		public int    SlScreenChangeBpp;
		public int    SlScreenChangeFreq;
	}

	/// <summary>
	/// MP3 ファイルの ID3 タグ
	/// </summary>
	public struct ID3TagStruct
	{
		public string Title;
		public string Artist;
		public string Album;
		public string Year;
		public string Comment;
		public int    Track;
		public string Genre;
	}

	/// <summary>
	/// 確認・操作結果の 1 件 (Talnelin_F04 が一覧表示する)
	/// </summary>
	/// <remarks>
	/// ivalue: 1 無視(中断) -1 ファイルが存在しない -2 コピー失敗 -3 削除失敗 -4 同じ名前 -5 追加失敗
	/// </remarks>
	public class AnsCheck
	{
		public int    ivalue;
		public string fname;
		public int    index;
	}
}
