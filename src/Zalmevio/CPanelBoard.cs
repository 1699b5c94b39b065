using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Zalmevio
{
	/// <summary>
	/// サムネイル パネルのボード (X 列 × Y 行)
	/// </summary>
	public class CPanelBoard : UserControl
	{
		public delegate void CPanelBoardPageChangedEventHandler(object sender);
		public delegate void CPanelBoardLeftSelectChangedEventHandler(object sender, int index);
		public delegate void CPanelBoardCItemDeleteEventHandler(object sender, int deltype, int index);
		public delegate void CPanelBoardCItemAddEventHandler(object sender);
		public delegate void CPanelBoardCItemViewEventHandler(object sender, int index, int imode);
		public delegate void CPanelBoardCItemEditEventHandler(object sender, int index);
		public delegate void CPanelBoardCItemContextEventHandler(object sender, int index, Point pt);
		public delegate void CPanelBoardCItemChangedEventHandler(object sender);
		public delegate void CPanelBoardCItemPasteEventHandler(object sender);

		public event CPanelBoardPageChangedEventHandler CPanelBoardPageChanged;
		public event CPanelBoardLeftSelectChangedEventHandler CPanelBoardLeftSelectChanged;
		public event CPanelBoardCItemDeleteEventHandler CPanelBoardCItemDelete;
		public event CPanelBoardCItemAddEventHandler CPanelBoardCItemAdd;
		public event CPanelBoardCItemViewEventHandler CPanelBoardCItemView;
		public event CPanelBoardCItemEditEventHandler CPanelBoardCItemEdit;
		public event CPanelBoardCItemContextEventHandler CPanelBoardCItemContext;
		public event CPanelBoardCItemChangedEventHandler CPanelBoardCItemChenged;
		public event CPanelBoardCItemPasteEventHandler CPanelBoardCItemPaste;

		public const int PanelWidth = 156;
		public const int PanelHeight = 140;

		private int m_x;
		private int m_y;

		public CPanelBoard(int rows, int cols)
		{
			m_x = cols;
			m_y = rows;
			Size = CalcPanelSize(cols, rows);
		}

		public static Size CalcPanelSize(int x, int y)
		{
			return new Size(x * PanelWidth, y * PanelHeight);
		}

		public static void CalcPanelUnits(Size client, out int x, out int y)
		{
			x = client.Width / PanelWidth;
			y = client.Height / PanelHeight;
		}

		public int X { get { return m_x; } }
		public int Y { get { return m_y; } }

		public void AttachCItemList(CiList list, int left, int right) { throw new NotImplementedException(); }
		public int CItemAdd(string fname) { throw new NotImplementedException(); }
		public void CItemShow(int index) { throw new NotImplementedException(); }
		public void APanelReload(int index) { throw new NotImplementedException(); }
		public int CalcDropIndex(int x, int y) { throw new NotImplementedException(); }
		public void CalcMaxPage() { throw new NotImplementedException(); }
		public int MaxPage { get { return 1; } }
		public int CurPage { get { return 1; } }
		public void ToPage(int page) { throw new NotImplementedException(); }
		public void NextPage() { throw new NotImplementedException(); }
		public void PrevPage() { throw new NotImplementedException(); }
		public void GetIndexCurPageTopEnd(out int top, out int end) { throw new NotImplementedException(); }
		public void SetSelectedIndex(int left, int right) { throw new NotImplementedException(); }
		public int SelectedLeftIndex { get { return -1; } }
		public int SelectedRightIndex { get { return -1; } }
		public int MarkPlane { get { return 0; } set { } }
		public void SelectedCItemRemove() { throw new NotImplementedException(); }
		public void MarkedCItemRemove() { throw new NotImplementedException(); }
		public void MarkedCItemRemove(ref ArrayList failed) { throw new NotImplementedException(); }
		public bool ClipboardCheck(string format) { return false; }
		public object ClipboardGet(string format) { throw new NotImplementedException(); }
		public void ClipboardSet(CiItem[] items, string format) { throw new NotImplementedException(); }
		public bool isDragOwner { get { return false; } }
	}
}
