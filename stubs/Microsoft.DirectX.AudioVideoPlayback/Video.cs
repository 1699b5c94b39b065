// Stand-in for Managed DirectX (Microsoft.DirectX.AudioVideoPlayback), a renderer and sound
// device layer that no package registry serves. It renders nothing and plays no sound.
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

	public class Audio : IDisposable
	{
		public Audio(string fileName, bool autoRun) { throw new NotImplementedException(); }
		public int Volume { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public void Dispose() { }
	}

	public class Video : IDisposable
	{
		public Video(string fileName, bool autoRun) { throw new NotImplementedException(); }
		public Audio Audio { get { throw new NotImplementedException(); } }
		public Control Owner { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Size DefaultSize { get { throw new NotImplementedException(); } }
		public double CurrentPosition { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public double Duration { get { throw new NotImplementedException(); } }
		public StateFlags State { get { throw new NotImplementedException(); } }
		public bool Playing { get { throw new NotImplementedException(); } }
		public bool Paused { get { throw new NotImplementedException(); } }
		public void Play() { throw new NotImplementedException(); }
		public void Pause() { throw new NotImplementedException(); }
		public void Stop() { throw new NotImplementedException(); }
		public void Dispose() { }
	}
}
