/*
 * xUnit tests for CPanelBoard on a 2×3 grid, which holds six panels per page. Each test builds its
 * own board and a CiList whose titles are the item indexes. The tests attach the list, drive
 * paging, selection, drop-point mapping and removals, and then read the board's page and selection
 * state. Events are counted through handlers added before the calls under test.
 */
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Zalmevio;

namespace Talnelin.Tests
{
	public class BoardTests
	{
		// 2 rows x 3 cols: 6 panels a page
		private static CiList MakeList(int n)
		{
			// The file paths point to a folder that does not exist. Titles equal to the original
			// index let Titles show which items a removal kept.
			CiList list = new CiList();
			for (int i = 0; i < n; i++)
			{
				list.Add(new CiItem { orgFilename = "/nowhere/" + i + ".jpg", Title = i.ToString() });
			}
			return list;
		}

		private static string Titles(CiList list)
		{
			// For example, a list left with items 0, 1, 5, 6 and 7 reads "0,1,5,6,7".
			return string.Join(",", Enumerable.Range(0, list.Count).Select(i => list.Item(i).Title));
		}

		[Fact]
		public void PagesFollowTheListAndToPageClamps()
		{
			CPanelBoard board = new CPanelBoard(2, 3);
			int pageEvents = 0;
			board.CPanelBoardPageChanged += s => pageEvents++;
			CiList list = MakeList(0);
			board.AttachCItemList(list, 0, -1);
			// Even an empty list gives one page on page 1 with no left selection (-1), and
			// attaching raises exactly one page event.
			Assert.Equal(new[] { 1, 1, -1, 1 }, new[] { board.MaxPage, board.CurPage, board.SelectedLeftIndex, pageEvents });

			// The page count is the item count divided by 6, rounded up: 6→1, 7→2, 12→2, 13→3.
			// CalcMaxPage raises no page event.
			int[] expected = { 1, 2, 2, 3 };
			int[] counts = { 6, 7, 12, 13 };
			for (int k = 0; k < counts.Length; k++)
			{
				while (list.Count < counts[k]) list.Add(new CiItem());
				board.CalcMaxPage();
				Assert.Equal(expected[k], board.MaxPage);
			}

			// Attaching with left index 7 opens the page that holds it: 7 / 6 = 1, so page 2.
			board.AttachCItemList(list, 7, -1);
			Assert.Equal(2, board.CurPage);
			// 9 is clamped to MaxPage 3. Page 3 spans indexes 12 to 17, a full page of six,
			// although only index 12 exists.
			board.ToPage(9);
			Assert.Equal(3, board.CurPage);
			int top, end;
			board.GetIndexCurPageTopEnd(out top, out end);
			Assert.Equal(new[] { 12, 17 }, new[] { top, end });
			board.NextPage();
			Assert.Equal(3, board.CurPage);
			board.ToPage(-2);
			Assert.Equal(1, board.CurPage);
			board.PrevPage();
			board.NextPage();
			Assert.Equal(2, board.CurPage);
			// Seven events: the two attaches plus one for each of the five paging calls, counting
			// the NextPage and PrevPage calls that left the page unchanged.
			Assert.Equal(7, pageEvents);
		}

		[Fact]
		public void SelectionRangesAndShiftClickKeepLeftBeforeRight()
		{
			CPanelBoard board = new CPanelBoard(2, 3);
			board.AttachCItemList(MakeList(13), 0, -1);
			ArrayList lefts = new ArrayList();
			board.CPanelBoardLeftSelectChanged += (s, i) => lefts.Add(i);
			board.SetSelectedIndex(2, 5);
			// Keeping left at 2 while clearing the right index raises no second left-change event.
			board.SetSelectedIndex(2, -1);
			Assert.Equal(new object[] { 2 }, lefts.ToArray());

			// SelectByClick is private and is called by reflection with (index, shift held).
			MethodInfo click = typeof(CPanelBoard).GetMethod("SelectByClick", BindingFlags.NonPublic | BindingFlags.Instance);
			// Each step is {index, shift, expected left, expected right}. A click at 4 selects 4
			// alone. Shift+8 gives 4..8. Shift+1 gives 1..4, with the anchor 4 now on the right. A
			// plain click at 1 selects 1 alone.
			int[][] steps = { new[] { 4, 0, 4, -1 }, new[] { 8, 1, 4, 8 }, new[] { 1, 1, 1, 4 }, new[] { 1, 1, 1, -1 } };
			foreach (int[] st in steps)
			{
				click.Invoke(board, new object[] { st[0], st[1] == 1 });
				Assert.Equal(new[] { st[2], st[3] }, new[] { board.SelectedLeftIndex, board.SelectedRightIndex });
			}
		}

