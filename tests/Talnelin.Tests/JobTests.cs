/*
 * Runs the main window's jobs on a real Talnelin_F01 by invoking its private methods through
 * reflection. Afterwards it checks the catalog list, the board, the title and the files on disk.
 * Each test queues its dialog answers with Then before the call that raises those dialogs. m_seen
 * then shows which dialogs and messages came up, in order. Every test works in its own temp
 * folder, which Dispose removes after disposing all open forms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Zalmevio;

namespace Talnelin.Tests
{
	/// <summary>
	/// The main window's jobs, run through F01's own handlers; each modal window that comes up is
	/// answered from Application.Idle in the order the test expects it.
	/// </summary>
	public class JobTests : IDisposable
	{
		/// <summary>
		/// Members are looked up whatever their visibility, so private handlers and fields can be
		/// reached.
		/// </summary>
		const BindingFlags ANY = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		readonly string m_dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Actions for the coming dialogs, used first in, first out.
		/// </summary>
		readonly Queue<Action<Form>> m_answers = new Queue<Action<Form>>();
		/// <summary>
		/// One entry per dialog answered, in order, as "TypeName:text". Tests index it to check
		/// which messages appeared.
		/// </summary>
		readonly List<string> m_seen = new List<string>();
		readonly Talnelin_F01 m_f01;

		public JobTests()
		{
			Directory.CreateDirectory(m_dir);
			Application.Idle += Answer;
			m_f01 = MainWindowTests.OpenMain();
		}

		public void Dispose()
		{
			Application.Idle -= Answer;
			// Disposes every open form, including the main window and any left behind by a test,
			// before the temp folder is deleted. The loop runs over a copied list, so disposing
			// forms does not disturb it.
			foreach (Form f in new List<Form>(OpenForms())) f.Dispose();
			Directory.Delete(m_dir, true);
		}

		static IEnumerable<Form> OpenForms()
		{
			List<Form> l = new List<Form>();
			foreach (Form f in Application.OpenForms) l.Add(f);
			return l;
		}

		/// <summary>The modal window on top (a dialog or a message box) gets the next answer.</summary>
		void Answer(object sender, EventArgs e)
		{
			foreach (Form f in OpenForms())
			{
				// Tag marks a dialog as handled, so it gets exactly one action even though Idle
				// fires many times while it is up.
				if (f.Visible && f.Modal && f.Tag == null)
				{
					f.Tag = "answered";
					FieldInfo msg = f.GetType().GetField("msgbox_text", ANY);
					Control lbl = Find(f);
					// The recorded text is the msgbox_text field where the form has one, else the
					// first non-empty label, else the form's caption.
					m_seen.Add(f.GetType().Name + ":" + (msg != null ? msg.GetValue(f) : lbl == null ? f.Text : lbl.Text));
					// With nothing queued the dialog is cancelled, so an unexpected dialog cannot
					// stall the test.
					if (m_answers.Count > 0) m_answers.Dequeue()(f);
					else f.DialogResult = DialogResult.Cancel;
				}
			}
		}

		static Control Find(Control c)
		{
			// Only direct children of the form are searched.
			foreach (Control k in c.Controls) if (k is Label && k.Text != "") return k;
			return null;
		}

		static object Get(object o, string name) { return o.GetType().GetField(name, ANY).GetValue(o); }
		static void Set(object o, string name, object v) { o.GetType().GetField(name, ANY).SetValue(o, v); }
		object Call(string name, params object[] args)
		{
			// The first method whose name and parameter count match is invoked on m_f01. args are
			// passed as given, so an array meant as a single argument must be wrapped in object[].
			foreach (MethodInfo m in typeof(Talnelin_F01).GetMethods(ANY))
				if (m.Name == name && m.GetParameters().Length == args.Length) return m.Invoke(m_f01, args);
			throw new MissingMethodException(name);
		}
		CiList List { get { return (CiList)Get(m_f01, "m_cilist"); } }
		CPanelBoard Board { get { return (CPanelBoard)Get(m_f01, "m_cpboard"); } }
		void Then(Action<Form> a) { m_answers.Enqueue(a); }
		static void Click(Form f, string button) { ((Button)Get(f, button)).PerformClick(); }

		string Picture(string name, int w, int h)
		{
			string fname = Path.Combine(m_dir, name);
			using (Bitmap bm = new Bitmap(w, h, PixelFormat.Format24bppRgb)) bm.Save(fname, ImageFormat.Png);
			return fname;
		}

		/// <summary>Adds pictures named a..(n) as F01's add job does.</summary>
		void AddPictures(int n)
		{
			string[] files = new string[n];
			// Blank 24bpp PNGs named a.png, b.png and so on, 30 pixels high, with widths 40, 41,
			// 42 and upward.
			for (int i = 0; i < n; i++) files[i] = Picture((char)('a' + i) + ".png", 40 + i, 30);
			// files is wrapped in object[] so params takes it as the one string[] argument.
			// Unwrapped, string[] would convert to object[] and its names would become separate
			// arguments.
			Call("ci_Add", new object[] { files });
		}

		[Fact]
		public void OpeningTellsMissingAndForeignFilesAndLoadsACatalog()
		{
			string txt = Path.Combine(m_dir, "note.txt");
			File.WriteAllText(txt, "not a catalog");
			// The missing catalog and the text file each bring up one message, recorded in that
			// order as m_seen[0] and m_seen[1]; no catalog is loaded.
			Call("cf_Open", Path.Combine(m_dir, "none.cmn"));
			Call("cf_Open", txt);
			Assert.Contains("見つかりません", m_seen[0]);
			Assert.Contains("有効なCMN形式ではありません", m_seen[1]);
			Assert.Null(List);

			AddPictures(10);
			string cmn = Path.Combine(m_dir, "c.cmn");
			Call("cf_Save", cmn);
			Call("cf_Open", cmn);
			Assert.Equal(10, List.Count);
			Assert.False(List.Changed);
			Assert.Contains("c.cmn", m_f01.Text);
			// 10 pictures span two pages only when a page holds fewer than 10 panels; for example,
			// a 3×3 board gives MaxPage 2.
			Assert.Equal(Board.X * Board.Y < 10 ? 2 : 1, Board.MaxPage);
		}

		[Fact]
		public void EditChangesCommentAndPathReplaceRewritesOriginals()
		{
			AddPictures(3);
			Call("cf_Save", Path.Combine(m_dir, "c.cmn"));
			Then(f => { ((TextBox)Get(f, "txt_comment")).Text = "夕焼け"; Click(f, "btn_ok"); });
			Call("ci_Edit", 1);
			Assert.Equal("夕焼け", List.Item(1).Comment);
			// A trailing asterisk on the title marks the unsaved change.
			Assert.EndsWith("*", m_f01.Text.Trim());

			// Two answers for one ci_Edit call: the edit dialog's btn_path opens a second dialog,
			// which takes the next queued action.
			Then(f => Click(f, "btn_path"));
			Then(f =>
			{
				((TextBox)Get(f, "txt_after")).Text = "/media/new";
				((RadioButton)Get(f, "rdo_range2")).Checked = true;
				Click(f, "btn_ok");
			});
			Call("ci_Edit", 0);
			// All three items are rewritten even though the edit started on item 0, so rdo_range2
			// covers the whole list here.
			for (int i = 0; i < 3; i++) Assert.StartsWith("/media/new" + Path.DirectorySeparatorChar, List.Item(i).orgFilename);
		}

		[Fact]
		public void FindWalksMatchesAndTellsTheEnd()
		{
			AddPictures(12);
			List.Item(3).Comment = "海の写真";
			List.Item(11).Comment = "写真";
			// rdo_type1 is chosen along with the search text. Items 3 and 11 are the only ones
			// whose comments contain that text.
			Then(f => { ((TextBox)Get(f, "txt_search")).Text = "写真"; ((RadioButton)Get(f, "rdo_type1")).Checked = true; Click(f, "btn_ok"); });
			Call("mnu_find_Click", null, EventArgs.Empty);
			Assert.Equal(3, Board.SelectedLeftIndex);
			Call("mnu_findnext_Click", null, EventArgs.Empty);
			Assert.Equal(11, Board.SelectedLeftIndex);
			// Item 11 is the last of 12, so the board must have turned to its last page to show
			// it.
			Assert.Equal(Board.MaxPage, Board.CurPage);
			Call("mnu_findnext_Click", null, EventArgs.Empty);
			// A third search finds nothing more, and the message it shows is the last one
			// recorded.
			Assert.Contains("最後まで検索しました", m_seen[m_seen.Count - 1]);
		}

		[Fact]
		public void MovingMarkedOriginalsAsksOnCollisionsAndListsFailures()
		{
			AddPictures(3);
			string dst = Path.Combine(m_dir, "dst");
			Directory.CreateDirectory(dst);
			// b.png already exists in the destination, which forces the collision dialog. Item 2's
			// original is deleted, so its move fails.
			File.WriteAllText(Path.Combine(dst, "b.png"), "old");
			File.Delete(List.Item(2).orgFilename);
			List.SetMarkAll(Board.MarkPlane, 1);
			// The answers follow dialog order: Talnelin_F11, for the collision, is told to
			// overwrite, then Talnelin_F04 is dismissed with btn_action.
			Then(f => Click(f, "btn_overwrite"));
			Then(f => Click(f, "btn_action"));
			// Called with 1, the originals are moved, not copied: a.png must be gone from the
			// source folder afterwards.
			Call("cf_OrgFileCopy", 1, dst, -1);
			Assert.Equal(Path.Combine(dst, "a.png"), List.Item(0).orgFilename);
			Assert.Equal(Path.Combine(dst, "b.png"), List.Item(1).orgFilename);
			Assert.False(File.Exists(Path.Combine(m_dir, "a.png")));
			Assert.NotEqual("old", File.ReadAllText(Path.Combine(dst, "b.png")));
			Assert.StartsWith("Talnelin_F11", m_seen[0]);
			Assert.StartsWith("Talnelin_F04", m_seen[1]);
			// Only the two items that moved stay marked; the failed item 2 ends up unmarked.
			Assert.Equal(new[] { 0, 1 }, List.FindMarked(Board.MarkPlane));
		}

		[Fact]
		public void CheckingOriginalsMarksTheMissingOnes()
		{
			AddPictures(4);
			File.Delete(List.Item(1).orgFilename);
			File.Delete(List.Item(3).orgFilename);
			Then(f => Click(f, "btn_action"));
			Call("cf_CheckExist");
			// The items whose originals were deleted, 1 and 3, are the ones left marked.
			Assert.Equal(new[] { 1, 3 }, List.FindMarked(Board.MarkPlane));
		}

		[Fact]
		public void DeletingAnItemWithItsOriginalRemovesBoth()
		{
			AddPictures(3);
			string b = List.Item(1).orgFilename;
			// Selects item 1 alone. The Yes answer to the confirmation removes both the list item
			// and its original file.
			Board.SetSelectedIndex(1, -1);
			Then(f => f.DialogResult = DialogResult.Yes);
			Call("ci_Delete", 16, 1);
			Assert.Equal(2, List.Count);
			Assert.False(File.Exists(b));
			Assert.False(List.isExist(b));
		}

		[Fact]
		public void CopiedItemsPasteIntoAnotherWindowOnce()
		{
			AddPictures(3);
			Board.SetSelectedIndex(0, 1);
			Call("mnu_copyitem_Click", null, EventArgs.Empty);
			using (Talnelin_F01 other = MainWindowTests.OpenMain())
			{
				MethodInfo paste = typeof(Talnelin_F01).GetMethod("mnu_pasteitem_Click", ANY);
				paste.Invoke(other, new object[] { null, EventArgs.Empty });
				// The second paste adds nothing, so only the two copied items, 0 and 1, end up in
				// the other window's list.
				paste.Invoke(other, new object[] { null, EventArgs.Empty });
				CiList l = (CiList)Get(other, "m_cilist");
				Assert.Equal(2, l.Count);
				Assert.Equal(List.Item(1).orgFilename, l.Item(1).orgFilename);
				other.Close();
			}
		}

		[Fact]
		public void DraggingARangeOnItsOwnBoardReordersIt()
		{
			AddPictures(5);
			CiItem[] moved = List.GetCiItems(0, 1);
			// Items 0–1 (a, b) are dropped at position 4 on the same board. The order abcde
			// becomes cdeab, and the selection follows the moved items to 3–4.
			Call("ci_Move", 0, 1, 4, moved);
			string order = "";
			for (int i = 0; i < List.Count; i++) order += List.Item(i).Title[0];
			Assert.Equal("cdeab", order);
			Assert.Equal(3, Board.SelectedLeftIndex);
			Assert.Equal(4, Board.SelectedRightIndex);
		}

		[Fact]
		public void SlideShowRunsAndGivesTheWindowBack()
		{
			AddPictures(3);
			// Effect 5, no loop and a 10 ms hold let the show pass through the three pictures and
			// close well within the 4 s allowed below.
			SlideParamStruct sp = List.SlideParam;
			sp.SlideEffect = 5;
			sp.SlideLoop = 0;
			sp.SlideHoldmsec = 10;
			List.SlideParam = sp;
			Call("ci_Play");
			// Starting the show hides the main window. The window must come back once the show
			// window is no longer visible.
			Assert.False(m_f01.Visible);
			Talnelin_F50 show = null;
			foreach (Form f in OpenForms()) if (f is Talnelin_F50) show = (Talnelin_F50)f;
			Assert.NotNull(show);
			DateTime until = DateTime.Now.AddSeconds(4);
			while (show.Visible && DateTime.Now < until) Application.DoEvents();
			Assert.False(show.Visible);
			Assert.True(m_f01.Visible);
		}

		[Fact]
		public void SlideShowExpandsACatalogListingItselfOnceAndEndsWhenNoPictureCanBeRead()
		{
			string cat = Path.Combine(m_dir, "self.cmn");
			// The catalog file exists before CiItem(cat) is built. Once saved, the catalog lists
			// q.png and itself.
			File.WriteAllText(cat, "");
			CiList self = new CiList();
			self.Add(new CiItem(Picture("q.png", 40, 30)));
			self.Add(new CiItem(cat));
			self.SaveCmn(cat);
			AddPictures(1);
			// The main list holds a.png and the catalog. The play list must have exactly two
			// entries, so the catalog's reference to itself does not keep expanding.
			Call("ci_Add", new object[] { new[] { cat } });
			Call("ci_Play");
			Talnelin_F50 show = null;
			foreach (Form f in OpenForms()) if (f is Talnelin_F50) show = (Talnelin_F50)f;
			Assert.Equal(2, ((CiPlayList)Get(show, "m_playList")).Count);
			show.Close();
			// Looping over pictures whose files are gone: the show closes instead of searching on.
			File.Delete(Path.Combine(m_dir, "a.png"));
			File.Delete(Path.Combine(m_dir, "q.png"));
			SlideParamStruct sp = List.SlideParam;
			sp.SlideAuto = 1;
			sp.SlideLoop = 1;
			List.SlideParam = sp;
			// With auto and loop on and no readable picture left, the show must close within 4 s
			// and give the main window back.
			Call("ci_Play");
			foreach (Form f in OpenForms()) if (f is Talnelin_F50) show = (Talnelin_F50)f;
			DateTime until = DateTime.Now.AddSeconds(4);
			while (show.Visible && DateTime.Now < until) Application.DoEvents();
			Assert.False(show.Visible);
			Assert.True(m_f01.Visible);
		}

		[Fact]
		public void SoundsGoToAnExternalPlayListWhenTheInternalPlayerIsOff()
		{
			string mp3 = Path.Combine(m_dir, "s.mp3");
			File.WriteAllBytes(mp3, new byte[100]);
			Call("ci_Add", new object[] { new[] { mp3 } });
			// With 0 the internal player is off, so ci_Play writes the sound into Talnelin.m3u in
			// the application's startup folder.
			Set(m_f01, "m_F60_use", 0);
			string m3u = Path.Combine(Application.StartupPath, "Talnelin.m3u");
			// Removed first, so the file read below can only have come from this ci_Play.
			File.Delete(m3u);
			Call("ci_Play");
			Assert.Contains(mp3, File.ReadAllText(m3u));
			File.Delete(m3u);
		}

		[Fact]
		public void ViewingShowsPicturesAndPlaysSoundsAndThePlayerSavesItsPlace()
		{
			string ini = Path.Combine(m_dir, "Talnelin.ini");
			// With m_profile in the temp folder, the player's saved settings stay out of the real
			// profile and can be read back below.
			Set(m_f01, "m_profile", ini);
			string mp3 = Path.Combine(m_dir, "s.mp3");
			File.WriteAllBytes(mp3, new byte[100]);
			Call("ci_Add", new object[] { new[] { Picture("p.png", 64, 48), mp3 } });
			// Item 0, the picture, opens the viewer (Talnelin_F51); item 1, the sound, opens the
			// player (Talnelin_F60). Together they leave the main window hidden.
			Call("ci_View", 0, 0);
			Call("ci_View", 1, 0);
			Form viewer = null, player = null;
			foreach (Form f in OpenForms())
			{
				if (f is Talnelin_F51) viewer = f;
				if (f is Talnelin_F60) player = f;
			}
			Assert.NotNull(viewer);
			Assert.NotNull(player);
			Assert.False(m_f01.Visible);
			player.Location = new Point(70, 80);
			// Closing the player brings the main window back and writes the player's LocationX,
			// 70, to the profile.
			player.Close();
			Assert.True(m_f01.Visible);
			Assert.Equal(70, CsWin32.CsGetProfile("InternalAudioPlayer", "LocationX", 0, ini));
		}

		[Fact]
		public void SettingsChangeTheCatalogsSlideShow()
		{
			AddPictures(2);
			Call("cf_Save", Path.Combine(m_dir, "c.cmn"));
			Set(m_f01, "m_profile", Path.Combine(m_dir, "Talnelin.ini"));
			// Choosing rdo_effect4 must set effect 4 in both the catalog's slide settings and the
			// window's m_effect_mode, and must mark the catalog changed.
			Then(f => { ((RadioButton)Get(f, "rdo_effect4")).Checked = true; Click(f, "btn_ok"); });
			Call("mnu_config_Click", null, EventArgs.Empty);
			Assert.Equal(4, List.SlideEffect);
			Assert.Equal(4, (int)Get(m_f01, "m_effect_mode"));
			Assert.True(List.Changed);
		}
	}
}
