/*
 * Shows one image in a borderless, maximized black form through a picture box, either at its own
 * size and centred, scrolling when it is larger, or, when bctrl is true, at the size and position
 * CalcStretchedSize gives. The form owns a copy of the image, lays it out in Talnelin_F51_Load on
 * Load and on every resize, and disposes it on close. A click on the form or picture, or Escape,
 * Space or Enter, closes it; paging, Home, End and arrow keys scroll.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Zalmevio;

namespace Talnelin
{
    /// <summary>
    /// 単一画像表示
    /// </summary>
    public class Talnelin_F51 : System.Windows.Forms.Form
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.PictureBox pic_image;
		
        /// <summary>
        /// Owned copy shown by pic_image; disposed in OnClosed.
        /// </summary>
        private Image m_image;
        /// <summary>
        /// True selects stretched display, false natural size.
        /// </summary>
        private bool m_bctrl;

        public Talnelin_F51(Image image, bool bctrl)
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
            // Mono's PictureBox paints no 24bpp image, so the form shows and owns a 32bpp copy.
            m_image = new Bitmap(image); image.Dispose();
            m_bctrl = bctrl;
            // Under Mono a window manager maximizes the form after Load, so each resize lays out again.
            this.Resize += new System.EventHandler(this.Talnelin_F51_Load);
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.pic_image = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // pic_image
            // 
            this.pic_image.Location = new System.Drawing.Point(8, 8);
            this.pic_image.Name = "pic_image";
            this.pic_image.TabIndex = 0;
            this.pic_image.TabStop = false;
            this.pic_image.Click += new System.EventHandler(this.pic_image_Click);
            // 
            // Talnelin_F51
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(224, 152);
            this.ControlBox = false;
            this.Controls.Add(this.pic_image);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Talnelin_F51";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Talnelin_F51_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Also runs on every Resize, so it recomputes the layout from the current ClientSize each
        /// time.
        /// </summary>
        private void Talnelin_F51_Load(object sender, System.EventArgs e)
        {
			Size sizZoom = Size.Empty;
			Point ptZoom = Point.Empty;
			bool result;
			
            if (!m_bctrl)
            {
                pic_image.Size = new Size(m_image.Width, m_image.Height);
                // Example: a 640x480 image in a 1024x768 client sits at (192,144); a larger image
                // is clamped to (0,0) so its top-left stays reachable by scrolling.
                int cx = Math.Max(0, (ClientSize.Width - m_image.Width) / 2);
                int cy = Math.Max(0, (ClientSize.Height - m_image.Height) / 2);
                pic_image.Location = new Point(cx, cy);
            }
            else
            {
                // On false the image keeps its own size and is centred as in the natural-size
                // case.
                result = CsCiLib32.CalcStretchedSize(m_image.Size, ClientSize, ref sizZoom, ref ptZoom);
                if (result)
                {
                    pic_image.Size =  sizZoom;
                    pic_image.Location = ptZoom;
                    pic_image.SizeMode = PictureBoxSizeMode.StretchImage;
                }
                else
                {
                    pic_image.Size = new Size(m_image.Width, m_image.Height);
                    int cx = Math.Max(0, (ClientSize.Width - m_image.Width) / 2);
                    int cy = Math.Max(0, (ClientSize.Height - m_image.Height) / 2);
                    pic_image.Location = new Point(cx, cy);
                }
            }
            pic_image.Image = m_image;
		}

        protected override void OnClosed(System.EventArgs e)
        {
            base.OnClosed(e);
            // The picture box drops its reference before the image is disposed.
            pic_image.Image = null;
            if (m_image != null)
            {
                m_image.Dispose();
            }
            GC.Collect();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Close();
        }

        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape || 
                e.KeyCode == Keys.Space || 
                e.KeyCode == Keys.Enter)
            {
                Close();
            }
            else if (e.KeyCode == Keys.PageUp || 
                e.KeyCode == Keys.PageDown ||
                e.KeyCode == Keys.Home ||
                e.KeyCode == Keys.End ||
                e.KeyCode == Keys.Left ||
                e.KeyCode == Keys.Right ||
                e.KeyCode == Keys.Up ||
                e.KeyCode == Keys.Down)
            {
                // The getter reports the scroll offset as negative numbers, so they are negated
                // before being changed and assigned back.
                Point pt = this.AutoScrollPosition;
                pt.X = -pt.X;
                pt.Y = -pt.Y;
                if (e.KeyCode == Keys.PageUp)
                {
                    // PageUp and PageDown move both axes by 64.
                    pt.X -= 64;
                    pt.Y -= 64;
                }
                else if(e.KeyCode == Keys.Home)
                {
                    pt.X = 0;
                    pt.Y = 0;
                }
                else if(e.KeyCode == Keys.PageDown)
                {
                    pt.X += 64;
                    pt.Y += 64;
                }
                else if(e.KeyCode == Keys.End)
                {
                    // End scrolls so the image's bottom-right corner meets the client's.
                    pt.X = m_image.Width - ClientSize.Width;
                    pt.Y = m_image.Height - ClientSize.Height;
                }
                else if(e.KeyCode == Keys.Up)
                {
                    // Arrow keys move by 8, or by 32 while Ctrl is held.
                    if ((e.Modifiers & Keys.Control) > 0)
                    {
                        pt.Y -= 32;
                    }
                    else
                    {
                        pt.Y -= 8;
                    }
                }
                else if(e.KeyCode == Keys.Down)
                {
                    if ((e.Modifiers & Keys.Control) > 0)
                    {
                        pt.Y += 32;
                    }
                    else
                    {
                        pt.Y += 8;
                    }
                }
                else if(e.KeyCode == Keys.Left)
                {
                    if ((e.Modifiers & Keys.Control) > 0)
                    {
                        pt.X -= 32;
                    }
                    else
                    {
                        pt.X -= 8;
                    }
                }
                else if(e.KeyCode == Keys.Right)
                {
                    if ((e.Modifiers & Keys.Control) > 0)
                    {
                        pt.X += 32;
                    }
                    else
                    {
                        pt.X += 8;
                    }
                }
                AutoScrollPosition = pt;
            }
        }

        private void pic_image_Click(object sender, System.EventArgs e)
        {
            Close();
        }
    }
}
