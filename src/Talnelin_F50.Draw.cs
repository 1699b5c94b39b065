using System;
using System.Drawing;
using Zalmevio;

namespace Talnelin
{
	public partial class Talnelin_F50
	{
		/// <summary>
		/// 効果なしで描く. SlideClear == 1 か、前の画像がはみ出すときは残りをクリア
		/// </summary>
		private void drawBitmap(Bitmap bm)
		{
			Point ptNow = slidePoint(bm);
			Rectangle rcNow = new Rectangle(ptNow, bm.Size);
			// Without SlideClear the rest is still cleared when the previous picture reaches
			// outside the new one, so no part of it stays on screen. The clear comes first:
			// Mono invalidates the region's whole bounds, which would erase the new picture.
			if (m_slParam.SlideClear == 1 ||
				(m_bmPrev != null && !rcNow.Contains(new Rectangle(m_ptPrev, m_bmPrev.Size))))
			{
				Region rg = new Region(new Rectangle(Point.Empty, ClientSize));
				rg.Exclude(rcNow);
				Invalidate(rg);
				Update();
				rg.Dispose();
			}
			Graphics g = CreateGraphics();
			g.DrawImage(bm, ptNow.X, ptNow.Y, bm.Width, bm.Height);
			g.Dispose();
			keepPrev(bm, ptNow);
		}

		/// <summary>
		/// 前の画像を 0.8 から 0.2 へ暗くしてからクリアし、新しい画像を描く
		/// </summary>
		private void drawFadeout(Bitmap bm)
		{
			fadeoutPrev();
			Point ptNow = slidePoint(bm);
			Invalidate();
			Update();
			Graphics g = CreateGraphics();
			g.DrawImage(bm, ptNow.X, ptNow.Y, bm.Width, bm.Height);
			g.Dispose();
			keepPrev(bm, ptNow);
		}

		/// <summary>
		/// 前の画像をフェードアウトし、新しい画像をフェードインする
		/// </summary>
		private void drawFadeinFadeout(Bitmap bm)
		{
			fadeoutPrev();
			drawFadein(bm);
			// drawFadein keeps no copy, so the picture now shown is remembered here.
			keepPrev(bm, slidePoint(bm));
		}

		/// <summary>
		/// 前の画像 (あれば) を 0.8, 0.6, 0.4, 0.2 の明るさで m_fadeinoutsleep ずつ描く
		/// </summary>
		private void fadeoutPrev()
		{
			if (m_bmPrev == null)
			{
				return;
			}
			double[] levels = { 0.8, 0.6, 0.4, 0.2 };
			Graphics g = CreateGraphics();
			foreach (double level in levels)
			{
				Bitmap bmTone = CsCiLib32.f7ImageTone24(m_bmPrev, level);
				g.DrawImage(bmTone, m_ptPrev.X, m_ptPrev.Y, bmTone.Width, bmTone.Height);
				bmTone.Dispose();
				CsWin32.CsSleep(m_fadeinoutsleep);
			}
			g.Dispose();
		}

		/// <summary>
		/// 画像の左上 (SlideCenter == 1 なら中央寄せ、それ以外は 0,0)
		/// </summary>
		private Point slidePoint(Bitmap bm)
		{
			if (m_slParam.SlideCenter == 1)
			{
				return new Point((ClientSize.Width - bm.Width) / 2, (ClientSize.Height - bm.Height) / 2);
			}
			return Point.Empty;
		}

		/// <summary>
		/// 表示中の画像の複製と位置を覚える (呼び出し側が bm を破棄するため)
		/// </summary>
		private void keepPrev(Bitmap bm, Point pt)
		{
			if (m_bmPrev != null)
			{
				m_bmPrev.Dispose();
			}
			m_bmPrev = (Bitmap)bm.Clone();
			m_ptPrev = pt;
		}
	}
}
