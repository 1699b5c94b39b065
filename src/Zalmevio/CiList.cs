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
		public CiList() { throw new NotImplementedException(); }
		public CiList(SlideParamStruct slparam) { throw new NotImplementedException(); }

		public int LoadCmn(string fname, ProgressBar progbar) { throw new NotImplementedException(); }
		public int LoadCmnEz(string fname) { throw new NotImplementedException(); }
		public bool SaveCmn(string fname) { throw new NotImplementedException(); }

		public int Count { get { throw new NotImplementedException(); } }
		public CiItem Item(int index) { throw new NotImplementedException(); }
		public void Add(CiItem ci) { throw new NotImplementedException(); }
		public void Insert(int index, CiItem ci) { throw new NotImplementedException(); }
		public void RemoveAt(int index) { throw new NotImplementedException(); }
		public void Clear() { throw new NotImplementedException(); }
		public void Dispose() { throw new NotImplementedException(); }
		public bool Changed { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }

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

		public SlideParamStruct SlideParam { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int SlideMarkmode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int SlideEffect { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public double SlideGamma { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Point SlideWinpos { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int SlScreenChangeUse { get { throw new NotImplementedException(); } }
		public int SlScreenChangeWidth { get { throw new NotImplementedException(); } }
		public int SlScreenChangeHeight { get { throw new NotImplementedException(); } }
		public int SlScreenChangeBpp { get { throw new NotImplementedException(); } }
		public int SlScreenChangeFreq { get { throw new NotImplementedException(); } }
		public int UseInternalAudio { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int UseInternalVideo { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int X { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int Y { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}
