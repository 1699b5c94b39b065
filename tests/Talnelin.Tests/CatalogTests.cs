/*
 * Tests CiList's catalog handling. They cover saving and loading .cmn files, the LoadCmnEz result
 * codes, sorting by each key, per-plane marks, comment export and import, and building play lists
 * and internal player lists. xUnit makes a new instance for each test, so each test gets its own
 * temp folder, which Dispose deletes with everything in it. The helpers build real pictures when
 * image size and thumbnails matter, and build bare CiItems otherwise.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zalmevio;

namespace Talnelin.Tests
{
	public class CatalogTests : IDisposable
	{
		private readonly string m_dir = Path.Combine(Path.GetTempPath(), "cattest_" + Guid.NewGuid().ToString("N"));

		public CatalogTests() { Directory.CreateDirectory(m_dir); }
		public void Dispose() { Directory.Delete(m_dir, true); }

		/// <summary>
		/// Saves a blank bitmap of the given size and format so that loading can read real
		/// dimensions and make a thumbnail.
		/// </summary>
		private string Picture(string name, int w, int h, ImageFormat fmt)
		{
			string path = Path.Combine(m_dir, name);
			using (Bitmap bm = new Bitmap(w, h)) bm.Save(path, fmt);
			return path;
		}
		/// <summary>
		/// Builds an item without reading any file, with the file name as its title.
		/// </summary>
		private static CiItem Ci(string fname, CiTypes type, string comment = "", int seq = 0)
		{
			CiItem ci = new CiItem();
			ci.orgFilename = fname; ci.Title = Path.GetFileName(fname); ci.ciType = type;
			ci.Comment = comment; ci.seqNo = seq;
			return ci;
		}
		private static string[] Names(CiList list)
		{
			return Enumerable.Range(0, list.Count).Select(i => Path.GetFileName(list.Item(i).orgFilename)).ToArray();
		}

		[Fact]
		public void SavedCatalogLoadsBackWhole()
		{
			string mp3 = Path.Combine(m_dir, "song.mp3");
			// A one-byte text file with an .mp3 name is enough to be typed MP3 and gets no
			// thumbnail.
			File.WriteAllText(mp3, "x");
			SlideParamStruct sp = new SlideParamStruct();
			sp.SlideAuto = 1; sp.SlideEffect = 3; sp.SlideGamma = 1.5; sp.SlideHoldmsec = 2500;
			sp.SlideMarkmode = 2; sp.SlideWinsize = new Size(800, 600); sp.SlideWinpos = new Point(10, 20);
			sp.SlScreenChangeUse = 1; sp.SlScreenChangeFreq = 60;
			CiList list = new CiList(sp);
			list.Add(new CiItem(Picture("wide.png", 400, 100, ImageFormat.Png)));
			list.Add(new CiItem(Picture("写真.jpg", 60, 90, ImageFormat.Jpeg)));
			list.Add(new CiItem(mp3));
			list.Item(0).Comment = "一行目\r\n二行目";
			// The arguments are (plane, index, value): this marks 写真.jpg on plane 2, which reads
			// back as slideMark {0,0,1}.
			list.SetMark(2, 1, 1);
			list.Sort(0, 1);
			// The sequence numbers are taken in descending name order (写真 0, wide 1, song 2).
			// Sort(3, 0) later restores that order, which shows that seqNo survives saving.
			list.BuildSeqno();
			list.Sort(0, 0);
			list.X = 6; list.Y = 3; list.UseInternalAudio = 0;
			string cmn = Path.Combine(m_dir, "a.cmn");
			Assert.True(list.SaveCmn(cmn));
			// A successful save clears Changed.
			Assert.False(list.Changed);

			CiList back = new CiList();
			using (ProgressBar pb = new ProgressBar())
			{
				Assert.Equal(1, back.LoadCmn(cmn, pb));
				// The bar's maximum becomes the item count, 3, and its value is left at 0.
				Assert.Equal(3, pb.Maximum);
				Assert.Equal(0, pb.Value);
			}
			Assert.False(back.Changed);
			// SlideParam is compared with Equals, and every field set above must come back.
			Assert.True(sp.Equals(back.SlideParam));
			// UseInternalVideo is never set here and reads back as 1.
			Assert.Equal(new[] { 6, 3, 0, 1 }, new[] { back.X, back.Y, back.UseInternalAudio, back.UseInternalVideo });
			Assert.Equal(new[] { "song.mp3", "wide.png", "写真.jpg" }, Names(back));
			CiItem png = back.Item(1);
			Assert.Equal(CiTypes.PNG, png.ciType);
			Assert.Equal("一行目\r\n二行目", png.Comment);
			Assert.Equal(new[] { 400, 100 }, new[] { png.orgWidth, png.orgHeight });
			// 400×100 is scaled to 128 wide with the aspect kept: 100 × 128 / 400 = 32. The 60×90
			// picture is smaller and keeps its size.
			Assert.Equal(new Size(128, 32), png.thumbnail.Size);
			Assert.Equal(new Size(60, 90), back.Item(2).thumbnail.Size);
			Assert.Equal(new[] { 0, 0, 1 }, back.Item(2).slideMark);
			Assert.Null(back.Item(0).thumbnail);
			Assert.Equal(CiTypes.MP3, back.Item(0).ciType);
			back.Sort(3, 0);
			Assert.Equal(new[] { "写真.jpg", "wide.png", "song.mp3" }, Names(back));
		}

		[Fact]
		public void LoadCmnTellsMissingForeignAndBrokenFiles()
		{
			string txt = Path.Combine(m_dir, "note.cmn");
			File.WriteAllText(txt, "this is plain text, not a catalog");
			string shortFile = Path.Combine(m_dir, "short.cmn");
			File.WriteAllText(shortFile, "TAL");
			string cut = Path.Combine(m_dir, "cut.cmn");
			CiList list = new CiList();
			list.Add(Ci("/x/a.jpg", CiTypes.JPG, "c"));
			list.SaveCmn(cut);
			byte[] bytes = File.ReadAllBytes(cut);
			// Cutting the last 5 bytes leaves a catalog with a valid start but broken data.
			File.WriteAllBytes(cut, bytes.Take(bytes.Length - 5).ToArray());

			// A missing file gives -1, and a file that is not a catalog, even a three-byte one,
			// gives -2. The truncated catalog gives 0 rather than the 1 a full load returns.
			Assert.Equal(-1, new CiList().LoadCmnEz(Path.Combine(m_dir, "none.cmn")));
			Assert.Equal(-2, new CiList().LoadCmnEz(txt));
			Assert.Equal(-2, new CiList().LoadCmnEz(shortFile));
			Assert.Equal(0, new CiList().LoadCmnEz(cut));
		}

		[Fact]
		public void SortOrdersByEachKeyBothWaysAndKeepsTiesInPlace()
		{
			CiList list = new CiList();
			list.Add(Ci("/d/b.PNG", CiTypes.PNG, "x", 2));
			list.Add(Ci("/a/C.jpg", CiTypes.JPG, "Y", 0));
			list.Add(Ci("/c/a.png", CiTypes.PNG, "x", 3));
			list.Add(Ci("/b/d.bmp", CiTypes.BMP, "z", 1));
			list.Changed = false;

			// Key 0 is the file name, compared without regard to case, so C.jpg falls between b
			// and d. Sorting sets Changed.
			list.Sort(0, 0);
			Assert.True(list.Changed);
			Assert.Equal(new[] { "a.png", "b.PNG", "C.jpg", "d.bmp" }, Names(list));
			list.Sort(0, 1);
			Assert.Equal(new[] { "d.bmp", "C.jpg", "b.PNG", "a.png" }, Names(list));
			list.Sort(1, 0);
			Assert.Equal(new[] { "d.bmp", "C.jpg", "a.png", "b.PNG" }, Names(list));
			list.Sort(1, 1);
			Assert.Equal(new[] { "b.PNG", "a.png", "C.jpg", "d.bmp" }, Names(list));
			// Key 2 is the comment, compared without regard to case, so "Y" sits between x and z.
			// The two "x" items keep their previous order, b.PNG before a.png.
			list.Sort(2, 0);
			Assert.Equal(new[] { "b.PNG", "a.png", "C.jpg", "d.bmp" }, Names(list));
			// Descending order also keeps the tied b.PNG before a.png instead of reversing them.
			list.Sort(2, 1);
			Assert.Equal(new[] { "d.bmp", "C.jpg", "b.PNG", "a.png" }, Names(list));
			// Key 3 is seqNo (2, 0, 3, 1), so ascending order gives C(0), d(1), b(2), a(3).
			list.Sort(3, 0);
			Assert.Equal(new[] { "C.jpg", "d.bmp", "b.PNG", "a.png" }, Names(list));
			list.Sort(3, 1);
			Assert.Equal(new[] { "a.png", "b.PNG", "d.bmp", "C.jpg" }, Names(list));
		}

		[Fact]
		public void MarksStayOnTheirPlane()
		{
			CiList list = new CiList();
			for (int i = 0; i < 5; i++) list.Add(Ci("/p/" + i + ".jpg", CiTypes.JPG));
			list.SetMark(1, new[] { 1, 3 }, 1);
			list.SetMark(1, 4, 1);
			// Setting value 0 clears the mark on 3, leaving plane 1 with indexes 1 and 4.
			list.SetMark(1, 3, 0);

			Assert.Equal(new int[0], list.FindMarked(0));
			Assert.False(list.isExistMarkedItem(0));
			Assert.Equal(new[] { 1, 4 }, list.FindMarked(1));
			// The two-argument form is (start index, plane) and returns the first marked index at
			// or after start, or -1.
			Assert.Equal(4, list.FindMarked(2, 1));
			Assert.Equal(-1, list.FindMarked(0, 0));
			// SetMarkAll(plane, value) touches only its own plane: plane 2 becomes fully marked
			// while plane 1 is cleared.
			list.SetMarkAll(2, 1);
			list.SetMarkAll(1, 0);
			Assert.False(list.isExistMarkedItem(1));
			Assert.Equal(5, list.FindMarked(2).Length);
		}

		[Fact]
		public void ExportedCommentsImportBack()
		{
			CiList list = new CiList();
			list.Add(Ci("/m/one.jpg", CiTypes.JPG, "first line\r\nsecond \\n line"));
			list.Add(Ci("/m/two.mp3", CiTypes.MP3, "タブ\tあり"));
			list.Add(Ci("/m/three.avi", CiTypes.AVI, ""));
			string txt = Path.Combine(m_dir, "comments.txt");
			Assert.True(list.CommentExport(txt));
			// Each item takes exactly one line. The CRLF in a comment is encoded so it does not
			// split the line, and it still reads back apart from the literal "\n".
			Assert.Equal(3, File.ReadAllLines(txt).Length);

			CiList other = new CiList();
			// Import matches items by path without regard to case and to order. An item missing
			// from the file ("four") keeps its comment, and a file entry with no matching item
			// ("three") is skipped.
			other.Add(Ci("/M/TWO.mp3", CiTypes.MP3, "old"));
			other.Add(Ci("/m/one.jpg", CiTypes.JPG, "old"));
			other.Add(Ci("/m/four.jpg", CiTypes.JPG, "keep"));
			other.Changed = false;
			Assert.True(other.CommentImport(txt));
			Assert.True(other.Changed);
			Assert.Equal("タブ\tあり", other.Item(0).Comment);
			Assert.Equal("first line\r\nsecond \\n line", other.Item(1).Comment);
			Assert.Equal("keep", other.Item(2).Comment);
		}

		[Fact]
		public void PlayListFollowsRangeAndMarkMode()
		{
			CiList list = new CiList();
			list.Add(Ci("/v/0.jpg", CiTypes.JPG));
			list.Add(Ci("/v/1.gif", CiTypes.GIF));
			list.Add(Ci("/v/2.pcd", CiTypes.PCD));
			list.Add(Ci("/v/3.png", CiTypes.PNG));
			list.Add(Ci("/v/4.mp3", CiTypes.MP3));
			list.Add(Ci("/v/5.avi", CiTypes.AVI));
			// Plane 1 marks items 1, 4 and 5. GetCiPlayList takes (mark mode, plane, top, end),
			// with mode 0 for all items, 1 for marked only and 2 for unmarked only.
			list.SetMark(1, new[] { 1, 4, 5 }, 1);
			list.Item(3).orgWidth = 300; list.Item(0).orgHeight = 200;
			Func<CiPlayList, string> files = pl => pl == null ? null :
				string.Join(",", Enumerable.Range(0, pl.Count).Select(i => Path.GetFileNameWithoutExtension(pl.Item(i).OrgFilename)));

			// An end of -1 means the whole list from index 0, even with top 3.
			Assert.Equal("0,1,2,3,4,5", files(list.GetCiPlayList(0, 1, 3, -1)));
			Assert.Equal("1,4,5", files(list.GetCiPlayList(1, 1, 0, -1)));
			Assert.Equal("0,2,3", files(list.GetCiPlayList(2, 1, 0, -1)));
			Assert.Equal("2,3", files(list.GetCiPlayList(0, 1, 2, 3)));
			// When top is past end the range wraps: 5, then 0, then 1. With mode 1, only the
			// marked 5 and 1 remain.
			Assert.Equal("5,0,1", files(list.GetCiPlayList(0, 1, 5, 1)));
			Assert.Equal("5,1", files(list.GetCiPlayList(1, 1, 5, 1)));
			// No item carries a plane-0 mark, so marked-only mode returns null rather than an
			// empty list.
			Assert.Null(list.GetCiPlayList(1, 0, 0, -1));
			// Width and height are maxed separately: width 300 comes from item 3 and height 200
			// from item 0. Range 2..4 gives 300 by 0, and an empty selection gives Size.Empty.
			Assert.Equal(new Size(300, 200), list.isMaxOrgSize(0, -1, 0, 1));
			Assert.Equal(new Size(300, 0), list.isMaxOrgSize(2, 4, 0, 1));
			Assert.Equal(Size.Empty, list.isMaxOrgSize(0, -1, 1, 0));

			CiPlayList all = list.GetCiPlayList(0, 0, 0, -1);
			// List type 0 holds the images the internal viewer shows. The PCD item is left out,
			// and JPG, GIF and PNG map to ciJpeg, ciBmp and ciPNG.
			CiPlayList shown = all.GenerateInternalPlayList(0);
			Assert.Equal("0,1,3", files(shown));
			Assert.Equal(new[] { CiTypes.ciJpeg, CiTypes.ciBmp, CiTypes.ciPNG },
				Enumerable.Range(0, shown.Count).Select(i => shown.Item(i).CiType).ToArray());
			Assert.Equal(new[] { 3, 1, 1 }, new[] { all.CountImageItem(), all.CountAudioItem(), all.CountVideoItem() });
			// Types 1 and 2 give the audio list (the MP3) and the video list (the AVI).
			Assert.Equal("4", files(all.GenerateInternalPlayList(1)));
			Assert.Equal(CiTypes.AVI, all.GenerateInternalPlayList(2).Item(0).CiType);
		}
	}
}
