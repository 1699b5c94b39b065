// Stand-in for Managed DirectX (Microsoft.DirectX.AudioVideoPlayback.Audio), the DirectShow
// sound player that no package registry serves. It decodes nothing and plays no sound: it opens
// the file, keeps the play/pause/stop state and a position that runs with the wall clock.
// Duration comes from the file size read as a 128 kbps stream (16000 bytes a second), at least
// one second.
using System;
using System.Diagnostics;
using System.IO;

namespace Microsoft.DirectX.AudioVideoPlayback
{
	/// <summary>
	/// 音声の再生 (代替)。
	/// </summary>
	public class Audio : IDisposable
	{
		private const double BYTES_PER_SEC = 16000.0;

		private double m_duration;
		private double m_position;
		private Stopwatch m_clock = new Stopwatch();
		private StateFlags m_state = StateFlags.Stopped;
		private int m_volume = 0;

		/// <summary>
		/// ファイルを開く。autoRun なら再生を始める。
		/// </summary>
		public Audio(string fileName, bool autoRun)
		{
			if(!File.Exists(fileName))
			{
				throw new FileNotFoundException("メディアファイルを開けません.", fileName);
			}
			this.m_duration = Math.Max(1.0, new FileInfo(fileName).Length / BYTES_PER_SEC);
			if(autoRun)
			{
				this.Play();
			}
		}

		/// <summary>
		/// 音量 (1/100 dB、-10000..0)。
		/// </summary>
		public int Volume
		{
			get
			{
				return this.m_volume;
			}
			set
			{
				if(value < -10000 || value > 0)
				{
					throw new ArgumentOutOfRangeException("value");
				}
				this.m_volume = value;
			}
		}

		/// <summary>
		/// 再生位置 (秒)。再生中は経過時間だけ進み、Duration で止まる。
		/// </summary>
		public double CurrentPosition
		{
			get
			{
				return Math.Min(this.m_duration, this.m_position + this.m_clock.Elapsed.TotalSeconds);
			}
			set
			{
				this.m_position = Math.Max(0.0, Math.Min(this.m_duration, value));
				if(this.m_clock.IsRunning)
				{
					this.m_clock.Restart();
				}
				else
				{
					this.m_clock.Reset();
				}
			}
		}

		/// <summary>
		/// 長さ (秒)。
		/// </summary>
		public double Duration
		{
			get
			{
				return this.m_duration;
			}
		}

		public StateFlags State
		{
			get
			{
				return this.m_state;
			}
		}

		public bool Playing
		{
			get
			{
				return this.m_state == StateFlags.Running;
			}
		}

		public bool Paused
		{
			get
			{
				return this.m_state == StateFlags.Paused;
			}
		}

		/// <summary>
		/// 再生 (一時停止からは続きから)。
		/// </summary>
		public void Play()
		{
			this.m_clock.Start();
			this.m_state = StateFlags.Running;
		}

		/// <summary>
		/// 一時停止 (位置を保つ)。
		/// </summary>
		public void Pause()
		{
			this.m_position = this.CurrentPosition;
			this.m_clock.Reset();
			this.m_state = StateFlags.Paused;
		}

		/// <summary>
		/// 停止 (先頭に戻る)。
		/// </summary>
		public void Stop()
		{
			this.m_position = 0.0;
			this.m_clock.Reset();
			this.m_state = StateFlags.Stopped;
		}

		public void Dispose()
		{
			this.Stop();
		}
	}
}
