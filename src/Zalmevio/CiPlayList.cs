using System;
using System.Collections;

namespace Zalmevio
{
	/// <summary>
	/// 再生リストの 1 項目
	/// </summary>
	public class CiPlayItem
	{
		private CiTypes m_citype;
		private string  m_fname;
		private string  m_comment;

		public CiPlayItem(CiTypes citype, string fname, string comment)
		{
			m_citype  = citype;
			m_fname   = fname;
			m_comment = comment;
		}
		public string OrgFilename { get { return m_fname; } }
		public CiTypes CiType { get { return m_citype; } }
		public string Comment { get { return m_comment; } }
	}

	/// <summary>
	/// スライド表示・再生のリスト
	/// </summary>
	public class CiPlayList
	{
		private ArrayList m_items = new ArrayList();

		public void Add(CiPlayItem item) { m_items.Add(item); }
		public void Insert(int index, CiPlayList list) { m_items.InsertRange(index, list.m_items); }
		public void RemoveAt(int index) { m_items.RemoveAt(index); }
		public void Clear() { m_items.Clear(); }
		public int Count { get { return m_items.Count; } }
		public CiPlayItem Item(int index) { return (CiPlayItem)m_items[index]; }
		public int CountImageItem() { throw new NotImplementedException(); }
		public int CountAudioItem() { throw new NotImplementedException(); }
		public int CountVideoItem() { throw new NotImplementedException(); }
		public int isExistCatItem(out string fname) { throw new NotImplementedException(); }
		public int GenerateAudioPlayList(string fname) { throw new NotImplementedException(); }
		public int GenerateVideoPlayList(string fname) { throw new NotImplementedException(); }
		public CiPlayList GenerateInternalPlayList(int kind) { throw new NotImplementedException(); }
	}
}
