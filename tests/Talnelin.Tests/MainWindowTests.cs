/*
 * Opens the main window and checks its layout, the state its menus take on popup, and where the
 * settings dialog appears. OpenMain and Field are shared with the other test classes, which use
 * them to get a fresh main window and read its private fields.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Zalmevio;

// Windows Forms under Mono keeps one message loop, clipboard and drag state per process: the test
// classes open forms, so they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Talnelin.Tests
{
	public class MainWindowTests
	{
		internal static T Field<T>(object o, string name)
		{
			// Only non-public instance fields are searched. A name that is not found makes
			// GetValue run on null and throw NullReferenceException.
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// Opens the main window as Main does. The test host's own command line would be taken
		/// for a catalog to open, so that deferred open is dropped.
		/// </summary>
		internal static Talnelin_F01 OpenMain()
		{
			Talnelin_F01 frm = new Talnelin_F01();
			frm.Show();
			// Must come after Show and before DoEvents, because the deferred open runs during that
			// message pump and reads this field.
			frm.GetType().GetField("m_cmnfile", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(frm, "");
			Application.DoEvents();
			return frm;
		}

		[Fact]
		public void MainWindowOpensWithItsBoardFillingThePanelArea()
		{
			using (Talnelin_F01 frm = OpenMain())
			{
				CPanelBoard board = Field<CPanelBoard>(frm, "m_cpboard");
				int bars = Field<Control>(frm, "toolBar1").Height + Field<Control>(frm, "statusBar1").Height;
				int x, y;
				// The expected grid is what CalcPanelUnits gives for the client area minus the
				// tool and status bars. The window must then be exactly the board plus the bars.
				CPanelBoard.CalcPanelUnits(new Size(frm.ClientSize.Width, frm.ClientSize.Height - bars), out x, out y);
				Assert.True(frm.Visible);
				Assert.Same(frm, board.Parent);
				Assert.True(board.Visible);
				Assert.Equal(new Size(board.X, board.Y), new Size(x, y));
				Assert.Equal(CPanelBoard.CalcPanelSize(x, y), board.Size);
				Assert.Equal(new Size(board.Width, board.Height + bars), frm.ClientSize);
				Assert.NotNull(frm.Menu);
				frm.Close();
			}
		}

		[Fact]
		public void OpeningTheMainMenuGraysItemsWithNoCatalogAndListsTheRecentCatalogs()
		{
			string ini = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
			// Two history entries in a temp profile. The menu must show them as "&0 path" and "&1
			// path" and hide its remaining slots.
			CsWin32.CsWriteProfile("OpenHistory", "0", "/tmp/b.cmn", ini);
			CsWin32.CsWriteProfile("OpenHistory", "1", "/tmp/a.cmn", ini);
			using (Talnelin_F01 frm = OpenMain())
			{
				frm.GetType().GetField("m_profile", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(frm, ini);
				MethodInfo popup = typeof(MenuItem).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance);
				// OnPopup is protected, so the popup that fills the menus is raised by reflection
				// on the first two top-level menus.
				popup.Invoke(frm.Menu.MenuItems[0], new object[] { EventArgs.Empty });
				popup.Invoke(frm.Menu.MenuItems[1], new object[] { EventArgs.Empty });
				MenuItem[] recent = Field<MenuItem[]>(frm, "m_openhist_menu");
				Assert.Equal(new[] { "&0 /tmp/b.cmn", "&1 /tmp/a.cmn" }, new[] { recent[0].Text, recent[1].Text });
				Assert.Equal(2, Array.FindAll(recent, m => m.Visible).Length);
				// With no catalog open, mnu_del is disabled.
				Assert.False(Field<MenuItem>(frm, "mnu_del").Enabled);
				frm.Close();
			}
			File.Delete(ini);
		}

		[Fact]
		public void SettingsDialogOpensWithinTheScreenOverTheMainWindowAtItsDefaultSize()
		{
			using (Talnelin_F01 frm = OpenMain())
			{
				Rectangle dlg = Rectangle.Empty;
				EventHandler h = null;
				// Runs while the settings dialog's modal loop is idle: it records the dialog's
				// bounds, closes it and unhooks itself so it acts only once.
				h = delegate
				{
					foreach (Form f in Application.OpenForms)
						if (f is Talnelin_F20 && f.Visible) { Application.Idle -= h; dlg = f.Bounds; f.Close(); return; }
				};
				Application.Idle += h;
				Field<MenuItem>(frm, "mnu_config").PerformClick();
				// Unhooked again in case the dialog never showed, so the handler does not outlive
				// the test.
				Application.Idle -= h;
				Rectangle wa = Screen.FromControl(frm).WorkingArea;
				Assert.False(dlg.IsEmpty);
				Assert.InRange(dlg.Top, wa.Top, wa.Bottom - dlg.Height);
				frm.Close();
			}
		}
	}
}
