/*
 * Shows the images of a playlist as a slideshow in a black form, either maximized without a border
 * or at a fixed size and position. nextBitmap walks the playlist from m_index, skips entries that
 * fail to load, and may zoom or gamma-correct the result; whenever it returns null the form
 * closes. After Load a one-shot timer shows the first image; in auto mode timer_next then shows
 * one image per tick with the chosen effect, while in manual mode a left click or Space advances.
 * Each caller disposes the bitmap it got once it is drawn, so the overlap and mosaic effects keep
 * their own copy of the last picture in m_bmPrev and m_ptPrev.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Zalmevio;

namespace Talnelin
{
	/// <summary>
	/// スクリーンセーバーrプレゼン
	/// </summary>
	public partial class Talnelin_F50 : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Handler type for F50Closed, which OnClosed raises with this form as sender.
        /// </summary>
        public delegate void F50ClosedEventHandler(object sender);
        private event F50ClosedEventHandler m_f50Closed;
        public event F50ClosedEventHandler F50Closed
        {
            // Adding and removing handlers are synchronized on the form instance.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_f50Closed += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_f50Closed -= value; }
        }

        /// <summary>
        /// Owned copy of the last picture drawn by drawOverwrap or drawMosaic, with its position in
        /// m_ptPrev; OnClosed disposes it.
        /// </summary>
        private System.Drawing.Bitmap m_bmPrev = null;
        private System.Drawing.Point m_ptPrev = System.Drawing.Point.Empty;
        /// <summary>
        /// Pauses passed to CsWin32.CsSleep between effect frames; they stay 0 unless set through
        /// FadeInOutSleep or OverwrapSleep.
        /// </summary>
        private int m_fadeinoutsleep = 0;
        private int m_overwrapsleep = 0;

        private System.Windows.Forms.Timer timer_first;
        private System.Windows.Forms.Timer timer_next;
        private SlideParamStruct m_slParam;
        private CiPlayList m_playList;
        /// <summary>
        /// Playlist position that nextBitmap tries next.
        /// </summary>
        private int m_index;

		public Talnelin_F50(SlideParamStruct slparam, CiPlayList playlist)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
            m_slParam = slparam;
            m_playList = playlist;
            m_index = 0;
            // Manual stepping turns off looping, cursor hiding and effects.
            if (m_slParam.SlideAuto == 0)
            {
                m_slParam.SlideLoop = 0;
                m_slParam.SlideCursor = 0;
                m_slParam.SlideEffect = 0;
            }
            // A zero width or height in the window size means full screen.
            if (m_slParam.SlideWinsize.Width == 0 || m_slParam.SlideWinsize.Height == 0)
            {
                FormBorderStyle = FormBorderStyle.None;
                WindowState = FormWindowState.Maximized;
                StartPosition = FormStartPosition.CenterScreen;
            	this.Text = "カタログマネージャ4 - SlideWindow";
            }
            else
            {
                // In windowed mode the cursor is never hidden.
                m_slParam.SlideCursor = 0;
                FormBorderStyle = FormBorderStyle.FixedSingle;
                WindowState = FormWindowState.Normal;
                StartPosition = FormStartPosition.Manual;
                ClientSize = m_slParam.SlideWinsize;
                Location = m_slParam.SlideWinpos;
            	this.Text = "カタログマネージャ4 - SlideWindow";
            }
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Talnelin_F50));
            this.timer_next = new System.Windows.Forms.Timer(this.components);
            this.timer_first = new System.Windows.Forms.Timer(this.components);
            this.timer_next.Tick += new System.EventHandler(this.timer_next_Tick);
            this.timer_first.Tick += new System.EventHandler(this.timer_first_Tick);
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(224, 152);
            this.ControlBox = false;
            this.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Talnelin_F50";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.Talnelin_F50_Load);
        }

        /// <summary>
        /// Write-only; read by drawOverwrap.
        /// </summary>
        public int OverwrapSleep
        {
            set { m_overwrapsleep = value; }
        }

        public int FadeInOutSleep
        {
            set { m_fadeinoutsleep = value; }
        }

        private void Talnelin_F50_Load(object sender, System.EventArgs e)
        {
            // Hidden here and shown again in OnClosed under the same condition.
            if (m_slParam.SlideCursor == 1)
            {
                Cursor.Hide();
            }
            // The first image is loaded from a timer tick rather than inside Load.
            timer_first.Interval = 10;
            timer_first.Enabled = true;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Subscribers are told before the timer stops and the playlist and bitmap are
            // released.
            m_f50Closed(this);
            timer_next.Enabled = false;
            if (m_slParam.SlideCursor == 1)
            {
                Cursor.Show();
            }
            // Clears the playlist object the caller passed in.
            m_playList.Clear();
            if (m_bmPrev != null)
            {
                m_bmPrev.Dispose();
            }
            GC.Collect();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Mouse stepping works only in manual mode.
            if (m_slParam.SlideAuto == 0)
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    System.Drawing.Bitmap bm = this.nextBitmap();
                    if (bm == null)
                    {
                        this.Close();
                        return;
                    }
                    this.drawBitmap(bm);
                    // nextBitmap returns a new bitmap each time, so it is disposed once drawn.
                    bm.Dispose();
                }
            }
        }

        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
                return;
            }
            // Escape closes in any mode; Space steps only in manual mode.
            if (e.KeyCode == Keys.Space && m_slParam.SlideAuto == 0)
            {
                System.Drawing.Bitmap bm = this.nextBitmap();
                if (bm == null)
                {
                    this.Close();
                    return;
                }
                this.drawBitmap(bm);
                bm.Dispose();
            }
        }

        private void timer_first_Tick(object sender, System.EventArgs e)
        {
            // One-shot: after the first image, timer_next takes over in auto mode.
            timer_first.Enabled = false;
            System.Drawing.Bitmap bm = this.nextBitmap();
            if (bm == null)
            {
                Close();
                return;
            }
            this.drawBitmap(bm);
            bm.Dispose();
            if (m_slParam.SlideAuto == 1)
            {
                //ここでホールド時間settings
                timer_next.Interval = Math.Max(10, m_slParam.SlideHoldmsec);
                timer_next.Enabled = true;
            }
        }

        private void timer_next_Tick(object sender, System.EventArgs e)
        {
            System.Drawing.Bitmap bm = this.nextBitmap();
            if (bm == null)
            {
                Close();
                return;
            }
            // Effect values other than 1 to 5 fall back to a plain draw.
            switch(m_slParam.SlideEffect)
            {
                default:
                    drawBitmap(bm);
                    break;
                case 1:
                    drawOverwrap(bm);
                    break;
                case 2:
                    drawFadein(bm);
                    break;
                case 3:
                    drawFadeout(bm);
                    break;
                case 4:
                    drawFadeinFadeout(bm);
                    break;
                case 5:
                    drawMosaic(bm);
                    break;
            }
            bm.Dispose();
            GC.Collect();
        }

        private void drawOverwrap(System.Drawing.Bitmap bm)
        {
            int cx = 0;
            int cy = 0;
            // Centring example: a 640x480 picture in an 800x600 client gives cx 80, cy 60; a
            // picture larger than the client gets negative offsets.
            if (m_slParam.SlideCenter == 1)
            {
                cx = (ClientSize.Width - bm.Width) / 2;
                cy = (ClientSize.Height - bm.Height) / 2;
            }
            System.Drawing.Point ptNow = new Point(cx, cy);
            System.Drawing.Rectangle rcNow = new System.Drawing.Rectangle(ptNow, bm.Size);
            Graphics g = CreateGraphics();
            if (m_bmPrev != null)
            {
                System.Drawing.Rectangle rcPrev = new Rectangle(m_ptPrev, m_bmPrev.Size);
                System.Drawing.Rectangle rcXor = rcPrev;
                // rcXor is the overlap of the previous and new pictures; e.g. previous at (0,0)
                // 800x600 and new at (80,60) 640x480 give (80,60) 640x480, so the offsets passed
                // below are (80,60) in the previous bitmap and (0,0) in the new one.
                rcXor.Intersect(rcNow);
                // Called twice with the same arguments, each time followed by drawing the previous
                // bitmap and a pause.
                CsCiLib32.f7ImageAdd24(m_bmPrev,
                    new Point(rcXor.X-rcPrev.X, rcXor.Y-rcPrev.Y),
                    bm,
                    new Point(rcXor.X-rcNow.X, rcXor.Y-rcNow.Y),
                    new Size(rcXor.Width, rcXor.Height));
                g.DrawImage(m_bmPrev, m_ptPrev.X, m_ptPrev.Y, m_bmPrev.Width, m_bmPrev.Height);
                CsWin32.CsSleep(m_overwrapsleep);
                CsCiLib32.f7ImageAdd24(m_bmPrev,
                    new Point(rcXor.X-rcPrev.X, rcXor.Y-rcPrev.Y),
                    bm,
                    new Point(rcXor.X-rcNow.X, rcXor.Y-rcNow.Y),
                    new Size(rcXor.Width, rcXor.Height));
                g.DrawImage(m_bmPrev, m_ptPrev.X, m_ptPrev.Y, m_bmPrev.Width, m_bmPrev.Height);
                CsWin32.CsSleep(m_overwrapsleep);
            }
            // Repaints the background everywhere except where the new picture goes, so leftovers
            // of a larger previous picture are erased.
            System.Drawing.Region rg2 = new Region(new Rectangle(Point.Empty, ClientSize));
            rg2.Exclude(rcNow);
            Invalidate(rg2);
            Update();
            rg2.Dispose();
            // Mono invalidates the region's whole bounds, so the new picture is drawn after.
            g.DrawImage(bm, cx, cy, bm.Width, bm.Height);
            g.Dispose();
            if (m_bmPrev != null)
            {
                m_bmPrev.Dispose();
            }
            // A clone is kept because the caller disposes bm after this returns.
            m_bmPrev = (System.Drawing.Bitmap) bm.Clone();
            m_ptPrev = ptNow;
        }

        private void drawFadein(System.Drawing.Bitmap bm)
        {
            int cx = 0;
            int cy = 0;
            System.Drawing.Graphics g;
            // Four intermediate tones, from 0.2 to 0.8 of the image.
            System.Drawing.Bitmap[] bmTemp = new Bitmap[4];
            // The whole client is repainted first so the old picture is gone before the fade
            // starts.
            Invalidate();
            Update();

            if (m_slParam.SlideCenter == 1)
            {
                cx = (ClientSize.Width - bm.Width) / 2;
                cy = (ClientSize.Height - bm.Height) / 2;
            }
            bmTemp[0] = CsCiLib32.f7ImageTone24(bm, 0.2);
            bmTemp[1] = CsCiLib32.f7ImageTone24(bm, 0.4);
            bmTemp[2] = CsCiLib32.f7ImageTone24(bm, 0.6);
            bmTemp[3] = CsCiLib32.f7ImageTone24(bm, 0.8);
            g = CreateGraphics();
            // Each tone is drawn, held for the pause and disposed; the full image is drawn last.
            for (int i = 0;i < 4;i++)
            {
                g.DrawImage(bmTemp[i], cx, cy, bm.Width, bm.Height);
                CsWin32.CsSleep(m_fadeinoutsleep);
                bmTemp[i].Dispose();
            }
            g.DrawImage(bm, cx, cy, bm.Width, bm.Height);
            g.Dispose();
        }

        private void drawMosaic(System.Drawing.Bitmap bm)
        {
            int cx = 0;
            int cy = 0;
            System.Drawing.Graphics g;
            System.Drawing.Bitmap mosaic;
            // The mosaic-out of the old picture runs only when one is stored, so the first
            // transition shows just the mosaic-in.
            if (m_bmPrev != null)
            {
                g = CreateGraphics();
                // Passes 4, 8, 16, 32, 64 and 128 in turn, six frames.
                for (int i = 4; i <= 128; i *= 2)
                {
                    mosaic = CsCiLib32.f7ImageMosaic24(m_bmPrev, i);
                    g.DrawImage(mosaic,
                        m_ptPrev.X,
                        m_ptPrev.Y,
                        mosaic.Width,
                        mosaic.Height);
                    mosaic.Dispose();
                }
                g.Dispose();
            }
            if (m_slParam.SlideCenter == 1)
            {
                cx = (ClientSize.Width - bm.Width) / 2;
                cy = (ClientSize.Height - bm.Height) / 2;
            }
            System.Drawing.Point ptNow = new Point(cx, cy);
            System.Drawing.Region rg2 = new Region(new Rectangle(Point.Empty, ClientSize));
            rg2.Exclude(new Rectangle(ptNow, bm.Size));
            Invalidate(rg2);
            Update();
            rg2.Dispose();
            g = CreateGraphics();
            // The same six values in reverse, 128 down to 4, then the plain image.
            for (int i = 128; i >= 4; i /= 2)
            {
                mosaic = CsCiLib32.f7ImageMosaic24(bm, i);
                g.DrawImage(mosaic,
                    cx,
                    cy,
                    mosaic.Width,
                    mosaic.Height);
                mosaic.Dispose();
            }
            g.DrawImage(bm, cx, cy, bm.Width, bm.Height);
            g.Dispose();
            if (m_bmPrev != null)
            {
                m_bmPrev.Dispose();
            }
            // Kept as a clone because the caller disposes bm.
            m_bmPrev = (System.Drawing.Bitmap) bm.Clone();
            m_ptPrev = ptNow;
        }

        private System.Drawing.Bitmap nextBitmap()
        {
            string filename;
            CiTypes citype;
            System.Drawing.Bitmap bmImage = null;
            int tried = 0;
            while(true)
            {
				// Reaching the end returns null unless looping, in which case the index wraps to
				// 0. Null is also returned once every entry has been tried.
				if (m_index >= m_playList.Count)
					{
						if (m_slParam.SlideLoop == 0)
						{
							return null;
						}
						else
						{
							m_index = 0;
						}
					}
					// Caps load attempts at Count: with 3 entries that all fail, the fourth pass
					// compares 3 with 3 and returns null; an empty list returns null at once,
					// looping or not.
					if (tried++ == m_playList.Count)
					{
						return null;
					}
					filename = m_playList.Item(m_index).OrgFilename;
                    citype = m_playList.Item(m_index).CiType;
                    // Entry types not named here leave bmImage null, so the entry is skipped like
                    // a failed read.
                    if (citype == CiTypes.ciJpeg)
                    {
                        bmImage = CsCiLib32.f7JpgRead(filename);
                    }
                    else if (citype == CiTypes.ciDM2 || citype == CiTypes.ciBmp ||
                        citype == CiTypes.ciDIB)
                    {
                        int wid = 0;
                        bmImage = CsCiLib32.f7ImageReadForce24bpp(filename, out wid);
                    }
                    else if (citype == CiTypes.ciPCX || citype == CiTypes.ciTGA ||
                        citype == CiTypes.ciTIF || citype == CiTypes.ciPNG)
                    {
                        bmImage = CsCiLib32.f7RgbRead(filename, (int) citype);
                    }
                if (bmImage != null)
                {
                    break;
                }
                m_index++;
            }
            System.Drawing.Bitmap bm;
            // When CalcStretchedSize returns false the loaded image is used at its own size.
            if (m_slParam.SlideZoom == 1)
            {
                Size sizZoom = Size.Empty;
                Point ptZoom = Point.Empty;
                if (CsCiLib32.CalcStretchedSize(bmImage.Size, ClientSize, ref sizZoom, ref ptZoom))
                {
                    bm = CsCiLib32.f7ImageZoom24(bmImage, sizZoom);
                    bmImage.Dispose();
                }
                else
                {
                    bm = bmImage;
                }
            }
            else
            {
                bm = bmImage;
            }
            // Gamma is applied only when no transition effect is set.
            if (m_slParam.SlideEffect == 0)
            {
                if (m_slParam.SlideGamma != 1.0)
                {
                    CsCiLib32.f7ImageGamma24(ref bm, m_slParam.SlideGamma);
                }
            }
            // Advances past the entry just returned, so the next call starts with the following
            // one.
            m_index++;
            return bm;
        }
    }
}
