/*
 * Keeps the catalog's items in order, together with slide settings, audio and video flags and a
 * grid size, and reads and writes them as a binary CMN file. Methods that change items set
 * m_changed, apart from Clear and Dispose, and a successful load or save clears it. Selections
 * arrive as left and right positions; RangeIndexes turns them into a list of positions, wrapping
 * past the end when left is greater than right, and GetCiItems and PlayItems build on it. Searches
 * share FindFrom, which scans forward from a start position and returns -1 when nothing matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Zalmevio
{
	/// <summary>
	/// カタログ (カタログ項目のリストとスライド設定)
	/// </summary>
	public class CiList : IDisposable
	{
		/// <summary>
		/// Holds CiItem objects only, because Item casts every element it reads.
		/// </summary>
		private ArrayList        m_items = new ArrayList();
		private SlideParamStruct m_sp;
		private bool             m_changed = false;
		/// <summary>
		/// The default grid is 4 columns by 2 rows; LoadCmn replaces it.
		/// </summary>
		private int              m_x = 4;
		private int              m_y = 2;
		private int              m_useAudio = 1;
		private int              m_useVideo = 1;

		/// <summary>CMN ファイルの先頭 8 バイト</summary>
		private static readonly byte[] CmnMagic = Encoding.ASCII.GetBytes("TALNCMN\x1a");
		/// <summary>
		/// LoadCmn rejects a file with any other version number by returning 0.
		/// </summary>
		private const int CmnVersion = 1;

		public CiList()
		{
			m_sp.SlideGamma = 1.0;
		}
		public CiList(SlideParamStruct slparam)
		{
			m_sp = slparam;
		}

		/// <summary>
		/// CMN ファイルを読む. 1: 成功 -1: ファイルがない -2: CMN ファイルでない 0: 読み込み失敗
		/// </summary>
		public int LoadCmn(string fname, ProgressBar progbar)
		{
			if (!File.Exists(fname))
			{
				return -1;
			}
			try
			{
				// Strings are read as length-prefixed UTF-8, matching BinaryWriter.Write(string)
				// in SaveCmn. Every field must be read in exactly the order SaveCmn writes it.
				using (BinaryReader br = new BinaryReader(File.OpenRead(fname), Encoding.UTF8))
				{
					byte[] magic = br.ReadBytes(CmnMagic.Length);
					// A file shorter than the magic returns -2, the same as a wrong magic.
					if (magic.Length != CmnMagic.Length)
					{
						return -2;
					}
					for (int i = 0; i < magic.Length; i++)
					{
						if (magic[i] != CmnMagic[i]) return -2;
					}
					if (br.ReadInt32() != CmnVersion)
					{
						return 0;
					}
					m_sp.SlideAuto            = br.ReadInt32();
					m_sp.SlideCenter          = br.ReadInt32();
					m_sp.SlideClear           = br.ReadInt32();
					m_sp.SlideCursor          = br.ReadInt32();
					m_sp.SlideEffect          = br.ReadInt32();
					m_sp.SlideGamma           = br.ReadDouble();
					m_sp.SlideHoldmsec        = br.ReadInt32();
					m_sp.SlideLoop            = br.ReadInt32();
					m_sp.SlideMarkmode        = br.ReadInt32();
					m_sp.SlideZoom            = br.ReadInt32();
					m_sp.SlideWinsize         = new Size(br.ReadInt32(), br.ReadInt32());
					m_sp.SlideWinpos          = new Point(br.ReadInt32(), br.ReadInt32());
					m_sp.SlScreenChangeUse    = br.ReadInt32();
					m_sp.SlScreenChangeWidth  = br.ReadInt32();
					m_sp.SlScreenChangeHeight = br.ReadInt32();
					m_sp.SlScreenChangeBpp    = br.ReadInt32();
					m_sp.SlScreenChangeFreq   = br.ReadInt32();
					m_useAudio = br.ReadInt32();
					m_useVideo = br.ReadInt32();
					m_x        = br.ReadInt32();
					m_y        = br.ReadInt32();
					int count  = br.ReadInt32();
					if (progbar != null)
					{
						progbar.Minimum = 0;
						progbar.Maximum = count;
						progbar.Step    = 1;
						progbar.Value   = 0;
					}
					// Existing items are replaced only after the whole header has been read.
					m_items.Clear();
					for (int i = 0; i < count; i++)
					{
						CiItem ci = new CiItem();
						ci.orgFilename = br.ReadString();
						ci.Title       = br.ReadString();
						ci.Comment     = br.ReadString();
						ci.ciType      = (CiTypes)br.ReadInt32();
						ci.orgWidth    = br.ReadInt32();
						ci.orgHeight   = br.ReadInt32();
						ci.orgBpp      = br.ReadInt32();
						for (int k = 0; k < ci.slideMark.Length; k++)
						{
							ci.slideMark[k] = br.ReadInt32();
						}
						ci.seqNo = br.ReadInt32();
						// A length of 0 means no thumbnail; otherwise that many bytes of encoded
						// image follow.
						int len  = br.ReadInt32();
						if (len > 0)
						{
							using (MemoryStream ms = new MemoryStream(br.ReadBytes(len)))
							using (Image img = Image.FromStream(ms))
							{
								// The image is copied into a new Bitmap because an image from
								// Image.FromStream needs its stream for its whole lifetime, and
								// this stream is disposed at the end of the block.
								ci.thumbnail = new Bitmap(img);
							}
						}
						m_items.Add(ci);
						if (progbar != null) progbar.PerformStep();
					}
				}
			}
			catch (Exception)
			{
				return 0;
			}
			finally
			{
				// The finally block runs on every path, including the early -2 and 0 returns, so
				// the bar always ends at 0.
				if (progbar != null) progbar.Value = 0;
			}
			// Only a complete read clears the changed flag.
			m_changed = false;
			return 1;
		}
		/// <summary>
		/// CMN ファイルを読む (進捗表示なし). 戻り値は LoadCmn と同じ
		/// </summary>
		public int LoadCmnEz(string fname)
		{
			return LoadCmn(fname, null);
		}
		/// <summary>
		/// CMN ファイルに書く (書けなければ false)
		/// </summary>
		public bool SaveCmn(string fname)
		{
			try
			{
				// File.Create overwrites an existing file.
				using (BinaryWriter bw = new BinaryWriter(File.Create(fname), Encoding.UTF8))
				{
					bw.Write(CmnMagic);
					bw.Write(CmnVersion);
					bw.Write(m_sp.SlideAuto);
					bw.Write(m_sp.SlideCenter);
					bw.Write(m_sp.SlideClear);
					bw.Write(m_sp.SlideCursor);
					bw.Write(m_sp.SlideEffect);
					bw.Write(m_sp.SlideGamma);
					bw.Write(m_sp.SlideHoldmsec);
					bw.Write(m_sp.SlideLoop);
					bw.Write(m_sp.SlideMarkmode);
					bw.Write(m_sp.SlideZoom);
					bw.Write(m_sp.SlideWinsize.Width);
					bw.Write(m_sp.SlideWinsize.Height);
					bw.Write(m_sp.SlideWinpos.X);
					bw.Write(m_sp.SlideWinpos.Y);
					bw.Write(m_sp.SlScreenChangeUse);
					bw.Write(m_sp.SlScreenChangeWidth);
					bw.Write(m_sp.SlScreenChangeHeight);
					bw.Write(m_sp.SlScreenChangeBpp);
					bw.Write(m_sp.SlScreenChangeFreq);
					bw.Write(m_useAudio);
					bw.Write(m_useVideo);
					bw.Write(m_x);
					bw.Write(m_y);
					bw.Write(m_items.Count);
					foreach (CiItem ci in m_items)
					{
						bw.Write(ci.orgFilename);
						bw.Write(ci.Title);
						bw.Write(ci.Comment);
						bw.Write((int)ci.ciType);
						bw.Write(ci.orgWidth);
						bw.Write(ci.orgHeight);
						bw.Write(ci.orgBpp);
						for (int k = 0; k < ci.slideMark.Length; k++)
						{
							bw.Write(ci.slideMark[k]);
						}
						bw.Write(ci.seqNo);
						// Thumbnails are stored as PNG preceded by their byte length, which is the
						// layout LoadCmn reads back.
						if (ci.thumbnail == null)
						{
							bw.Write(0);
						}
						else
						{
							using (MemoryStream ms = new MemoryStream())
							{
								ci.thumbnail.Save(ms, ImageFormat.Png);
								bw.Write((int)ms.Length);
								bw.Write(ms.ToArray());
							}
						}
					}
				}
			}
			catch (Exception)
			{
				return false;
			}
			m_changed = false;
			return true;
		}

		public int Count { get { return m_items.Count; } }
		public CiItem Item(int index) { return (CiItem)m_items[index]; }
		/// <summary>
		/// Add, Insert and RemoveAt mark the catalog as changed; Clear and Dispose do not.
		/// </summary>
		public void Add(CiItem ci) { m_items.Add(ci); m_changed = true; }
		public void Insert(int index, CiItem ci) { m_items.Insert(index, ci); m_changed = true; }
		public void RemoveAt(int index) { m_items.RemoveAt(index); m_changed = true; }
		public void Clear() { m_items.Clear(); }
		public void Dispose() { m_items.Clear(); }
		public bool Changed { get { return m_changed; } set { m_changed = value; } }

		/// <summary>
		/// 並べ替え (安定). key 0: ファイル名 1: 拡張子 (同じならファイル名) 2: コメント 3: 記憶した順. order 0: 昇順 1: 降順
		/// </summary>
		public void Sort(int key, int order)
		{
			Comparison<CiItem> cmp;
			switch (key)
			{
				case 0:
					cmp = delegate(CiItem a, CiItem b) { return CompareName(a, b); };
					break;
				case 1:
					cmp = delegate(CiItem a, CiItem b)
					{
						// Extensions are compared with their leading dot, ignoring case; when they
						// are equal, the file name decides.
						int rc = String.Compare(Path.GetExtension(a.orgFilename), Path.GetExtension(b.orgFilename), StringComparison.OrdinalIgnoreCase);
						return rc != 0 ? rc : CompareName(a, b);
					};
					break;
				case 2:
					cmp = delegate(CiItem a, CiItem b) { return String.Compare(a.Comment, b.Comment, StringComparison.OrdinalIgnoreCase); };
					break;
				default:
					// Key 3 and any other value sort by seqNo, the order saved by BuildSeqno.
					cmp = delegate(CiItem a, CiItem b) { return a.seqNo.CompareTo(b.seqNo); };
					break;
			}
			// Descending order negates the comparison instead of reversing the result. Because
			// OrderBy is stable, items that compare equal keep their current relative order in
			// both directions.
			int sign = (order == 1) ? -1 : 1;
			List<CiItem> sorted = m_items.Cast<CiItem>()
				.OrderBy(ci => ci, Comparer<CiItem>.Create((a, b) => sign * cmp(a, b))).ToList();
			// A new ArrayList replaces the old one, and a sort always counts as a change.
			m_items = new ArrayList(sorted);
			m_changed = true;
		}
		private static int CompareName(CiItem a, CiItem b)
		{
			return String.Compare(Path.GetFileName(a.orgFilename), Path.GetFileName(b.orgFilename), StringComparison.OrdinalIgnoreCase);
		}
		/// <summary>
		/// 現在の並び順を記憶する
		/// </summary>
		public void BuildSeqno()
		{
			// Each item's seqNo becomes its current position, so Sort with key 3 later restores
			// this order.
			for (int i = 0; i < m_items.Count; i++)
			{
				Item(i).seqNo = i;
			}
			m_changed = true;
		}

		/// <summary>
		/// 項目 index のマークプレーン plane のマークを mark (0/1) にする
		/// </summary>
		public void SetMark(int plane, int index, int mark)
		{
			Item(index).slideMark[plane] = mark;
			m_changed = true;
		}
		public void SetMark(int plane, int[] indexes, int mark)
		{
			foreach (int i in indexes)
			{
				Item(i).slideMark[plane] = mark;
			}
			m_changed = true;
		}
		public void SetMarkAll(int plane, int mark)
		{
			foreach (CiItem ci in m_items)
			{
				ci.slideMark[plane] = mark;
			}
			m_changed = true;
		}
		/// <summary>
		/// マークされた項目の位置すべて (なければ空の配列)
		/// </summary>
		public int[] FindMarked(int plane)
		{
			List<int> idxs = new List<int>();
			for (int i = 0; i < m_items.Count; i++)
			{
				if (Item(i).slideMark[plane] == 1) idxs.Add(i);
			}
			return idxs.ToArray();
		}
		/// <summary>
		/// from 以降で最初にマークされた項目の位置 (なければ -1)
		/// </summary>
		public int FindMarked(int from, int plane)
		{
			return FindFrom(from, ci => ci.slideMark[plane] == 1);
		}
		public bool isExistMarkedItem(int plane)
		{
			return FindMarked(0, plane) >= 0;
		}

		/// <summary>
		/// 同じオリジナルファイルの項目があるか (大文字小文字は区別しない)
		/// </summary>
		public bool isExist(string orgFilename)
		{
			return FindFrom(0, ci => String.Compare(ci.orgFilename, orgFilename, StringComparison.OrdinalIgnoreCase) == 0) >= 0;
		}
		/// <summary>
		/// 拡張子からカタログ項目の種別を決める (扱えなければ UNKNOWN)
		/// </summary>
		public static CiTypes isCiType(string fname)
		{
			// Only the extension decides the type. It is lower-cased with the invariant culture,
			// so .JPG and .Jpeg both map to JPG, and a name without an extension gives UNKNOWN.
			switch (Path.GetExtension(fname).ToLowerInvariant())
			{
				case ".jpg":
				case ".jpeg": return CiTypes.JPG;
				case ".bmp":  return CiTypes.BMP;
				case ".tga":  return CiTypes.TGA;
				case ".pcd":  return CiTypes.PCD;
				case ".mag":  return CiTypes.MAG;
				case ".q0":   return CiTypes.Q0;
				case ".raw":  return CiTypes.RAW;
				case ".gif":  return CiTypes.GIF;
				case ".png":  return CiTypes.PNG;
				case ".mid":  return CiTypes.MID;
				case ".wav":  return CiTypes.WAVE;
				case ".aif":
				case ".aiff": return CiTypes.AIFF;
				case ".rm":
				case ".ram":  return CiTypes.RAM;
				case ".abs":  return CiTypes.ABS;
				case ".mp3":  return CiTypes.MP3;
				case ".m3u":
				case ".wpl":  return CiTypes.M3U;
				case ".wma":  return CiTypes.WMA;
				case ".avi":  return CiTypes.AVI;
				case ".mpg":
				case ".mpeg": return CiTypes.MPG;
				case ".mov":  return CiTypes.MOV;
				case ".wmv":  return CiTypes.WMV;
				case ".divx": return CiTypes.DIVX;
				case ".cmn":  return CiTypes.CAT;
				default:      return CiTypes.UNKNOWN;
			}
		}

		/// <summary>
		/// 項目 index のサムネイルを別の画像ファイルから作る (読めなければ false)
		/// </summary>
		public bool UpdateThumb(int index, string imageFile)
		{
			int bpp;
			// The reader is chosen from imageFile's own extension, not from the item's type. The
			// item's original size and depth stay unchanged, unlike in RebuildThumb.
			using (Bitmap bm = CiItem.ReadImage(imageFile, isCiType(imageFile), out bpp))
			{
				if (bm == null) return false;
				Item(index).thumbnail = CiItem.MakeThumbnail(bm);
			}
			m_changed = true;
			return true;
		}
		/// <summary>
		/// 項目 index のサムネイルをオリジナルファイルから作り直す (読めなければ false)
		/// </summary>
		public bool RebuildThumb(int index)
		{
			CiItem ci = Item(index);
			int bpp;
			// Size and depth are refreshed from the original file along with the thumbnail.
			using (Bitmap bm = CiItem.ReadImage(ci.orgFilename, ci.ciType, out bpp))
			{
				if (bm == null) return false;
				ci.orgWidth  = bm.Width;
				ci.orgHeight = bm.Height;
				ci.orgBpp    = bpp;
				ci.thumbnail = CiItem.MakeThumbnail(bm);
			}
			m_changed = true;
			return true;
		}

		/// <summary>
		/// 項目 index のオリジナルファイルを削除する (項目は残す)
		/// </summary>
		public bool KillFile(int index)
		{
			// Returns false for a missing file or a failed delete. The item stays in the list and
			// m_changed is not touched.
			string fname = Item(index).orgFilename;
			if (!File.Exists(fname)) return false;
			try
			{
				File.Delete(fname);
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// マーク項目のオリジナルファイルを削除する. 失敗分の AnsCheck (-3) のリスト (失敗がなければ null)
		/// </summary>
		public ArrayList KillMarkedFile(int plane)
		{
			// Each failure is reported with code -3 plus the item's position and file name; no
			// items are removed.
			ArrayList alerr = new ArrayList();
			foreach (int i in FindMarked(plane))
			{
				if (!KillFile(i)) alerr.Add(NewAnsCheck(-3, i));
			}
			return alerr.Count > 0 ? alerr : null;
		}
		/// <summary>
		/// オリジナルファイルの存在確認. ない分の AnsCheck (-1) のリスト (すべてあれば null)
		/// </summary>
		public ArrayList CheckExist()
		{
			ArrayList alerr = new ArrayList();
			for (int i = 0; i < m_items.Count; i++)
			{
				// Each missing file is reported with code -1.
				if (!File.Exists(Item(i).orgFilename)) alerr.Add(NewAnsCheck(-1, i));
			}
			return alerr.Count > 0 ? alerr : null;
		}
		private AnsCheck NewAnsCheck(int ivalue, int index)
		{
			AnsCheck ans = new AnsCheck();
			ans.ivalue = ivalue;
			ans.fname  = Item(index).orgFilename;
			ans.index  = index;
			return ans;
		}

		/// <summary>
		/// コメントをテキストファイル (UTF-8) に書き出す. 1 行 1 項目: オリジナルファイル名 TAB コメント
		/// (コメント中の \ と改行は \\ \r \n に)
		/// </summary>
		public bool CommentExport(string fname)
		{
			try
			{
				using (StreamWriter sw = new StreamWriter(fname, false, Encoding.UTF8))
				{
					foreach (CiItem ci in m_items)
					{
						// Backslashes are doubled first, so the \r and \n sequences added next are
						// not doubled. A comment C:\new becomes C:\\new, and Unescape turns it
						// back.
						string cm = ci.Comment.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");
						// File names are written as they are, so the first tab on a line separates
						// name from comment.
						sw.WriteLine(ci.orgFilename + "\t" + cm);
					}
				}
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// CommentExport の形式のファイルを読み、オリジナルファイル名が一致する項目のコメントにする
		/// </summary>
		public bool CommentImport(string fname)
		{
			string[] lines;
			try
			{
				lines = File.ReadAllLines(fname, Encoding.UTF8);
			}
			catch (Exception)
			{
				return false;
			}
			foreach (string line in lines)
			{
				// Lines without a tab are skipped; the name is everything before the first tab.
				int tab = line.IndexOf('\t');
				if (tab < 0) continue;
				string name    = line.Substring(0, tab);
				string comment = Unescape(line.Substring(tab + 1));
				// Every item whose file name matches, ignoring case, takes the comment. m_changed
				// is set only when a comment actually differs.
				foreach (CiItem ci in m_items)
				{
					if (String.Compare(ci.orgFilename, name, StringComparison.OrdinalIgnoreCase) == 0 && ci.Comment != comment)
					{
						ci.Comment = comment;
						m_changed  = true;
					}
				}
			}
			return true;
		}
		private static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				// A backslash followed by n or r becomes a line feed or carriage return, and
				// followed by any other character yields that character, so \\ gives one
				// backslash. A backslash at the very end is kept as it is.
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					i++;
					switch (s[i])
					{
						case 'n':  sb.Append('\n'); break;
						case 'r':  sb.Append('\r'); break;
						default:   sb.Append(s[i]);  break;
					}
				}
				else
				{
					sb.Append(s[i]);
				}
			}
			return sb.ToString();
		}
		/// <summary>
		/// 項目 srcIndex のコメントをマーク項目すべてに写す
		/// </summary>
		public void CopyComment(int plane, int srcIndex)
		{
			// A marked source item simply receives its own comment again; the catalog counts as
			// changed even when no item is marked.
			string comment = Item(srcIndex).Comment;
			foreach (int i in FindMarked(plane))
			{
				Item(i).Comment = comment;
			}
			m_changed = true;
		}

		/// <summary>
		/// from 以降でファイル名が text を含む最初の項目 (大文字小文字は区別しない, なければ -1)
		/// </summary>
		public int FindFilename(int from, string text)
		{
			return FindFrom(from, ci => Path.GetFileName(ci.orgFilename).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
		}
		/// <summary>
		/// from 以降でコメントが text を含む最初の項目 (大文字小文字は区別しない, なければ -1)
		/// </summary>
		public int FindComment(int from, string text)
		{
			return FindFrom(from, ci => ci.Comment.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
		}
		/// <summary>
		/// from 以降で幅がカタログ中最大の最初の項目 (なければ -1)
		/// </summary>
		public int FindMaxWidth(int from)
		{
			// The maximum is taken over the whole catalog before the search from from begins. The
			// result is -1 when every width is 0 or when every widest item lies before from.
			int max = 0;
			foreach (CiItem ci in m_items) max = Math.Max(max, ci.orgWidth);
			return max > 0 ? FindFrom(from, ci => ci.orgWidth == max) : -1;
		}
		/// <summary>
		/// from 以降で高さがカタログ中最大の最初の項目 (なければ -1)
		/// </summary>
		public int FindMaxHeight(int from)
		{
			int max = 0;
			foreach (CiItem ci in m_items) max = Math.Max(max, ci.orgHeight);
			return max > 0 ? FindFrom(from, ci => ci.orgHeight == max) : -1;
		}
		/// <summary>
		/// 最初の画像項目のオリジナルファイル名 (なければ "")
		/// </summary>
		public string FindFirstImagefile()
		{
			// Any type whose CiTypes value lies between CI_CAT_IMAGE_JPG and CI_CAT_IMAGE_PNG
			// inclusive counts as an image.
			int i = FindFrom(0, ci => ci.ciType >= CiTypes.CI_CAT_IMAGE_JPG && ci.ciType <= CiTypes.CI_CAT_IMAGE_PNG);
			return i >= 0 ? Item(i).orgFilename : "";
		}
		private int FindFrom(int from, Predicate<CiItem> match)
		{
			// A negative from starts the scan at 0.
			for (int i = Math.Max(0, from); i < m_items.Count; i++)
			{
				if (match(Item(i))) return i;
			}
			return -1;
		}

		/// <summary>
		/// 選択範囲 (right &lt; 0: left のみ) の項目
		/// </summary>
		public CiItem[] GetCiItems(int left, int right)
		{
			List<CiItem> items = new List<CiItem>();
			// A negative right selects only left, and a left outside the list yields an empty
			// array.
			foreach (int i in RangeIndexes(left, right < 0 ? left : right))
			{
				items.Add(Item(i));
			}
			return items.ToArray();
		}
		public void GetEdit(int index, out string orgName, out CiTypes ctype, out string comment)
		{
			CiItem ci = Item(index);
			orgName = ci.orgFilename;
			ctype   = ci.ciType;
			comment = ci.Comment;
		}
		/// <summary>
		/// 項目 index のオリジナルファイル名とコメントを変える (名前が変われば表示名も)
		/// </summary>
		public void SetEdit(int index, string orgName, string comment)
		{
			CiItem ci = Item(index);
			// Title is reset to the new file name only when the name changes; an edit that keeps
			// the name leaves Title as it is.
			if (ci.orgFilename != orgName)
			{
				ci.orgFilename = orgName;
				ci.Title       = Path.GetFileName(orgName);
			}
			ci.Comment = comment;
			m_changed  = true;
		}
		/// <summary>
		/// 再生リストを作る. right &lt; 0 で全項目、そうでなければ選択範囲. markmode 0: すべて 1: マーク項目のみ 2: マーク項目以外 (なければ null)
		/// </summary>
		public CiPlayList GetCiPlayList(int markmode, int plane, int left, int right)
		{
			CiPlayList list = new CiPlayList();
			foreach (CiItem ci in PlayItems(markmode, plane, left, right))
			{
				list.Add(new CiPlayItem(ci.ciType, ci.orgFilename, ci.Comment));
			}
			// An empty result gives null instead of an empty list.
			return list.Count > 0 ? list : null;
		}
		/// <summary>
		/// GetCiPlayList と同じ対象の最大の幅と高さ (なければ Size.Empty)
		/// </summary>
		public Size isMaxOrgSize(int left, int right, int markmode, int plane)
		{
			Size size = Size.Empty;
			// Items without an image size contribute 0, so a selection without images returns
			// Size.Empty.
			foreach (CiItem ci in PlayItems(markmode, plane, left, right))
			{
				size.Width  = Math.Max(size.Width, ci.orgWidth);
				size.Height = Math.Max(size.Height, ci.orgHeight);
			}
			return size;
		}
		private List<CiItem> PlayItems(int markmode, int plane, int left, int right)
		{
			List<CiItem> items = new List<CiItem>();
			// A negative right takes every item regardless of left; otherwise the range may wrap.
			IEnumerable<int> idxs = (right < 0) ? Enumerable.Range(0, m_items.Count) : RangeIndexes(left, right);
			foreach (int i in idxs)
			{
				CiItem ci = Item(i);
				// markmode 0 takes every item, 1 takes marked items, and any other value takes
				// unmarked ones. For markmode 2 and a marked item, false == true is false, so the
				// item is excluded.
				if (markmode == 0 || (markmode == 1) == (ci.slideMark[plane] == 1))
				{
					items.Add(ci);
				}
			}
			return items;
		}
		/// <summary>
		/// 範囲 left..right の位置 (left &gt; right なら末尾で折り返す)
		/// </summary>
		private List<int> RangeIndexes(int left, int right)
		{
			List<int> idxs = new List<int>();
			// A left outside the list gives no positions, and in a forward range right is cut at
			// the last item. In the wrapped case, 10 items with left 8 and right 1 give 8, 9, 0,
			// 1.
			if (left < 0 || left >= m_items.Count) return idxs;
			if (left <= right)
			{
				for (int i = left; i <= right && i < m_items.Count; i++) idxs.Add(i);
			}
			else
			{
				for (int i = left; i < m_items.Count; i++) idxs.Add(i);
				for (int i = 0; i <= right; i++) idxs.Add(i);
			}
			return idxs;
		}

		public SlideParamStruct SlideParam { get { return m_sp; } set { m_sp = value; } }
		public int SlideMarkmode { get { return m_sp.SlideMarkmode; } set { m_sp.SlideMarkmode = value; } }
		public int SlideEffect { get { return m_sp.SlideEffect; } set { m_sp.SlideEffect = value; } }
		public double SlideGamma { get { return m_sp.SlideGamma; } set { m_sp.SlideGamma = value; } }
		public Point SlideWinpos { get { return m_sp.SlideWinpos; } set { m_sp.SlideWinpos = value; } }
		/// <summary>
		/// The screen-change values are read-only here; they change only through SlideParam or
		/// LoadCmn.
		/// </summary>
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
