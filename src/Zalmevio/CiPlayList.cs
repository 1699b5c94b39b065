/*
 * Keeps an ordered list of catalog items (type, file path, comment) and derives views from it:
 * counts per media kind, the first CAT item, an m3u file of audio paths, a wpl file of video paths
 * and filtered lists for the internal player. Image types go through ReaderKind, and types with no
 * reader are dropped. CountImageItem uses the same test, so it matches the slide list's length.
 * Audio and video lists hold the same item objects as the source list.
 */
using System;
using System.Collections;
using System.IO;
using System.Security;
using System.Text;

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
		/// <summary>
		/// Inserts references to all of list's items at index, which must be from 0 to Count.
		/// </summary>
		public void Insert(int index, CiPlayList list) { m_items.InsertRange(index, list.m_items); }
		public void RemoveAt(int index) { m_items.RemoveAt(index); }
		public void Clear() { m_items.Clear(); }
		public int Count { get { return m_items.Count; } }
		public CiPlayItem Item(int index) { return (CiPlayItem)m_items[index]; }
		/// <summary>
		/// スライド表示できる画像項目の数 (GenerateInternalPlayList(0) が残す項目)
		/// </summary>
		public int CountImageItem() { return CountIf(delegate(CiTypes t) { return ReaderKind(t) != CiTypes.UNKNOWN; }); }
		/// <summary>
		/// 音声項目の数
		/// </summary>
		public int CountAudioItem() { return CountIf(isAudio); }
		/// <summary>
		/// 動画項目の数
		/// </summary>
		public int CountVideoItem() { return CountIf(isVideo); }

		/// <summary>
		/// 最初のカタログ項目の位置とファイル名 (なければ -1 と "")
		/// </summary>
		public int isExistCatItem(out string fname)
		{
			// The scan runs front to back, so when several CAT items exist the lowest index is
			// returned.
			for (int i = 0; i < m_items.Count; i++)
			{
				if (Item(i).CiType == CiTypes.CAT)
				{
					fname = Item(i).OrgFilename;
					return i;
				}
			}
			fname = "";
			return -1;
		}

		/// <summary>
		/// 外部プレイヤー用に音声項目の m3u ファイルを書く. 書いた項目数を返す
		/// </summary>
		public int GenerateAudioPlayList(string fname)
		{
			int count = 0;
			// Passing false overwrites any existing file, and UTF8Encoding(false) writes no byte
			// order mark. Each audio path goes on its own line, unquoted, after the #EXTM3U
			// header.
			using (StreamWriter sw = new StreamWriter(fname, false, new UTF8Encoding(false)))
			{
				sw.WriteLine("#EXTM3U");
				foreach (CiPlayItem item in m_items)
				{
					if (isAudio(item.CiType))
					{
						sw.WriteLine(item.OrgFilename);
						count++;
					}
				}
			}
			return count;
		}

		/// <summary>
		/// 外部プレイヤー用に動画項目の Windows Media 再生リスト (wpl) を書く. 書いた項目数を返す
		/// </summary>
		public int GenerateVideoPlayList(string fname)
		{
			int count = 0;
			using (StreamWriter sw = new StreamWriter(fname, false, new UTF8Encoding(false)))
			{
				sw.WriteLine("<?wpl version=\"1.0\"?>");
				sw.WriteLine("<smil>");
				sw.WriteLine("\t<head>");
				sw.WriteLine("\t\t<title>カタログマネージャ4</title>");
				sw.WriteLine("\t</head>");
				sw.WriteLine("\t<body>");
				sw.WriteLine("\t\t<seq>");
				foreach (CiPlayItem item in m_items)
				{
					if (isVideo(item.CiType))
					{
						// Escape turns &, <, >, quotes and apostrophes into entities, so a path
						// such as a&b.avi is written as a&amp;b.avi and the attribute stays
						// well-formed XML.
						sw.WriteLine("\t\t\t<media src=\"{0}\"/>", SecurityElement.Escape(item.OrgFilename));
						count++;
					}
				}
				sw.WriteLine("\t\t</seq>");
				sw.WriteLine("\t</body>");
				sw.WriteLine("</smil>");
			}
			return count;
		}

		/// <summary>
		/// 内部プレイヤー用のリストを作る. kind 0: 画像 (種別は読み込み器の種別にする) 1: 音声 2: 動画
		/// </summary>
		public CiPlayList GenerateInternalPlayList(int kind)
		{
			CiPlayList list = new CiPlayList();
			foreach (CiPlayItem item in m_items)
			{
				// For kind 0, each image item is replaced by a new item carrying its reader kind,
				// so a GIF becomes ciBmp. Any kind other than 0, 1 or 2 yields an empty list.
				if (kind == 0)
				{
					CiTypes reader = ReaderKind(item.CiType);
					if (reader != CiTypes.UNKNOWN)
					{
						list.Add(new CiPlayItem(reader, item.OrgFilename, item.Comment));
					}
				}
				else if ((kind == 1 && isAudio(item.CiType)) || (kind == 2 && isVideo(item.CiType)))
				{
					list.Add(item);
				}
			}
			return list;
		}

		private delegate bool TypeTest(CiTypes type);
		/// <summary>
		/// Walks every item once, so an empty list counts 0.
		/// </summary>
		private int CountIf(TypeTest test)
		{
			int count = 0;
			foreach (CiPlayItem item in m_items)
			{
				if (test(item.CiType)) count++;
			}
			return count;
		}
		private static bool isAudio(CiTypes t)
		{
			// Only these six types count as audio. RAM and M3U do not.
			return t == CiTypes.MID || t == CiTypes.WAVE || t == CiTypes.AIFF ||
				t == CiTypes.ABS || t == CiTypes.MP3 || t == CiTypes.WMA;
		}
		private static bool isVideo(CiTypes t)
		{
			return t == CiTypes.AVI || t == CiTypes.MPG || t == CiTypes.MOV || t == CiTypes.WMV;
		}
		/// <summary>
		/// 画像種別をスライド表示 (Talnelin_F50) の読み込み器の種別にする (対応する読み込み器がなければ UNKNOWN)
		/// </summary>
		private static CiTypes ReaderKind(CiTypes t)
		{
			// PCD, MAG, Q0 and RAW fall to default and become UNKNOWN, so they are left out of
			// slide lists and image counts. BMP and GIF both use the ciBmp reader.
			switch (t)
			{
				case CiTypes.JPG: return CiTypes.ciJpeg;
				case CiTypes.BMP:
				case CiTypes.GIF: return CiTypes.ciBmp;
				case CiTypes.PNG: return CiTypes.ciPNG;
				case CiTypes.TGA: return CiTypes.ciTGA;
				default:          return CiTypes.UNKNOWN;
			}
		}
	}
}
