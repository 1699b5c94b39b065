// Stand-in for Managed DirectX (Microsoft.DirectX.AudioVideoPlayback.Video), the DirectShow
// renderer that no package registry serves. It renders nothing into its Owner and plays no
// sound; the play/pause/stop state and the position are those of its sound track (see Audio.cs).
// Nothing is decoded, so every video reports the size 320×240.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.DirectX.AudioVideoPlayback
{
	public enum StateFlags
	{
		Stopped = 0,
		Paused = 1,
		Running = 2
	}

	/// <summary>
	/// 映像の再生 (代替)。
	/// </summary>
	public class Video : IDisposable
	{
		private Audio m_audio;
		private Control m_owner;

		/// <summary>
		/// ファイルを開く。autoRun なら再生を始める。
		/// </summary>
		public Video(string fileName, bool autoRun)
		{
			this.m_audio = new Audio(fileName, autoRun);
		}

		/// <summary>
		/// 音声トラック。
		/// </summary>
		public Audio Audio
		{
			get
			{
				return this.m_audio;
			}
		}

		/// <summary>
		/// 描画先のコントロール。
		/// </summary>
		public Control Owner
		{
			get
			{
				return this.m_owner;
			}
			set
			{
				this.m_owner = value;
			}
		}

		public Size DefaultSize
		{
			get
			{
				return new Size(320, 240);
			}
		}

		public double CurrentPosition
		{
			get
			{
				return this.m_audio.CurrentPosition;
			}
			set
			{
				this.m_audio.CurrentPosition = value;
			}
		}

		public double Duration
		{
			get
			{
				return this.m_audio.Duration;
			}
		}

		public StateFlags State
		{
			get
			{
				return this.m_audio.State;
			}
		}

		public bool Playing
		{
			get
			{
				return this.m_audio.Playing;
			}
		}

		public bool Paused
		{
			get
			{
				return this.m_audio.Paused;
			}
		}

		public void Play()
		{
			this.m_audio.Play();
		}

		public void Pause()
		{
			this.m_audio.Pause();
		}

		public void Stop()
		{
			this.m_audio.Stop();
		}

		public void Dispose()
		{
			this.m_audio.Dispose();
			this.m_owner = null;
		}
	}
}
