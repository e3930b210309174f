// Stand-in for the device runtime (Sce.PlayStation.Core.Audio): no sound is made. The files must
// exist; players keep their settings, and Play/Stop go to the trace. Written from the project's
// callers only.
using System;
using System.Globalization;

namespace Sce.PlayStation.Core.Audio
{
	public class Sound : IDisposable
	{
		string filename;
		
		/// <summary>
		/// A missing file throws FileNotFoundException.
		/// </summary>
		public Sound(string filename)
		{
			StandIn.RequireFile(filename);
			this.filename = filename;
		}
		
		public SoundPlayer CreatePlayer()
		{
			return new SoundPlayer(this.filename);
		}
		
		public void Dispose()
		{
		}
	}
	
	public class SoundPlayer : IDisposable
	{
		string filename;
		
		internal SoundPlayer(string filename)
		{
			this.filename = filename;
			this.Volume = 1.0f;
			this.PlaybackRate = 1.0f;
		}
		
		public float Volume { get; set; }
		public float PlaybackRate { get; set; }
		
		public void Play()
		{
			AudioTrace.Play(this.filename, this.Volume);
		}
		
		public void Stop()
		{
			AudioTrace.Stop(this.filename);
		}
		
		public void Dispose()
		{
		}
	}
	
	public class Bgm : IDisposable
	{
		string filename;
		
		/// <summary>
		/// A missing file throws FileNotFoundException.
		/// </summary>
		public Bgm(string filename)
		{
			StandIn.RequireFile(filename);
			this.filename = filename;
		}
		
		public BgmPlayer CreatePlayer()
		{
			return new BgmPlayer(this.filename);
		}
		
		public void Dispose()
		{
		}
	}
	
	public class BgmPlayer : SoundPlayer
	{
		internal BgmPlayer(string filename) : base(filename)
		{
		}
		
		public bool Loop { get; set; }
	}
	
	/// <summary>
	/// Trace lines "frame &lt;n&gt; play &lt;file&gt; volume &lt;v&gt;" and "frame &lt;n&gt; stop &lt;file&gt;".
	/// </summary>
	internal static class AudioTrace
	{
		public static void Play(string filename, float volume)
		{
			StandIn.Trace("play " + StandIn.FileName(filename) + " volume " + volume.ToString("0.###", CultureInfo.InvariantCulture));
		}
		
		public static void Stop(string filename)
		{
			StandIn.Trace("stop " + StandIn.FileName(filename));
		}
	}
}
