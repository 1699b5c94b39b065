/*
 * Replaces Win32 calls with managed code: INI profile reads and writes, system sounds, sleeping,
 * and Ctrl/Shift/Alt state. The INI functions share three helpers. ReadValue scans the file for
 * the value, KeyOf matches a "key=" line without regard to case, and WriteLines saves the whole
 * edited line list in UTF-8. Reads return the caller's default when the file or key is absent.
 * Writes always rewrite the complete file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Media;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Zalmevio
{
	/// <summary>
	/// CsBeep で鳴らす音の種類
	/// </summary>
	public enum MbSounds
	{
		/// <summary>
		/// Falls to CsBeep's default branch and plays the plain system beep, as does any value
		/// outside this enum.
		/// </summary>
		SIMPLE,
		Information,
		Warning
	}

	/// <summary>
	/// Win32 API 相当の機能 (INI プロファイル、ビープ、スリープ、キー状態) をマネージコードで提供する
	/// </summary>
	public class CsWin32
	{
		/// <summary>
		/// INI ファイルから整数値を読む. キーがないか整数でなければ既定値
		/// </summary>
		public static int CsGetProfile(string section, string key, int defval, string iniPath)
		{
			int val;
			string s = ReadValue(section, key, iniPath);
			// The value is trimmed before parsing, so " 42 " gives 42, while "4x" or an empty
			// value gives defval.
			if (s == null || !Int32.TryParse(s.Trim(), out val))
			{
				return defval;
			}
			return val;
		}

		/// <summary>
		/// INI ファイルから文字列を読む. キーがなければ既定値
		/// </summary>
		public static string CsGetProfile(string section, string key, string defval, string iniPath)
		{
			string s = ReadValue(section, key, iniPath);
			// A present key with nothing after '=' returns "" rather than defval; only a missing
			// file, section or key yields defval.
			return (s == null) ? defval : s;
		}

		/// <summary>
		/// INI ファイルへ整数値を書く
		/// </summary>
		public static bool CsWriteProfile(string section, string key, int val, string iniPath)
		{
			return CsWriteProfile(section, key, val.ToString(), iniPath);
		}

		/// <summary>
		/// INI ファイルへ文字列を書く. セクションやキーがなければ追加する
		/// </summary>
		public static bool CsWriteProfile(string section, string key, string val, string iniPath)
		{
			List<string> lines = new List<string>();
			if (File.Exists(iniPath))
			{
				lines.AddRange(File.ReadAllLines(iniPath, Encoding.UTF8));
			}
			// insertAt ends up just after the last non-blank line of the matching section. For
			// example, in "[a]", "x=1", "", "[b]", writing y to a sets insertAt to 1, then to 2,
			// then stops at "[b]", so "y=..." goes before the blank line.
			int insertAt = -1;
			bool inSection = false;
			for (int i = 0; i < lines.Count; i++)
			{
				string t = lines[i].Trim();
				if (t.StartsWith("[") && t.EndsWith("]"))
				{
					if (inSection)
					{
						// A later header ends the matching section, so only the first section with
						// that name is edited.
						break;
					}
					inSection = String.Compare(t.Substring(1, t.Length - 2).Trim(), section, true) == 0;
					if (inSection)
					{
						insertAt = i + 1;
					}
					continue;
				}
				if (inSection && KeyOf(t, key))
				{
					lines[i] = key + "=" + val;
					return WriteLines(iniPath, lines);
				}
				if (inSection && t != "")
				{
					insertAt = i + 1;
				}
			}
			// No matching section was seen, so a new header is appended at the end and the key
			// goes right under it.
			if (insertAt < 0)
			{
				lines.Add("[" + section + "]");
				insertAt = lines.Count;
			}
			lines.Insert(insertAt, key + "=" + val);
			return WriteLines(iniPath, lines);
		}

		/// <summary>
		/// 音を鳴らす
		/// </summary>
		public static void CsBeep(MbSounds snd)
		{
			switch (snd)
			{
				case MbSounds.Information:
					SystemSounds.Asterisk.Play();
					break;
				case MbSounds.Warning:
					SystemSounds.Exclamation.Play();
					break;
				default:
					SystemSounds.Beep.Play();
					break;
			}
		}

		/// <summary>
		/// 指定ミリ秒スリープ
		/// </summary>
		public static void CsSleep(int msec)
		{
			// Negative values become 0, because Thread.Sleep(-1) waits forever and other negative
			// values throw.
			Thread.Sleep(Math.Max(0, msec));
		}

		/// <summary>
		/// Ctrl/Shift/Alt キーが押されているか
		/// </summary>
		public static bool CsGetAsyncKeyState(Keys key)
		{
			// Both the key code (ControlKey, ShiftKey, Menu) and the modifier flag are accepted;
			// every other key returns false.
			switch (key)
			{
				case Keys.ControlKey:
				case Keys.Control:
					return (Control.ModifierKeys & Keys.Control) != 0;
				case Keys.ShiftKey:
				case Keys.Shift:
					return (Control.ModifierKeys & Keys.Shift) != 0;
				case Keys.Menu:
				case Keys.Alt:
					return (Control.ModifierKeys & Keys.Alt) != 0;
			}
			return false;
		}

		private static string ReadValue(string section, string key, string iniPath)
		{
			if (!File.Exists(iniPath))
			{
				return null;
			}
			bool inSection = false;
			foreach (string line in File.ReadAllLines(iniPath, Encoding.UTF8))
			{
				string t = line.Trim();
				if (t.StartsWith("[") && t.EndsWith("]"))
				{
					// Section names match ignoring case and the spaces inside the brackets.
					inSection = String.Compare(t.Substring(1, t.Length - 2).Trim(), section, true) == 0;
				}
				else if (inSection && KeyOf(t, key))
				{
					// The first matching key in any section with that name wins; its value is
					// everything after the first '=', trimmed.
					return t.Substring(t.IndexOf('=') + 1).Trim();
				}
			}
			return null;
		}

		private static bool KeyOf(string line, string key)
		{
			int eq = line.IndexOf('=');
			// eq > 0 keeps a line that starts with '=' from matching any key.
			return eq > 0 && String.Compare(line.Substring(0, eq).Trim(), key, true) == 0;
		}

		private static bool WriteLines(string iniPath, List<string> lines)
		{
			try
			{
				File.WriteAllLines(iniPath, lines.ToArray(), Encoding.UTF8);
				return true;
			}
			catch (Exception)
			{
				// Any write failure, such as a locked or read-only file, gives false.
				return false;
			}
		}
	}
}
