/*
 * Drives the audio player (Talnelin_F60) and the video player (Talnelin_F61) over two-item play
 * lists of zero-filled files, pressing their buttons and calling their private timer handler. On
 * close each player raises its Closed event into a Talnelin_F01 handler bound to an unconstructed
 * Talnelin_F01 object whose profile points into the temp folder. The tests then read the saved
 * location, size and volume back from that profile.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Microsoft.DirectX.AudioVideoPlayback;
using Xunit;
using Zalmevio;

namespace Talnelin.Tests
{
	public class PlayerTests : IDisposable
	{
		private const BindingFlags ANY = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		private readonly string m_dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		private readonly string m_a;
		private readonly string m_b;

		public PlayerTests()
		{
			Directory.CreateDirectory(m_dir);
			m_a = Path.Combine(m_dir, "a.dat");
			m_b = Path.Combine(m_dir, "b.dat");
			File.WriteAllBytes(m_a, new byte[48000]);	// 3 s at 16000 B/s
			File.WriteAllBytes(m_b, new byte[16000]);
		}

		public void Dispose()
		{
			Directory.Delete(m_dir, true);
		}

		private static object Get(object o, string name)
		{
			return o.GetType().GetField(name, ANY).GetValue(o);
		}

		private static void Click(Form frm, string name)
		{
			((Button)Get(frm, name)).PerformClick();
		}

		private static string Title(Form frm)
		{
			return ((Label)Get(frm, "lbl_title")).Text;
		}

		private CiPlayList List(CiTypes type, string second)
		{
			CiPlayList list = new CiPlayList();
			list.Add(new CiPlayItem(type, m_a, "曲A"));
			// The second item has no title, so the player shows its file name, b.dat, instead.
			list.Add(new CiPlayItem(type, second, ""));
			return list;
		}

		/// <summary>F01 itself (not constructed) with its profile in the temp folder, for its Closed handlers.</summary>
		private Delegate F01Handler(Type delegateType, string method)
		{
			// Created without running the constructor, so no window is built. Only m_profile and
			// m_HideCounter are set on it.
			object f01 = FormatterServices.GetUninitializedObject(typeof(Talnelin_F01));
			// The finalizer is suppressed because the object never went through its constructor.
			GC.SuppressFinalize(f01);
			typeof(Talnelin_F01).GetField("m_profile", ANY).SetValue(f01, Path.Combine(m_dir, "Talnelin.ini"));
			typeof(Talnelin_F01).GetField("m_HideCounter", ANY).SetValue(f01, 2);
			// The delegate is bound to that object, so the handler runs as if F01 itself had
			// subscribed it.
			return Delegate.CreateDelegate(delegateType, f01, typeof(Talnelin_F01).GetMethod(method, ANY));
		}

		[Fact]
		public void AudioPlayerWalksListAdvancesAtEndAndF01SavesOnClose()
		{
			Talnelin_F60 frm = new Talnelin_F60(List(CiTypes.MP3, m_b));
			frm.F60Closed += (Talnelin_F60.F60ClosedEventHandler)F01Handler(typeof(Talnelin_F60.F60ClosedEventHandler), "frm_F60Closed");
			frm.Location = new System.Drawing.Point(30, 40);
			// The player's volume reaches the Audio object multiplied by 50: -20 becomes -1000.
			frm.Volume = -20;
			frm.Show();
			Audio snd = (Audio)Get(frm, "m_snd");
			Assert.Equal("曲A", Title(frm));
			Assert.True(snd.Playing);
			Assert.Equal(-1000, snd.Volume);

			Click(frm, "btn_next");
			Assert.Equal("b.dat", Title(frm));
			Click(frm, "btn_prev");
			Assert.Equal("曲A", Title(frm));

			// The 1-second timer moves on when a track reaches its end, and closes after the last.
			MethodInfo tick = typeof(Talnelin_F60).GetMethod("timer_1sec_Tick", ANY);
			snd = (Audio)Get(frm, "m_snd");
			// Moving to the end and ticking makes the timer see a finished track. m_snd is read
			// again each time because changing track replaces it.
			snd.CurrentPosition = snd.Duration;
			tick.Invoke(frm, new object[] { null, EventArgs.Empty });
			Assert.Equal("b.dat", Title(frm));
			snd = (Audio)Get(frm, "m_snd");
			snd.CurrentPosition = snd.Duration;
			// The tick after the last track ends closes and disposes the form, which raises
			// F60Closed and saves the location and volume.
			tick.Invoke(frm, new object[] { null, EventArgs.Empty });

			Assert.True(frm.IsDisposed);
			string ini = Path.Combine(m_dir, "Talnelin.ini");
			Assert.Equal(30, CsWin32.CsGetProfile("InternalAudioPlayer", "LocationX", 0, ini));
			Assert.Equal(-20, CsWin32.CsGetProfile("InternalAudioPlayer", "Volume", 0, ini));
		}

		[Fact]
		public void VideoPlayerWalksListPausesStopsAndF01SavesOnClose()
		{
			Talnelin_F61 frm = new Talnelin_F61(List(CiTypes.AVI, m_b));
			frm.F61Closed += (Talnelin_F61.F61ClosedEventHandler)F01Handler(typeof(Talnelin_F61.F61ClosedEventHandler), "frm_F61Closed");
			frm.Size = new System.Drawing.Size(600, 500);
			frm.Volume = -10;
			frm.Show();
			Assert.Equal("曲A", Title(frm));
			Assert.True(((Video)Get(frm, "m_vdo")).Playing);

			Click(frm, "btn_next");
			Assert.Equal("b.dat", Title(frm));
			Assert.Equal(1, (int)Get(frm, "m_index_playing"));
			Click(frm, "btn_prev");
			Assert.Equal("曲A", Title(frm));
			Assert.Equal(0, (int)Get(frm, "m_index_playing"));

			Video vdo = (Video)Get(frm, "m_vdo");
			Click(frm, "btn_pause");
			Assert.Equal(StateFlags.Paused, vdo.State);
			Click(frm, "btn_start");
			// btn_start after a pause resumes the same Video object.
			Assert.Same(vdo, Get(frm, "m_vdo"));	// resumed, not reopened
			Assert.True(vdo.Playing);
			Click(frm, "btn_stop");
			Assert.Equal(StateFlags.Stopped, vdo.State);
			// Stopped: next only moves the title, play starts the new item.
			Click(frm, "btn_next");
			Assert.Equal("b.dat", Title(frm));
			Assert.False(vdo.Playing);
			// Starting now plays the item the title moved to, index 1.
			Click(frm, "btn_start");
			Assert.Equal(1, (int)Get(frm, "m_index_playing"));

			System.Drawing.Size size = frm.Size;
			// Close raises F61Closed, which saves the window size and the volume to the profile.
			frm.Close();
			string ini = Path.Combine(m_dir, "Talnelin.ini");
			Assert.Equal(size.Width, CsWin32.CsGetProfile("InternalVideoPlayer", "SizeX", 0, ini));
			Assert.Equal(-10, CsWin32.CsGetProfile("InternalVideoPlayer", "Volume", 0, ini));
		}

		[Fact]
		public void PlayerRefusesMissingFile()
		{
			Talnelin_F60 frm = new Talnelin_F60(List(CiTypes.MP3, Path.Combine(m_dir, "none.mp3")));
			try
			{
				frm.Show();
				// Moving to the missing second file lets FileNotFoundException escape from the
				// button click. The form is disposed in finally either way.
				Assert.Throws<FileNotFoundException>(() => Click(frm, "btn_next"));
			}
			finally
			{
				frm.Dispose();
			}
		}
	}
}
