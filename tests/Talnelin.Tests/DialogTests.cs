/*
 * Runs the program's dialogs modally and fills them in while they are up. Drive adds a one-shot
 * Application.Idle handler. Once the dialog is visible on the test thread, the handler runs the
 * test's action on it, and closes it as Cancel if the action left no result. Assertion failures
 * raised inside the message loop are kept and rethrown after ShowDialog returns. Ctl reads a
 * dialog's private control fields by reflection, and Click presses a named button.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zalmevio;

namespace Talnelin.Tests
{
	/// <summary>
	/// The dialogs F01 opens, shown modally as F01 shows them and filled in from Application.Idle.
	/// </summary>
	public class DialogTests
	{
		static T Ctl<T>(Form f, string name)
		{
			// If no private instance field has that name, GetField returns null and GetValue
			// throws.
			return (T)f.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
		}

		static void Click(Form f, string name)
		{
			Ctl<Button>(f, name).PerformClick();
		}

		/// <summary>
		/// ShowDialog, run act once the dialog is up, and close it as Cancel if act left it open.
		/// </summary>
		static DialogResult Drive(Form f, Action<Form> act)
		{
			int tid = Thread.CurrentThread.ManagedThreadId;
			Exception err = null;
			EventHandler h = null;
			h = delegate
			{
				// Idle fires repeatedly, so the handler waits until the dialog is visible and
				// ignores calls on other threads.
				if (Thread.CurrentThread.ManagedThreadId != tid || !f.Visible) return;
				// Unhooking before act runs means the action runs exactly once, even if it pumps
				// messages.
				Application.Idle -= h;
				try { act(f); }
				catch (Exception ex) { err = ex; }
				// Closing a modal form with no result set makes ShowDialog return Cancel.
				if (f.DialogResult == DialogResult.None) f.Close();
			};
			Application.Idle += h;
			DialogResult rc;
			try { rc = f.ShowDialog(); }
			finally { Application.Idle -= h; f.Dispose(); }
			// Capture(...).Throw() keeps the assertion's original stack trace.
			if (err != null) ExceptionDispatchInfo.Capture(err).Throw();
			return rc;
		}

		[Fact]
		public void F03ExtraButtonsCloseNotOkWithResultAndAreEnabledByType()
		{
			// Each extra button closes with its own Result (thumbnail 1, path 2, ID3 3) and never
			// with OK. The thumbnail button is enabled only for images, and the ID3 button only
			// for MP3.
			var cases = new[] {
				new { Type = CiTypes.JPG, Btn = "btn_thumb", Result = 1, Thumb = true, Id3 = false },
				new { Type = CiTypes.PNG, Btn = "btn_path", Result = 2, Thumb = true, Id3 = false },
				new { Type = CiTypes.MP3, Btn = "btn_id3", Result = 3, Thumb = false, Id3 = true },
				new { Type = CiTypes.AVI, Btn = "btn_cancel", Result = 0, Thumb = false, Id3 = false },
			};
			foreach (var c in cases)
			{
				var frm = new Talnelin_F03("/tmp/a.x", c.Type, "");
				DialogResult rc = Drive(frm, f =>
				{
					Assert.Equal(c.Thumb, Ctl<Button>(f, "btn_thumb").Enabled);
					Assert.Equal(c.Id3, Ctl<Button>(f, "btn_id3").Enabled);
					Click(f, c.Btn);
				});
				Assert.NotEqual(DialogResult.OK, rc);
				Assert.Equal(c.Result, frm.Result);
			}
		}

		[Fact]
		public void F04ListsEachErrorWithFileNameAndExtraButtonReturnsOk()
		{
			ArrayList alerr = new ArrayList();
			alerr.Add(new AnsCheck { ivalue = -1, fname = "/tmp/missing.jpg", index = 3 });
			alerr.Add(new AnsCheck { ivalue = -4, fname = "/tmp/same.jpg", index = 5 });
			// One line per AnsCheck is expected, each holding its file name.
			var frm = new Talnelin_F04(ref alerr);
			string[] lines = null;
			DialogResult rc = Drive(frm, f =>
			{
				ListBox lst = Ctl<ListBox>(f, "lst_error");
				lines = new string[] { (string)lst.Items[0], (string)lst.Items[1] };
				Click(f, "btn_action");
			});
			Assert.Equal(DialogResult.OK, rc);
			Assert.Contains("/tmp/missing.jpg", lines[0]);
			Assert.Contains("/tmp/same.jpg", lines[1]);
			// With the file names removed, the two lines still differ, so codes -1 and -4 get
			// different messages.
			Assert.NotEqual(lines[0].Replace("/tmp/missing.jpg", ""), lines[1].Replace("/tmp/same.jpg", ""));
		}

		[Fact]
		public void F05RefusesEmptyTextForTextSearchesAndReturnsChosenType()
		{
			var frm = new Talnelin_F05();
			frm.SearchText = "";
			frm.LastRadioCheck = 1;
			DialogResult rc = Drive(frm, f =>
			{
				// With no search text, OK leaves the dialog open when a text search is chosen.
				Click(f, "btn_ok");
				Assert.Equal(DialogResult.None, f.DialogResult);
				// 一番幅の広い画像は文字列なしで探せる
				Ctl<RadioButton>(f, "rdo_type2").Checked = true;
				Assert.True(Ctl<Button>(f, "btn_ok").Enabled);
				// Going back to a text search disables OK again until text is typed.
				Ctl<RadioButton>(f, "rdo_type0").Checked = true;
				Assert.False(Ctl<Button>(f, "btn_ok").Enabled);
				Ctl<TextBox>(f, "txt_search").Text = "夏";
				Click(f, "btn_ok");
			});
			Assert.Equal(DialogResult.OK, rc);
			Assert.Equal(0, frm.LastRadioCheck);
			Assert.Equal("夏", frm.SearchText);
		}

		[Fact]
		public void F06RangeChoiceGivesIndexTopAndEnd()
		{
			var cases = new[] {
				new { Right = 7, Rdo = "rdo_range0", Top = 2, End = 2 },
				new { Right = 7, Rdo = "rdo_range1", Top = 2, End = 7 },
				new { Right = -1, Rdo = "rdo_range2", Top = 0, End = -1 },
			};
			foreach (var c in cases)
			{
				var frm = new Talnelin_F06(2, c.Right, "/old/dir");
				DialogResult rc = Drive(frm, f =>
				{
					Assert.Equal(c.Right >= 0, Ctl<RadioButton>(f, "rdo_range1").Enabled);
					Ctl<RadioButton>(f, c.Rdo).Checked = true;
					Ctl<TextBox>(f, "txt_before").Text = "";
					// An empty "before" text is refused and the dialog stays open.
					Click(f, "btn_ok");
					Assert.Equal(DialogResult.None, f.DialogResult);
					Ctl<TextBox>(f, "txt_before").Text = "/old";
					Click(f, "btn_ok");
				});
				Assert.Equal(DialogResult.OK, rc);
				Assert.Equal(new[] { c.Top, c.End }, new[] { frm.IndexTop, frm.IndexEnd });
				Assert.Equal("/old", frm.TextBefore);
			}
		}

		[Fact]
		public void F07TrackKeepsOldValueUnlessNumberOrBlank()
		{
			// Text that is not a number keeps the old track 5, blank text gives 0, and "12" gives
			// 12. The other tag fields pass through unchanged.
			foreach (var c in new[] { Tuple.Create("x9", 5), Tuple.Create("", 0), Tuple.Create("12", 12) })
			{
				var frm = new Talnelin_F07();
				frm.ID3Tag = new ID3TagStruct { Title = "t", Track = 5 };
				Assert.Equal(DialogResult.OK, Drive(frm, f =>
				{
					Ctl<TextBox>(f, "txt_track").Text = c.Item1;
					Click(f, "btn_ok");
				}));
				Assert.Equal(c.Item2, frm.ID3Tag.Track);
				Assert.Equal("t", frm.ID3Tag.Title);
			}
		}

		[Fact]
		public void F10CountsUpAndReportsAbort()
		{
			using (var frm = new Talnelin_F10(new Point(100, 100)))
			{
				frm.ProgbarMaxval = 3;
				frm.ProgbarCurval = 0;
				// This form is shown modelessly, like a progress window, so it is driven directly
				// without Drive.
				frm.Show();
				frm.ProgbarCurval += 1;
				frm.ProgbarCurval += 1;
				Assert.Equal(2, frm.ProgbarCurval);
				Assert.False(frm.AbortPushed);
				Click(frm, "btn_abort");
				// The abort button only sets AbortPushed, and the test closes the form itself.
				Assert.True(frm.AbortPushed);
				frm.Close();
			}
		}

		[Fact]
		public void F11EachButtonGivesResultAndCancelCancels()
		{
			// Overwrite gives 1, skip gives 0 and overwrite-all gives 2, each with OK. Cancel
			// gives DialogResult.Cancel and Result 0.
			var cases = new[] {
				Tuple.Create("btn_overwrite", DialogResult.OK, 1),
				Tuple.Create("btn_skip", DialogResult.OK, 0),
				Tuple.Create("btn_overwriteall", DialogResult.OK, 2),
				Tuple.Create("btn_cancel", DialogResult.Cancel, 0),
			};
			foreach (var c in cases)
			{
				var frm = new Talnelin_F11();
				Assert.Equal(c.Item2, Drive(frm, f => Click(f, c.Item1)));
				Assert.Equal(c.Item3, frm.Result);
			}
		}

		[Fact]
		public void F20OkReadsControlsBackIntoSlideParam()
		{
			SlideParamStruct sp = new SlideParamStruct();
			sp.SlideAuto = 1; sp.SlideHoldmsec = 3000; sp.SlideGamma = 1.0;
			sp.SlideWinsize = new Size(640, 480);
			sp.SlScreenChangeWidth = 800;

			// 全画面へ切り替え、マーク項目以外、モザイク、数字でない表示時間
			var frm = new Talnelin_F20();
			frm.SlideParam = sp;
			Assert.Equal(DialogResult.OK, Drive(frm, f =>
			{
				Ctl<RadioButton>(f, "rdo_win0").Checked = true;
				Ctl<RadioButton>(f, "rdo_mkmode2").Checked = true;
				Ctl<RadioButton>(f, "rdo_effect5").Checked = true;
				Ctl<RadioButton>(f, "rdo_mode0").Checked = true;
				// "3s" is not a number, so the hold time keeps 3000.
				Ctl<TextBox>(f, "txt_holdmsec").Text = "3s";
				Ctl<CheckBox>(f, "chk_slscuse").Checked = true;
				Ctl<TextBox>(f, "txt_slscwidth").Text = "1024";
				Ctl<CheckBox>(f, "chk_internalaud").Checked = true;
				Click(f, "btn_ok");
			}));
			SlideParamStruct r = frm.SlideParam;
			// Choosing full screen stores an empty window size.
			Assert.Equal(Size.Empty, r.SlideWinsize);
			Assert.Equal(new[] { 2, 5, 0, 3000, 1, 1024, 1 },
				new[] { r.SlideMarkmode, r.SlideEffect, r.SlideAuto, r.SlideHoldmsec, r.SlScreenChangeUse, r.SlScreenChangeWidth, frm.InternalAudioPlayer });

			// ウィンドウ表示: 読めない高さは元の値
			frm = new Talnelin_F20();
			frm.SlideParam = sp;
			Assert.Equal(DialogResult.OK, Drive(frm, f =>
			{
				Ctl<ComboBox>(f, "cmb_width").Text = "800";
				// "6OO" uses the letter O, so the height stays 480 while the width takes 800.
				// Fields not touched keep the values passed in.
				Ctl<ComboBox>(f, "cmb_height").Text = "6OO";
				Click(f, "btn_ok");
			}));
			Assert.Equal(new Size(800, 480), frm.SlideParam.SlideWinsize);
			Assert.Equal(0, frm.SlideParam.SlideMarkmode);
			Assert.Equal(1, frm.SlideParam.SlideAuto);
		}
	}
}
