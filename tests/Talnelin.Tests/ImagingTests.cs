/*
 * Checks the CsCiLib32 picture, tag and registry routines and the two picture windows, using small
 * pictures built in memory or written to temporary files. solid and temp supply the inputs, and
 * each test deletes its files in a finally block or at its end. Decoder tests save a picture and
 * read it back. Effect tests compare pixels against hand-worked values. Window tests show a form
 * and either read its colour back from the screen through ScreenColourAt or drive its private
 * timer handlers by reflection.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using Zalmevio;

namespace Talnelin.Tests
{
	public class ImagingTests
	{
		/// <summary>
		/// Builds a w×h bitmap in the given pixel format with every pixel set to c. The default is
		/// 24bpp; callers pass 32bppArgb where the point of the test is a non-24bpp input.
		/// </summary>
		static Bitmap solid(int w, int h, Color c, PixelFormat pf = PixelFormat.Format24bppRgb)
		{
			Bitmap bm = new Bitmap(w, h, pf);
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
					bm.SetPixel(x, y, c);
			return bm;
		}

		static string temp(string ext)
		{
			// A GUID name under the temp folder, so repeated runs do not reuse a file. Nothing is
			// created on disk here.
			return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ext);
		}

		[Fact]
		public void ReadersDecodeEachFormat()
		{
			string jpg = temp(".jpg"), bmp = temp(".bmp"), png = temp(".png"), tga = temp(".tga");
			try
			{
				// JPEG is lossy, so for this picture only the size, the pixel format and a red
				// value of 180–220 at the centre are checked, not the exact colour.
				using (Bitmap b = solid(8, 8, Color.FromArgb(200, 40, 40))) b.Save(jpg, ImageFormat.Jpeg);
				using (Bitmap b = solid(3, 2, Color.FromArgb(10, 20, 30))) b.Save(bmp, ImageFormat.Bmp);
				// A 32bpp PNG, so f7RgbRead below is seen handing back a 24bpp bitmap from a file
				// of another format.
				using (Bitmap b = solid(2, 2, Color.FromArgb(1, 2, 3), PixelFormat.Format32bppArgb)) b.Save(png, ImageFormat.Png);
				// 2x2 uncompressed 24-bit TGA, bottom row first: blue white / red green on top.
				byte[] head = { 0, 0, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 2, 0, 2, 0, 24, 0 };
				byte[] pix = { 255, 0, 0, 255, 255, 255, 0, 0, 255, 0, 255, 0 };
				// Written byte by byte because ImageFormat offers no TGA encoder for Bitmap.Save.
				using (FileStream fs = File.Create(tga)) { fs.Write(head, 0, head.Length); fs.Write(pix, 0, pix.Length); }

				using (Bitmap b = CsCiLib32.f7JpgRead(jpg))
				{
					Assert.Equal(new Size(8, 8), b.Size);
					Assert.Equal(PixelFormat.Format24bppRgb, b.PixelFormat);
					Assert.InRange(b.GetPixel(4, 4).R, 180, 220);
				}
				int bpp;
				// The out parameter reports 24 for this BMP. (2,1) is the bottom-right pixel of
				// the 3×2 picture.
				using (Bitmap b = CsCiLib32.f7ImageReadForce24bpp(bmp, out bpp))
				{
					Assert.Equal(24, bpp);
					Assert.Equal(PixelFormat.Format24bppRgb, b.PixelFormat);
					Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), b.GetPixel(2, 1).ToArgb());
				}
				using (Bitmap b = CsCiLib32.f7RgbRead(png, (int)CiTypes.ciPNG))
				{
					Assert.Equal(PixelFormat.Format24bppRgb, b.PixelFormat);
					Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), b.GetPixel(1, 1).ToArgb());
				}
				// Both CiTypes values for TGA must decode the same file to the same pixels, with
				// the file's last-stored row coming out at y = 0.
				foreach (CiTypes t in new[] { CiTypes.TGA, CiTypes.ciTGA })
				{
					using (Bitmap b = CsCiLib32.f7RgbRead(tga, (int)t))
					{
						Assert.Equal(Color.Red.ToArgb(), b.GetPixel(0, 0).ToArgb());
						Assert.Equal(Color.Lime.ToArgb(), b.GetPixel(1, 0).ToArgb());
						Assert.Equal(Color.Blue.ToArgb(), b.GetPixel(0, 1).ToArgb());
						Assert.Equal(Color.White.ToArgb(), b.GetPixel(1, 1).ToArgb());
					}
				}
				// Files no served decoder reads, and missing files, give null.
				File.Copy(tga, tga + ".mag");
				Assert.Null(CsCiLib32.f7RgbRead(tga + ".mag", (int)CiTypes.MAG));
				Assert.Null(CsCiLib32.f7RgbRead(tga + ".none", (int)CiTypes.TGA));
				Assert.Null(CsCiLib32.f7JpgRead(jpg + ".none"));
			}
			finally
			{
				// File.Delete does not throw for an absent file, so this cleanup works even when
				// the test stopped before creating some of these files.
				foreach (string f in new[] { jpg, bmp, png, tga, tga + ".mag" }) File.Delete(f);
			}
		}

		[Fact]
		public void EffectsComputePixelValues()
		{
			// Gamma works in place on 24bpp and replaces any other format by a 24bpp copy.
			Bitmap g = solid(2, 2, Color.FromArgb(64, 0, 255), PixelFormat.Format32bppArgb);
			// ref lets the routine replace g with a new 24bpp bitmap. At gamma 2.0 the expected
			// values leave 0 and 255 unchanged and raise 64 to 128.
			CsCiLib32.f7ImageGamma24(ref g, 2.0);
			Assert.Equal(PixelFormat.Format24bppRgb, g.PixelFormat);
			Assert.Equal(Color.FromArgb(128, 0, 255).ToArgb(), g.GetPixel(1, 1).ToArgb());
			g.Dispose();

			// Tone scales each channel by the factor. 200, 100 and 51 times 0.5 are expected as
			// 100, 50 and 26, so 25.5 rounds up.
			using (Bitmap src = solid(2, 1, Color.FromArgb(200, 100, 51)))
			using (Bitmap t = CsCiLib32.f7ImageTone24(src, 0.5))
				Assert.Equal(Color.FromArgb(100, 50, 26).ToArgb(), t.GetPixel(1, 0).ToArgb());

			// Blocks of 2 over 3x1: (0,0)-(1,0) averaged, the edge column alone.
			using (Bitmap src = solid(3, 1, Color.Black))
			{
				src.SetPixel(0, 0, Color.FromArgb(100, 0, 0));
				src.SetPixel(2, 0, Color.FromArgb(0, 0, 90));
				// With block size 2 the first block covers x 0–1. (100,0,0) and black average to
				// (50,0,0), and pixel 1 shows that average even though it started black.
				using (Bitmap m = CsCiLib32.f7ImageMosaic24(src, 2))
				{
					Assert.Equal(Color.FromArgb(50, 0, 0).ToArgb(), m.GetPixel(1, 0).ToArgb());
					Assert.Equal(Color.FromArgb(0, 0, 90).ToArgb(), m.GetPixel(2, 0).ToArgb());
				}
			}

			// Enlarging interpolates between pixel centres; shrinking averages.
			using (Bitmap src = solid(2, 1, Color.Black))
			{
				src.SetPixel(1, 0, Color.FromArgb(200, 200, 200));
				// 2×1 to 4×2. With centres aligned, destination column x samples source x/2 −
				// 0.25, clamped to the picture: −0.25→0, 0.25, 0.75 and 1.25→1. That gives red
				// values 0, 50, 150 and 200.
				using (Bitmap z = CsCiLib32.f7ImageZoom24(src, new Size(4, 2)))
				{
					Assert.Equal(new Size(4, 2), z.Size);
					Assert.Equal(new byte[] { 0, 50, 150, 200 }, new[] { z.GetPixel(0, 1).R, z.GetPixel(1, 1).R, z.GetPixel(2, 1).R, z.GetPixel(3, 1).R });
				}
				// Shrinking 2×1 to 1×1 averages black (0) and grey 200 to 100.
				using (Bitmap z = CsCiLib32.f7ImageZoom24(src, new Size(1, 1)))
					Assert.Equal(100, z.GetPixel(0, 0).G);
			}
		}

		[Fact]
		public void AddBlendsOnlyTheOverlapInPlace()
		{
			// The slide show's previous picture may be a 32bpp copy of a JPEG.
			using (Bitmap dst = solid(3, 3, Color.FromArgb(0, 0, 0), PixelFormat.Format32bppArgb))
			using (Bitmap src = solid(2, 2, Color.FromArgb(200, 100, 0)))
			{
				src.SetPixel(1, 1, Color.FromArgb(100, 100, 100));
				// Each call writes the average of the destination and source pixels. At (1,1),
				// black and 100 give 50. The two calls at (2,2) give 50 and then (50 + 100) / 2 =
				// 75, so results build up in dst; (0,0), outside every copied area, stays black.
				CsCiLib32.f7ImageAdd24(dst, new Point(1, 1), src, new Point(1, 1), new Size(1, 1));
				CsCiLib32.f7ImageAdd24(dst, new Point(2, 2), src, new Point(1, 1), new Size(1, 1));
				CsCiLib32.f7ImageAdd24(dst, new Point(2, 2), src, new Point(1, 1), new Size(1, 1));
				Assert.Equal(Color.FromArgb(50, 50, 50).ToArgb(), dst.GetPixel(1, 1).ToArgb());
				Assert.Equal(Color.FromArgb(75, 75, 75).ToArgb(), dst.GetPixel(2, 2).ToArgb());
				Assert.Equal(Color.Black.ToArgb(), dst.GetPixel(0, 0).ToArgb());
				// A zero-sized area must return without throwing; the test passes as long as the
				// call completes.
				CsCiLib32.f7ImageAdd24(dst, Point.Empty, src, Point.Empty, Size.Empty);
			}
		}

		[Fact]
		public void StretchFitsCentredAndSaysWhenNoResizeIsNeeded()
		{
			Size size = Size.Empty;
			Point pt = Point.Empty;
			// 400×100 into 200×200 scales by 0.5 to 200×50, centred at y = (200 − 50) / 2 = 75.
			// true means a resize is needed.
			Assert.True(CsCiLib32.CalcStretchedSize(new Size(400, 100), new Size(200, 200), ref size, ref pt));
			Assert.Equal(new Size(200, 50), size);
			Assert.Equal(new Point(0, 75), pt);
			// 10×20 into 200×100 enlarges by 5 to 50×100, centred at x = (200 − 50) / 2 = 75.
			Assert.True(CsCiLib32.CalcStretchedSize(new Size(10, 20), new Size(200, 100), ref size, ref pt));
			Assert.Equal(new Size(50, 100), size);
			Assert.Equal(new Point(75, 0), pt);
			// 50×100 already has the height of the 200×100 area, so false says no resize is
			// needed. The offset is still the centring one, (75,0).
			Assert.False(CsCiLib32.CalcStretchedSize(new Size(50, 100), new Size(200, 100), ref size, ref pt));
			Assert.Equal(new Point(75, 0), pt);
		}

		[Fact]
		public void ID3TagRoundTrip()
		{
			string mp3 = temp(".mp3");
			try
			{
				// Three MPEG-1 Layer III frames, 128 kbit/s 44.1 kHz (417 bytes each), no tag.
				byte[] data = new byte[417 * 3];
				// A frame header at the start of each 417-byte frame, with zeros after it. 144 ×
				// 128000 / 44100 = 417.96, which truncates to 417, the size of an unpadded MPEG-1
				// Layer III frame at these rates.
				for (int i = 0; i < 3; i++) { data[i * 417] = 0xFF; data[i * 417 + 1] = 0xFB; data[i * 417 + 2] = 0x90; }
				File.WriteAllBytes(mp3, data);
				ID3TagStruct tag;
				// A negative result means no tag was read. This holds both for a file with no tag
				// and for a missing file.
				Assert.True(CsCiLib32.GetID3TAG(mp3, out tag) < 0);
				Assert.True(CsCiLib32.GetID3TAG(mp3 + ".none", out tag) < 0);

				// The text fields are non-ASCII, so reading back an equal value shows that
				// SetID3TAG and GetID3TAG handle such text alike.
				tag = new ID3TagStruct { Title = "曲名", Artist = "歌手", Album = "盤", Year = "1999", Comment = "注", Track = 7, Genre = "Jazz" };
				Assert.True(CsCiLib32.SetID3TAG(mp3, tag));
				ID3TagStruct back;
				Assert.Equal(0, CsCiLib32.GetID3TAG(mp3, out back));
				Assert.Equal(tag, back);
				Assert.False(CsCiLib32.SetID3TAG(mp3 + ".none", tag));
			}
			finally
			{
				File.Delete(mp3);
			}
		}

		[Fact]
		public void ShellOpenWritesAssociation()
		{
			// A random extension and a ProgID built from it keep this test's registry keys apart
			// from real associations and from other runs.
			string ext = ".t" + Guid.NewGuid().ToString("N").Substring(0, 8);
			string prog = "TalnelinTest" + ext.Substring(1);
			try
			{
				// Written under HKCU\Software\Classes. The extension key's default value names the
				// ProgID, and the ProgID key holds the description, a DefaultIcon value and a
				// shell\open\command line.
				Assert.True(CsCiLib32.SetShellOpen(ext, prog, "カタログ", "/bin/app \"%1\"", "/bin/lib,0"));
				using (RegistryKey k = Registry.CurrentUser.OpenSubKey(@"Software\Classes\" + ext))
					Assert.Equal(prog, k.GetValue(""));
				using (RegistryKey k = Registry.CurrentUser.OpenSubKey(@"Software\Classes\" + prog))
				{
					Assert.Equal("カタログ", k.GetValue(""));
					Assert.Equal("/bin/lib,0", k.OpenSubKey("DefaultIcon").GetValue(""));
					Assert.Equal("/bin/app \"%1\"", k.OpenSubKey(@"shell\open\command").GetValue(""));
				}
			}
			finally
			{
				// The false argument makes each delete quiet when a key was never created, so
				// cleanup also works after a failed SetShellOpen.
				Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\" + ext, false);
				Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\" + prog, false);
			}
		}

		/// <summary>The colour on the screen at the centre of a control, once the window has painted.</summary>
		internal static Color ScreenColourAt(Control c)
		{
			// About 400 ms of message pumping (20 rounds of 20 ms) so the form has painted before
			// the screen is read.
			for (int i = 0; i < 20; i++) { Application.DoEvents(); Thread.Sleep(20); }
			using (Bitmap shot = new Bitmap(1, 1))
			{
				// Copies the one screen pixel under the centre of the control's client area into
				// the 1×1 bitmap.
				using (Graphics g = Graphics.FromImage(shot))
					g.CopyFromScreen(c.PointToScreen(new Point(c.ClientSize.Width / 2, c.ClientSize.Height / 2)), Point.Empty, new Size(1, 1));
				return shot.GetPixel(0, 0);
			}
		}

		[Fact]
		public void ViewerShowsA24bppJpegInItsColours()
		{
			string f = temp(".jpg");
			using (Bitmap bm = solid(120, 80, Color.Yellow)) bm.Save(f, ImageFormat.Jpeg);
			// The decoded bitmap goes straight to the viewer. Its format is asserted first, so a
			// wrong colour later points at the viewer rather than the decoder.
			Image img = CsCiLib32.f7JpgRead(f);
			Assert.Equal(PixelFormat.Format24bppRgb, img.PixelFormat);
			using (Talnelin_F51 frm = new Talnelin_F51(img, false))
			{
				frm.Show();
				Color c = ScreenColourAt(frm.Controls[0]);
				// Ranges rather than exact yellow because JPEG shifts colours slightly. The
				// assertion message shows the colour actually read.
				Assert.True(c.R > 200 && c.G > 200 && c.B < 60, c.ToString());
				frm.Close();
			}
			File.Delete(f);
		}

		[Fact]
		public void SlidesWithNoEffectAndWithOverlapStayOnTheScreen()
		{
			string a = temp(".bmp"), b = temp(".bmp");
			using (Bitmap bm = solid(40, 20, Color.Red)) bm.Save(a, ImageFormat.Bmp);
			using (Bitmap bm = solid(60, 30, Color.Blue)) bm.Save(b, ImageFormat.Bmp);
			CiPlayList list = new CiPlayList();
			foreach (string f in new[] { a, b }) list.Add(new CiPlayItem(CiTypes.ciBmp, f, ""));
			// The 60000 ms hold leaves the advance to the reflected timer_next_Tick call. Both
			// pictures are smaller than the 200×100 window and centred, so the window centre falls
			// inside each one.
			SlideParamStruct sp = new SlideParamStruct { SlideAuto = 1, SlideCenter = 1, SlideClear = 1, SlideEffect = 1, SlideHoldmsec = 60000, SlideGamma = 1.0, SlideWinsize = new Size(200, 100) };
			using (Talnelin_F50 frm = new Talnelin_F50(sp, list))
			{
				frm.F50Closed += s => { };
				frm.Show();
				// The first slide is always drawn with no effect, the next with the overlap.
				Assert.Equal(Color.Red.ToArgb(), ScreenColourAt(frm).ToArgb());
				// The private timer handler is invoked by reflection with a null sender, as it
				// would run when the timer fires.
				typeof(Talnelin_F50).GetMethod("timer_next_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { null, EventArgs.Empty });
				Assert.Equal(Color.Blue.ToArgb(), ScreenColourAt(frm).ToArgb());
				frm.Close();
			}
			File.Delete(a);
			File.Delete(b);
		}

		[Fact]
		public void SlideShowKeepsTheShownPictureAfterEachEffect()
		{
			string a = temp(".bmp"), b = temp(".bmp");
			using (Bitmap bm = solid(40, 20, Color.Red)) bm.Save(a, ImageFormat.Bmp);
			using (Bitmap bm = solid(60, 30, Color.Blue)) bm.Save(b, ImageFormat.Bmp);
			CiPlayList list = new CiPlayList();
			foreach (string f in new[] { a, b, a, b }) list.Add(new CiPlayItem(CiTypes.ciBmp, f, ""));
			SlideParamStruct sp = new SlideParamStruct { SlideAuto = 1, SlideCenter = 1, SlideClear = 1, SlideHoldmsec = 60000, SlideGamma = 1.0, SlideWinsize = new Size(200, 100) };
			Talnelin_F50 frm = null;
			try
			{
				// Each effect gets a fresh form over the same four-item list. After the first and
				// next ticks, m_bmPrev and m_ptPrev must hold the picture last shown and its
				// centred position.
				foreach (int effect in new[] { 3, 4, 0 })
				{
					sp.SlideEffect = effect;
					frm = new Talnelin_F50(sp, list);
					// Under Xvfb the border may change the client size once the window exists.
					IntPtr handle = frm.Handle;
					// Read only after the handle exists, so the expected positions use the final
					// client size. For example, a 200×100 client centres the 40×20 red picture at
					// (80,40).
					Size cs = frm.ClientSize;
					Type t = typeof(Talnelin_F50);
					Func<string, object> field = n => t.GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
					t.GetMethod("timer_first_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { null, EventArgs.Empty });
					Assert.Equal(new Point((cs.Width - 40) / 2, (cs.Height - 20) / 2), field("m_ptPrev"));
					t.GetMethod("timer_next_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { null, EventArgs.Empty });
					Bitmap prev = (Bitmap)field("m_bmPrev");
					// After the next tick the kept picture is the 60×30 blue one, centred at ((w −
					// 60)/2, (h − 30)/2), which is (70,35) for a 200×100 client.
					Assert.Equal(new Size(60, 30), prev.Size);
					Assert.Equal(Color.Blue.ToArgb(), prev.GetPixel(30, 15).ToArgb());
					Assert.Equal(new Point((cs.Width - 60) / 2, (cs.Height - 30) / 2), field("m_ptPrev"));
					frm.Dispose();
					// Cleared so the finally block does not dispose the same form a second time.
					frm = null;
				}
			}
			finally
			{
				if (frm != null) frm.Dispose();
				File.Delete(a);
				File.Delete(b);
			}
		}
	}
}
