/*
 * Shows a catalog as a grid of fixed-size panels, m_x columns by m_y rows, one page at a time, and
 * turns keys, clicks and drags into selection changes or events for the owner. The selection is
 * m_left plus an optional m_right, and the range may wrap past the end of the list. Page,
 * selection and mark plane are drawn only by OnPaint, so state changes repaint through Invalidate.
 * AttachCItemList must run before any method that reads the list. Additions and removals go
 * through CiList and are followed by CalcMaxPage or ToPage, so m_page stays within 1..m_maxPage.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Zalmevio
{
	/// <summary>
	/// サムネイル パネルのボード (X 列 × Y 行)
	/// </summary>
	/// <remarks>
	/// パネルは子コントロールを持たず、ボードの OnPaint が現在ページの項目を描く.
	/// ボード自身は AllowDrop を持たないので、ドロップは親フォーム (F01 の OnDragOver/OnDragDrop) が受ける.
	/// </remarks>
	public class CPanelBoard : UserControl
	{
		public delegate void CPanelBoardPageChangedEventHandler(object sender);
		public delegate void CPanelBoardLeftSelectChangedEventHandler(object sender, int index);
		/// <summary>
		/// deltype is the bit set built in OnKeyDown, 16 for Ctrl and 1 for Shift, and index is -1
		/// when marked items are meant.
		/// </summary>
		public delegate void CPanelBoardCItemDeleteEventHandler(object sender, int deltype, int index);
		public delegate void CPanelBoardCItemAddEventHandler(object sender);
		public delegate void CPanelBoardCItemViewEventHandler(object sender, int index, int imode);
		public delegate void CPanelBoardCItemEditEventHandler(object sender, int index);
		public delegate void CPanelBoardCItemContextEventHandler(object sender, int index, Point pt);
		public delegate void CPanelBoardCItemChangedEventHandler(object sender);
		public delegate void CPanelBoardCItemPasteEventHandler(object sender);

		/// <summary>
		/// Raised by ToPage and by the MarkPlane setter.
		/// </summary>
		public event CPanelBoardPageChangedEventHandler CPanelBoardPageChanged;
		public event CPanelBoardLeftSelectChangedEventHandler CPanelBoardLeftSelectChanged;
		public event CPanelBoardCItemDeleteEventHandler CPanelBoardCItemDelete;
		public event CPanelBoardCItemAddEventHandler CPanelBoardCItemAdd;
		public event CPanelBoardCItemViewEventHandler CPanelBoardCItemView;
#pragma warning disable 0067	// F01 が購読するが、編集要求 (Alt+Enter) は F01 の OnKeyDown が扱うので発生させない
		public event CPanelBoardCItemEditEventHandler CPanelBoardCItemEdit;
#pragma warning restore 0067
		public event CPanelBoardCItemContextEventHandler CPanelBoardCItemContext;
		/// <summary>
		/// Raised after CItemAdd adds an item and after every removal through AfterRemove.
		/// </summary>
		public event CPanelBoardCItemChangedEventHandler CPanelBoardCItemChenged;
		public event CPanelBoardCItemPasteEventHandler CPanelBoardCItemPaste;

		/// <summary>
		/// Every hit test and rectangle is derived from these sizes, so a 4×2 board is 624×280
		/// pixels.
		/// </summary>
		public const int PanelWidth = 156;
		public const int PanelHeight = 140;
		private const int ThumbWidth = CiItem.ThumbWidth;
		private const int ThumbHeight = CiItem.ThumbHeight;
		private const string DragFormat = "Zalmevio.CiItemDrag";

		private int    m_x;
		private int    m_y;
		private CiList m_list;
		private int    m_page = 1;			// 現在ページ (1..)
		private int    m_maxPage = 1;
		private int    m_left = -1;			// 選択左端
		private int    m_right = -1;		// 選択右端 (-1: 範囲なし)
		private int    m_markPlane = 0;		// マークプレーン (0..2)
		/// <summary>
		/// True only while DoDragDrop runs inside StartDrag, so a drop handler can tell that a drag
		/// began on this board.
		/// </summary>
		private bool   m_dragOwner = false;
		/// <summary>
		/// Rectangle.Empty means no left press is being tracked.
		/// </summary>
		private Rectangle m_dragBox = Rectangle.Empty;	// この外へ動いたらドラッグ開始
		private int    m_pendingIndex = -1;	// ドラッグしなかった時にマウスアップで単独選択する項目

		/// <summary>
		/// The arguments come as rows then columns, but CalcPanelSize takes columns first.
		/// Selectable and TabStop let the board take focus so key events reach OnKeyDown, and
		/// double buffering avoids flicker when whole panels are redrawn.
		/// </summary>
		public CPanelBoard(int rows, int cols)
		{
			m_x = cols;
			m_y = rows;
			Size = CalcPanelSize(cols, rows);
			SetStyle(ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint
				| ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
			TabStop = true;
			BackColor = SystemColors.ControlDark;
		}

		public static Size CalcPanelSize(int x, int y)
		{
			return new Size(x * PanelWidth, y * PanelHeight);
		}

		/// <summary>
		/// Integer division counts whole panels only, so a 700×300 client gives 4 columns and 2
		/// rows, and anything smaller than one panel gives 0.
		/// </summary>
		public static void CalcPanelUnits(Size client, out int x, out int y)
		{
			x = client.Width / PanelWidth;
			y = client.Height / PanelHeight;
		}

		public int X { get { return m_x; } }
		public int Y { get { return m_y; } }

		private int PanelsPerPage { get { return m_x * m_y; } }
		private int ItemCount { get { return m_list == null ? 0 : m_list.Count; } }
		/// <summary>
		/// Pages count from 1, so with 8 panels per page index 7 is on page 1 and index 8 is on
		/// page 2.
		/// </summary>
		private int PageOf(int index) { return index / PanelsPerPage + 1; }

		/// <summary>
		/// カタログを関連付け、left を選択してそのページを表示する
		/// </summary>
		public void AttachCItemList(CiList list, int left, int right)
		{
			m_list = list;
			if (ItemCount == 0)
			{
				m_left = -1;
				m_right = -1;
			}
			else
			{
				m_left = Math.Min(Math.Max(left, 0), ItemCount - 1);
				m_right = (right < 0 || right >= ItemCount) ? -1 : right;
			}
			RaiseLeftSelectChanged();
			ToPage(m_left < 0 ? 1 : PageOf(m_left));
		}

		/// <summary>
		/// ファイルを項目として追加する. 戻り値は追加位置、失敗・重複時は -1
		/// </summary>
		public int CItemAdd(string fname)
		{
			CiItem ci;
			try
			{
				if (m_list.isExist(fname))
				{
					return -1;
				}
				ci = new CiItem(fname);
			}
			catch (Exception)
			{
				return -1;
			}
			// The item is appended, so its index is Count-1. CalcMaxPage runs first so a new last
			// page is counted. The current page is kept, so the new panel repaints only when it
			// falls on the page being shown.
			m_list.Add(ci);
			int index = m_list.Count - 1;
			CalcMaxPage();
			APanelReload(index);
			if (CPanelBoardCItemChenged != null) CPanelBoardCItemChenged(this);
			return index;
		}

		/// <summary>
		/// index を含むページを表示し、index を選択する
		/// </summary>
		public void CItemShow(int index)
		{
			SetSelectedIndex(index, -1);
			ToPage(PageOf(index));
		}

		/// <summary>
		/// 項目 index のパネルを再描画する
		/// </summary>
		public void APanelReload(int index)
		{
			int top, end;
			GetIndexCurPageTopEnd(out top, out end);
			if (index >= top && index <= end)
			{
				Invalidate(PanelRect(index - top));
			}
		}

		/// <summary>
		/// ドロップ位置 (スクリーン座標) の項目インデックス.
		/// -1: 現在ページの前 (ボードより上)、-2: 現在ページの後 (ボードより下)、-3: データ末尾 (空きパネル)
		/// </summary>
		public int CalcDropIndex(int x, int y)
		{
			Point pt = PointToClient(new Point(x, y));
			if (pt.Y < 0)
			{
				return -1;
			}
			if (pt.Y >= m_y * PanelHeight)
			{
				return -2;
			}
			// The column is clamped, so a drop left or right of the grid counts as the nearest
			// column; only the vertical edges produce -1 and -2.
			int col = Math.Min(Math.Max(pt.X / PanelWidth, 0), m_x - 1);
			int top, end;
			GetIndexCurPageTopEnd(out top, out end);
			// For example, on page 2 of a 4×2 board (top 8), client point (320, 150) is column 2,
			// row 1, giving 8 + 4 + 2 = 14. A slot past the last item returns -3 instead.
			int index = top + pt.Y / PanelHeight * m_x + col;
			return index < ItemCount ? index : -3;
		}

		/// <summary>
		/// 項目数から最終ページを求める (空でも 1)
		/// </summary>
		public void CalcMaxPage()
		{
			// This is a ceiling division: 17 items at 8 per page give (17+7)/8 = 3 pages, 16 give
			// 2 and 0 give 1. m_page is pulled back if the list shrank below it.
			m_maxPage = Math.Max(1, (ItemCount + PanelsPerPage - 1) / PanelsPerPage);
			if (m_page > m_maxPage)
			{
				m_page = m_maxPage;
			}
		}
		public int MaxPage { get { return m_maxPage; } }
		public int CurPage { get { return m_page; } }

		/// <summary>
		/// ページ page (1..MaxPage に丸める) を表示する
		/// </summary>
		public void ToPage(int page)
		{
			// CalcMaxPage runs first so the clamp uses the current item count. PageChanged is
			// raised even when the page number stays the same, so callers such as AfterRemove
			// still produce a notification.
			CalcMaxPage();
			m_page = Math.Min(Math.Max(page, 1), m_maxPage);
			Invalidate();
			if (CPanelBoardPageChanged != null) CPanelBoardPageChanged(this);
		}
		public void NextPage() { ToPage(m_page + 1); }
		public void PrevPage() { ToPage(m_page - 1); }

		/// <summary>
		/// 現在ページの先頭と末尾のパネル位置 (末尾は項目数を超えることがある)
		/// </summary>
		public void GetIndexCurPageTopEnd(out int top, out int end)
		{
			top = (m_page - 1) * PanelsPerPage;
			end = top + PanelsPerPage - 1;
		}

		/// <summary>
		/// 選択を left (right: 範囲右端、-1 で範囲なし) にする
		/// </summary>
		public void SetSelectedIndex(int left, int right)
		{
			// LeftSelectChanged fires only when the left end moves; changing only the right end
			// repaints without an event. Both values are stored as given.
			bool changed = left != m_left;
			m_left = left;
			m_right = right;
			Invalidate();
			if (changed)
			{
				RaiseLeftSelectChanged();
			}
		}
		public int SelectedLeftIndex { get { return m_left; } }
		public int SelectedRightIndex { get { return m_right; } }

		/// <summary>
		/// マークプレーン (0..2). 変えるとタイトル更新のためページ変更を通知する
		/// </summary>
		public int MarkPlane
		{
			get { return m_markPlane; }
			set
			{
				m_markPlane = value;
				Invalidate();
				if (CPanelBoardPageChanged != null) CPanelBoardPageChanged(this);
			}
		}

		/// <summary>
		/// 選択項目 (範囲があれば範囲) をカタログから除く
		/// </summary>
		public void SelectedCItemRemove()
		{
			if (m_left < 0)
			{
				return;
			}
			// This is the position to select afterwards. For a single item or a forward range, the
			// next surviving item slides into m_left, so the value stays the same.
			int left = m_left;
			if (m_right < 0)
			{
				m_list.RemoveAt(m_left);
			}
			else if (m_left <= m_right)
			{
				// Removing from the high end keeps the lower positions of the range valid while
				// the loop runs.
				for (int i = m_right; i >= m_left; i--)
				{
					m_list.RemoveAt(i);
				}
			}
			else
			{
				// 折り返し範囲: left..末尾 と 0..right
				for (int i = m_list.Count - 1; i >= m_left; i--)
				{
					m_list.RemoveAt(i);
				}
				// The tail goes before the head, because removing 0..right first would shift the
				// tail positions.
				for (int i = m_right; i >= 0; i--)
				{
					m_list.RemoveAt(i);
				}
				// Removing the head shifts survivors left by right+1. For example, with 10 items,
				// left 8 and right 1, items 9, 8, 1 and 0 go; left becomes 8 - 2 = 6, and
				// AfterRemove clamps it to 5, the last of the 6 that remain.
				left -= m_right + 1;
			}
			AfterRemove(left);
		}

		/// <summary>
		/// マークプレーンでマークされた項目をカタログから除く
		/// </summary>
		public void MarkedCItemRemove()
		{
			ArrayList none = new ArrayList();
			MarkedCItemRemove(ref none);
		}
		/// <summary>
		/// マーク項目を除く. failed に挙げた位置 (int) の項目は残す
		/// </summary>
		public void MarkedCItemRemove(ref ArrayList failed)
		{
			int left = m_left;
			// The loop walks backward so positions in failed, which refer to the list before
			// removal, still match i. ArrayList.Contains compares the boxed ints by value.
			for (int i = m_list.Count - 1; i >= 0; i--)
			{
				if (m_list.Item(i).slideMark[m_markPlane] == 1 && !failed.Contains(i))
				{
					m_list.RemoveAt(i);
					// Each removed item before the selection moves it down one place, so a
					// surviving selected item stays selected.
					if (i < m_left)
					{
						left--;
					}
				}
			}
			AfterRemove(left);
		}

		/// <summary>
		/// 除去後の選択・ページの補正と通知
		/// </summary>
		private void AfterRemove(int left)
		{
			m_left = m_list.Count == 0 ? -1 : Math.Min(left, m_list.Count - 1);
			m_right = -1;
			RaiseLeftSelectChanged();
			if (CPanelBoardCItemChenged != null) CPanelBoardCItemChenged(this);
			ToPage(m_page);
		}

		public bool ClipboardCheck(string format)
		{
			IDataObject data = Clipboard.GetDataObject();
			return data != null && data.GetDataPresent(format);
		}
		public object ClipboardGet(string format)
		{
			IDataObject data = Clipboard.GetDataObject();
			return data == null ? null : data.GetData(format);
		}
		public void ClipboardSet(CiItem[] items, string format)
		{
			// The true argument keeps the data on the clipboard after the application exits.
			Clipboard.SetDataObject(new DataObject(format, items), true);
		}
		public bool isDragOwner { get { return m_dragOwner; } }

		private void RaiseLeftSelectChanged()
		{
			if (CPanelBoardLeftSelectChanged != null) CPanelBoardLeftSelectChanged(this, m_left);
		}

		/// <summary>
		/// ページ内位置 slot のパネル矩形
		/// </summary>
		private Rectangle PanelRect(int slot)
		{
			// Slots fill row by row, so on a 4-column board slot 5 is column 1, row 1, at (156,
			// 140).
			return new Rectangle(slot % m_x * PanelWidth, slot / m_x * PanelHeight, PanelWidth, PanelHeight);
		}

		/// <summary>
		/// クライアント座標の項目インデックス (項目がなければ -1)
		/// </summary>
		private int HitIndex(Point pt)
		{
			// Unlike CalcDropIndex, both points outside the grid and empty slots give -1.
			if (pt.X < 0 || pt.Y < 0 || pt.X >= m_x * PanelWidth || pt.Y >= m_y * PanelHeight)
			{
				return -1;
			}
			int top, end;
			GetIndexCurPageTopEnd(out top, out end);
			int index = top + pt.Y / PanelHeight * m_x + pt.X / PanelWidth;
			return index < ItemCount ? index : -1;
		}

		private bool IsSelected(int index)
		{
			if (m_left < 0)
			{
				return false;
			}
			if (m_right < 0)
			{
				return index == m_left;
			}
			if (m_left <= m_right)
			{
				return index >= m_left && index <= m_right;
			}
			// When left is greater than right, the range wraps past the end: with 10 items, left 8
			// and right 1 select 8, 9, 0 and 1.
			return index >= m_left || index <= m_right;
		}

		/// <summary>
		/// クリックによる選択. shift では左端から index までの範囲 (index が左端より前ならそれが左端)
		/// </summary>
		private void SelectByClick(int index, bool shift)
		{
			// A shift-click always yields a forward range, with the smaller index as the left end.
			// Clicking the left end itself drops the range.
			if (!shift || m_left < 0 || index == m_left)
			{
				SetSelectedIndex(index, -1);
			}
			else
			{
				SetSelectedIndex(Math.Min(index, m_left), Math.Max(index, m_left));
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			int top, end;
			GetIndexCurPageTopEnd(out top, out end);
			using (StringFormat sf = new StringFormat())
			using (Pen border = new Pen(SystemColors.ControlDarkDark))
			{
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				sf.Trimming = StringTrimming.EllipsisCharacter;
				for (int slot = 0; slot < PanelsPerPage; slot++)
				{
					Rectangle rc = PanelRect(slot);
					// Panels outside the invalidated area are skipped, which keeps the
					// single-panel invalidation in APanelReload cheap.
					if (!rc.IntersectsWith(e.ClipRectangle))
					{
						continue;
					}
					int index = top + slot;
					// A slot past the last item gets only a border.
					if (index >= ItemCount)
					{
						// Width and height are reduced by one because DrawRectangle covers one
						// pixel more than its size, and the next panel starts exactly at rc.Right.
						g.DrawRectangle(border, rc.X, rc.Y, rc.Width - 1, rc.Height - 1);
						continue;
					}
					DrawPanel(g, rc, m_list.Item(index), IsSelected(index), sf);
					g.DrawRectangle(border, rc.X, rc.Y, rc.Width - 1, rc.Height - 1);
				}
			}
		}

		/// <summary>
		/// 1 パネルの描画: サムネイル (なければ種別名の枠)、表示名、マーク
		/// </summary>
		private void DrawPanel(Graphics g, Rectangle rc, CiItem ci, bool selected, StringFormat sf)
		{
			g.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Control, rc);
			// The thumbnail box is centred horizontally and starts 8 pixels below the panel top;
			// its x offset is (156 - 128) / 2 = 14.
			Rectangle thumb = new Rectangle(rc.X + (PanelWidth - ThumbWidth) / 2, rc.Y + 8, ThumbWidth, ThumbHeight);
			if (ci.thumbnail != null)
			{
				// The image is drawn at its own size, capped at 128×96, and centred in the box, so
				// a 128×72 thumbnail starts 12 pixels down.
				int w = Math.Min(ci.thumbnail.Width, ThumbWidth);
				int h = Math.Min(ci.thumbnail.Height, ThumbHeight);
				g.DrawImage(ci.thumbnail, thumb.X + (ThumbWidth - w) / 2, thumb.Y + (ThumbHeight - h) / 2, w, h);
			}
			else
			{
				// Without a thumbnail the box shows the upper-case extension, or the CiTypes name
				// when the file has no extension.
				string typeName = Path.GetExtension(ci.orgFilename).TrimStart('.').ToUpper();
				if (typeName == "")
				{
					typeName = ci.ciType.ToString();
				}
				g.FillRectangle(SystemBrushes.Window, thumb);
				g.DrawRectangle(SystemPens.WindowFrame, thumb);
				g.DrawString(typeName, Font, SystemBrushes.WindowText, thumb, sf);
			}
			string title = ci.Title != "" ? ci.Title : Path.GetFileName(ci.orgFilename);
			// The title area runs from 4 pixels below the thumbnail box to 8 pixels above the
			// panel bottom: 140 - 104 - 8 = 28 pixels high.
			Rectangle rcTitle = new Rectangle(rc.X + 4, thumb.Bottom + 4, PanelWidth - 8, rc.Bottom - thumb.Bottom - 8);
			g.DrawString(title, Font, selected ? SystemBrushes.HighlightText : SystemBrushes.ControlText, rcTitle, sf);
			// Only the current mark plane is shown, as a red dot in the top-left corner.
			if (ci.slideMark[m_markPlane] == 1)
			{
				g.FillEllipse(Brushes.Red, rc.X + 4, rc.Y + 4, 12, 12);
				g.DrawEllipse(Pens.White, rc.X + 4, rc.Y + 4, 12, 12);
			}
		}

		/// <summary>
		/// Return, PageUp and PageDown without Alt are claimed as input keys, so they reach
		/// OnKeyDown instead of being handled as dialog keys.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			if ((keyData & Keys.Alt) == 0)
			{
				switch (keyData & Keys.KeyCode)
				{
					case Keys.Return:
					case Keys.PageUp:
					case Keys.PageDown:
						return true;
				}
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Alt+Enter (項目編集) は F01 の OnKeyDown が扱う
			if (e.Alt)
			{
				return;
			}
			switch (e.KeyCode)
			{
				// Insert and Ctrl+V are handled before the empty-list check, so items can be added
				// or pasted into an empty catalog. Paste is offered only when the clipboard holds
				// the CiItem[] type-name format that Ctrl+C writes.
				case Keys.Insert:
					if (CPanelBoardCItemAdd != null) CPanelBoardCItemAdd(this);
					return;
				case Keys.V:
					if (e.Control && ClipboardCheck(typeof(CiItem[]).ToString()))
					{
						if (CPanelBoardCItemPaste != null) CPanelBoardCItemPaste(this);
					}
					return;
			}
			if (ItemCount == 0)
			{
				return;
			}
			switch (e.KeyCode)
			{
				case Keys.Return:
					// Shift+Enter asks for view mode 1 and plain Enter for mode 0.
					if (m_left >= 0 && CPanelBoardCItemView != null) CPanelBoardCItemView(this, m_left, e.Shift ? 1 : 0);
					break;
				case Keys.Delete:
					// 0: 選択項目、16: 選択項目とファイル、1: マーク項目、17: マーク項目とファイル
					int deltype = (e.Control ? 16 : 0) | (e.Shift ? 1 : 0);
					// The Shift variants act on marked items, so they need no selection and send
					// -1 as the index; the plain variants need m_left.
					if ((e.Shift || m_left >= 0) && CPanelBoardCItemDelete != null)
					{
						CPanelBoardCItemDelete(this, deltype, e.Shift ? -1 : m_left);
					}
					break;
				case Keys.C:
					if (e.Control && m_left >= 0)
					{
						// The whole selection is copied as a CiItem[], including wrapped ranges.
						ClipboardSet(m_list.GetCiItems(m_left, m_right), typeof(CiItem[]).ToString());
					}
					break;
				case Keys.N:
				case Keys.F:
					if (e.Shift && !e.Control)
					{
						// Shift+N sets the current plane's mark on every item and Shift+F clears
						// it; combinations that include Ctrl are ignored.
						m_list.SetMarkAll(m_markPlane, e.KeyCode == Keys.N ? 1 : 0);
						Invalidate();
					}
					break;
				case Keys.M:
					if (e.Control)
					{
						// The plane cycles 0, 1, 2, 0 through the setter, so the owner is
						// notified.
						MarkPlane = (m_markPlane + 1) % 3;
					}
					break;
				case Keys.PageUp:
					// Ctrl jumps to the first or last page. Because ToPage clamps, paging past
					// either end leaves the page unchanged.
					if (e.Control) ToPage(1); else PrevPage();
					break;
				case Keys.PageDown:
					if (e.Control) ToPage(m_maxPage); else NextPage();
					break;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// Focus is taken for any button, so keys work after any click.
			Focus();
			int index = HitIndex(e.Location);
			// Only a left press on an item updates the selection or starts drag tracking; right
			// clicks are handled on mouse up.
			if (e.Button != MouseButtons.Left || index < 0)
			{
				return;
			}
			bool shift = (ModifierKeys & Keys.Shift) != 0;
			if (!shift && m_right >= 0 && IsSelected(index))
			{
				// 範囲のままドラッグできるよう、単独選択はマウスアップまで待つ
				m_pendingIndex = index;
			}
			else
			{
				SelectByClick(index, shift);
			}
			// The box is the system drag size centred on the press point; OnMouseMove starts a
			// drag once the pointer leaves it.
			Size ds = SystemInformation.DragSize;
			m_dragBox = new Rectangle(e.X - ds.Width / 2, e.Y - ds.Height / 2, ds.Width, ds.Height);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (e.Button == MouseButtons.Left && m_dragBox != Rectangle.Empty && !m_dragBox.Contains(e.Location))
			{
				m_dragBox = Rectangle.Empty;
				// Starting a drag cancels the deferred single selection, so the whole range is
				// dragged and stays selected.
				m_pendingIndex = -1;
				StartDrag();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// Clearing the box ends drag tracking whichever button was released.
			m_dragBox = Rectangle.Empty;
			if (e.Button == MouseButtons.Left)
			{
				if (m_pendingIndex >= 0)
				{
					SetSelectedIndex(m_pendingIndex, -1);
					m_pendingIndex = -1;
				}
			}
			else if (e.Button == MouseButtons.Right)
			{
				// A right click selects the item under the pointer, then raises the context event
				// with client coordinates.
				int index = HitIndex(e.Location);
				if (index >= 0)
				{
					SetSelectedIndex(index, -1);
					if (CPanelBoardCItemContext != null) CPanelBoardCItemContext(this, index, e.Location);
				}
			}
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			// The preceding presses have already updated the selection, so the current left end is
			// sent with view mode 0. Pending state is cleared so the mouse up that follows changes
			// nothing.
			m_dragBox = Rectangle.Empty;
			m_pendingIndex = -1;
			if (e.Button == MouseButtons.Left && HitIndex(e.Location) >= 0 && CPanelBoardCItemView != null)
			{
				CPanelBoardCItemView(this, m_left, 0);
			}
		}

		/// <summary>
		/// 選択項目のドラッグ開始. 項目は "Zalmevio.CiItemDrag" に置き、ドラッグデータは範囲 (top << 16 | end)
		/// </summary>
		private void StartDrag()
		{
			if (m_left < 0)
			{
				return;
			}
			// The items themselves go on the clipboard under DragFormat; the drag data carries
			// only their positions.
			ClipboardSet(m_list.GetCiItems(m_left, m_right), DragFormat);
			DataObject data = new DataObject();
			// left is packed into the high 16 bits and right into the low 16 bits. A right of -1
			// becomes 0xFFFF, so left 3 with no range gives 0x0003FFFF.
			data.SetData(typeof(CiItem[]), (uint)((m_left << 16) | (m_right & 0xffff)));
			// DoDragDrop blocks until the drop ends, so m_dragOwner is true exactly while a drop
			// target handles this data. The finally block clears the flag even if the drag throws.
			m_dragOwner = true;
			try
			{
				DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move);
			}
			finally
			{
				m_dragOwner = false;
			}
		}
	}
}
