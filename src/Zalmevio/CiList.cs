using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Zalmevio
{
	/// <summary>
	/// カタログ (カタログ項目のリストとスライド設定)
	/// </summary>
	public class CiList : IDisposable
	{
		private ArrayList        m_items = new ArrayList();
		private SlideParamStruct m_sp;
		private bool             m_changed = false;
		private int              m_x = 4;
		private int              m_y = 2;
		private int              m_useAudio = 1;
		private int              m_useVideo = 1;

		public CiList()
		{
			m_sp.SlideGamma = 1.0;
		}
		public CiList(SlideParamStruct slparam)
		{
			m_sp = slparam;
		}

		public int LoadCmn(string fname, ProgressBar progbar) { throw new NotImplementedException(); }
		public int LoadCmnEz(string fname) { throw new NotImplementedException(); }
		public bool SaveCmn(string fname) { throw new NotImplementedException(); }

		public int Count { get { return m_items.Count; } }
		public CiItem Item(int index) { return (CiItem)m_items[index]; }
		public void Add(CiItem ci) { m_items.Add(ci); m_changed = true; }
		public void Insert(int index, CiItem ci) { m_items.Insert(index, ci); m_changed = true; }
		public void RemoveAt(int index) { m_items.RemoveAt(index); m_changed = true; }
		public void Clear() { m_items.Clear(); }
		public void Dispose() { m_items.Clear(); }
		public bool Changed { get { return m_changed; } set { m_changed = value; } }

		public void Sort(int key, int order) { throw new NotImplementedException(); }
		public void BuildSeqno() { throw new NotImplementedException(); }

		public void SetMark(int plane, int index, int mark) { throw new NotImplementedException(); }
		public void SetMark(int plane, int[] indexes, int mark) { throw new NotImplementedException(); }
		public void SetMarkAll(int plane, int mark) { throw new NotImplementedException(); }
		public int[] FindMarked(int plane) { throw new NotImplementedException(); }
		public int FindMarked(int from, int plane) { throw new NotImplementedException(); }
		public bool isExistMarkedItem(int plane) { throw new NotImplementedException(); }

		public bool isExist(string orgFilename) { throw new NotImplementedException(); }
		public static CiTypes isCiType(string fname) { throw new NotImplementedException(); }

		public bool UpdateThumb(int index, string imageFile) { throw new NotImplementedException(); }
		public bool RebuildThumb(int index) { throw new NotImplementedException(); }

		public bool KillFile(int index) { throw new NotImplementedException(); }
		public ArrayList KillMarkedFile(int plane) { throw new NotImplementedException(); }
		public ArrayList CheckExist() { throw new NotImplementedException(); }

		public bool CommentExport(string fname) { throw new NotImplementedException(); }
		public bool CommentImport(string fname) { throw new NotImplementedException(); }
		public void CopyComment(int plane, int srcIndex) { throw new NotImplementedException(); }

		public int FindFilename(int from, string text) { throw new NotImplementedException(); }
		public int FindComment(int from, string text) { throw new NotImplementedException(); }
		public int FindMaxWidth(int from) { throw new NotImplementedException(); }
		public int FindMaxHeight(int from) { throw new NotImplementedException(); }
		public string FindFirstImagefile() { throw new NotImplementedException(); }

		public CiItem[] GetCiItems(int left, int right) { throw new NotImplementedException(); }
		public void GetEdit(int index, out string orgName, out CiTypes ctype, out string comment) { throw new NotImplementedException(); }
		public void SetEdit(int index, string orgName, string comment) { throw new NotImplementedException(); }
		public CiPlayList GetCiPlayList(int markmode, int plane, int left, int right) { throw new NotImplementedException(); }
		public Size isMaxOrgSize(int left, int right, int markmode, int plane) { throw new NotImplementedException(); }

		public SlideParamStruct SlideParam { get { return m_sp; } set { m_sp = value; } }
		public int SlideMarkmode { get { return m_sp.SlideMarkmode; } set { m_sp.SlideMarkmode = value; } }
		public int SlideEffect { get { return m_sp.SlideEffect; } set { m_sp.SlideEffect = value; } }
		public double SlideGamma { get { return m_sp.SlideGamma; } set { m_sp.SlideGamma = value; } }
		public Point SlideWinpos { get { return m_sp.SlideWinpos; } set { m_sp.SlideWinpos = value; } }
		public int SlScreenChangeUse { get { return m_sp.SlScreenChangeUse; } }
		public int SlScreenChangeWidth { get { return m_sp.SlScreenChangeWidth; } }
		public int SlScreenChangeHeight { get { return m_sp.SlScreenChangeHeight; } }
		public int SlScreenChangeBpp { get { return m_sp.SlScreenChangeBpp; } }
		public int SlScreenChangeFreq { get { return m_sp.SlScreenChangeFreq; } }
		public int UseInternalAudio { get { return m_useAudio; } set { m_useAudio = value; } }
		public int UseInternalVideo { get { return m_useVideo; } set { m_useVideo = value; } }
		public int X { get { return m_x; } set { m_x = value; } }
		public int Y { get { return m_y; } set { m_y = value; } }
	}
}
