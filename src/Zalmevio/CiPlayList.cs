using System;
using System.Collections;

namespace Zalmevio
{
	/// <summary>
	/// 再生リストの 1 項目
	/// </summary>
	public class CiPlayItem
	{
		public CiPlayItem(CiTypes citype, string fname, string comment) { throw new NotImplementedException(); }
		public string OrgFilename { get { throw new NotImplementedException(); } }
		public CiTypes CiType { get { throw new NotImplementedException(); } }
		public string Comment { get { throw new NotImplementedException(); } }
	}

	/// <summary>
	/// スライド表示・再生のリスト
	/// </summary>
	public class CiPlayList
	{
		public void Add(CiPlayItem item) { throw new NotImplementedException(); }
		public void Insert(int index, CiPlayList list) { throw new NotImplementedException(); }
		public void RemoveAt(int index) { throw new NotImplementedException(); }
		public void Clear() { throw new NotImplementedException(); }
		public int Count { get { throw new NotImplementedException(); } }
		public CiPlayItem Item(int index) { throw new NotImplementedException(); }
		public int CountImageItem() { throw new NotImplementedException(); }
		public int CountAudioItem() { throw new NotImplementedException(); }
		public int CountVideoItem() { throw new NotImplementedException(); }
		public int isExistCatItem(out string fname) { throw new NotImplementedException(); }
		public int GenerateAudioPlayList(string fname) { throw new NotImplementedException(); }
		public int GenerateVideoPlayList(string fname) { throw new NotImplementedException(); }
		public CiPlayList GenerateInternalPlayList(int kind) { throw new NotImplementedException(); }
	}
}
