/*
 * Checks that values written to a temporary INI file read back, that rewriting a key keeps only
 * its latest value, and that missing keys or sections yield the default.
 */
using System;
using System.IO;
using Xunit;
using Zalmevio;

namespace Talnelin.Tests
{
	public class ProfileTests
	{
		[Fact]
		public void WrittenValuesReadBackAndMissingKeysGiveDefaults()
		{
			// A fresh GUID name keeps each run from reading another run's file.
			string ini = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
			try
			{
				// The file does not exist yet, so the default must come back.
				Assert.Equal(4, CsWin32.CsGetProfile("Panel", "DefSizeX", 4, ini));
				CsWin32.CsWriteProfile("Panel", "DefSizeX", 6, ini);
				CsWin32.CsWriteProfile("InitialPath", "OpenCmn", "/tmp/カタログ", ini);
				CsWin32.CsWriteProfile("Panel", "DefSizeY", 3, ini);
				CsWin32.CsWriteProfile("Panel", "DefSizeX", 5, ini);
				Assert.Equal(5, CsWin32.CsGetProfile("Panel", "DefSizeX", 4, ini));
				Assert.Equal(3, CsWin32.CsGetProfile("Panel", "DefSizeY", 2, ini));
				Assert.Equal("/tmp/カタログ", CsWin32.CsGetProfile("InitialPath", "OpenCmn", "", ini));
				Assert.Equal("", CsWin32.CsGetProfile("InitialPath", "SaveCmn", "", ini));
				Assert.Equal(7, CsWin32.CsGetProfile("Other", "DefSizeX", 7, ini));
				// Expects two section headers plus three keys, so rewriting DefSizeX replaced its
				// line rather than adding one.
				Assert.Equal(3, File.ReadAllLines(ini).Length - 2);
			}
			finally
			{
				File.Delete(ini);
			}
		}
	}
}