		[Fact]
		public void DropPointsMapToItemsOrPagePlaces()
		{
			using (Form form = new Form())
			{
				CPanelBoard board = new CPanelBoard(2, 3);
				// The board needs a shown form so that PointToScreen gives real screen coordinates
				// for CalcDropIndex.
				board.Parent = form;
				board.Location = new Point(0, 30);
				form.ClientSize = new Size(board.Width, board.Height + 60);
				form.Show();
				Application.DoEvents();
				board.AttachCItemList(MakeList(10), 0, -1);
				board.ToPage(2);	// items 6..9 fill 4 of 6 panels
				int w = CPanelBoard.PanelWidth, h = CPanelBoard.PanelHeight;
				Point[] pts = { new Point(w + 5, 5), new Point(5, h + 5), new Point(w + 5, h + 5), new Point(5, -10), new Point(5, 2 * h + 10) };
				// (w+5, 5) is row 0, column 1, which is item 7. (5, h+5) is row 1, column 0, item
				// 9. (w+5, h+5) is an empty panel, giving -3. Above the board gives -1 and below
				// it gives -2.
				int[] expected = { 7, 9, -3, -1, -2 };
				for (int k = 0; k < pts.Length; k++)
				{
					Point sp = board.PointToScreen(pts[k]);
					Assert.Equal(expected[k], board.CalcDropIndex(sp.X, sp.Y));
				}
			}
		}

		[Fact]
		public void SelectedRemovalTakesRangesAndFixesSelectionAndPages()
		{
			CPanelBoard board = new CPanelBoard(2, 3);
			CiList list = MakeList(8);
			int changed = 0;
			board.CPanelBoardCItemChenged += s => changed++;
			board.AttachCItemList(list, 0, -1);
			board.SetSelectedIndex(2, 4);
			// The range 2..4 is removed, and left stays 2, now on item "5". The right index is
			// cleared, the 5 items fit on one page, and one change event fires.
			board.SelectedCItemRemove();
			Assert.Equal("0,1,5,6,7", Titles(list));
			Assert.Equal(new[] { 2, -1, 1, 1 }, new[] { board.SelectedLeftIndex, board.SelectedRightIndex, board.MaxPage, changed });

			list = MakeList(8);
			board.AttachCItemList(list, 6, 1);	// wrapped: 6,7,0,1
			board.SelectedCItemRemove();
			Assert.Equal("2,3,4,5", Titles(list));
			// Index 3 is the last remaining item, "5".
			Assert.Equal(3, board.SelectedLeftIndex);

			list = MakeList(7);
			board.AttachCItemList(list, 6, -1);
			Assert.Equal(2, board.CurPage);
			board.SelectedCItemRemove();
			// Removing item 6 leaves six items, so the board drops back to its single page and the
			// selection moves to the new last index, 5.
			Assert.Equal(new[] { 1, 1, 5 }, new[] { board.CurPage, board.MaxPage, board.SelectedLeftIndex });
		}

		[Fact]
		public void MarkedRemovalUsesThePlaneAndSkipsFailedIndexes()
		{
			CPanelBoard board = new CPanelBoard(2, 3);
			CiList list = MakeList(8);
			foreach (int i in new[] { 1, 3, 6 }) list.Item(i).slideMark[1] = 1;
			// A mark on plane 0 only must not count as a removal mark while MarkPlane is 1.
			list.Item(2).slideMark[0] = 1;
			board.AttachCItemList(list, 5, -1);
			board.MarkPlane = 1;
			board.MarkedCItemRemove();
			Assert.Equal("0,2,4,5,7", Titles(list));
			// The selection follows the item titled "5", which is now at index 3.
			Assert.Equal("5", list.Item(board.SelectedLeftIndex).Title);

			list = MakeList(8);
			foreach (int i in new[] { 1, 3, 6 }) list.Item(i).slideMark[1] = 1;
			board.AttachCItemList(list, 0, -1);
			ArrayList failed = new ArrayList { 3 };
			// Index 3 is in the list passed by ref, so it is kept while items 1 and 6 go.
			board.MarkedCItemRemove(ref failed);
			Assert.Equal("0,2,3,4,5,7", Titles(list));
		}
	}
}
