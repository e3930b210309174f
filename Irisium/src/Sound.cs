/*
 * Sound effect playback. The constructor creates a SoundPlayer from the resource and registers
 * with the screen. Play, Volume and FrequencyRatio pass through to that player. Unload stops and
 * disposes it, sets it to null and removes the object from the screen.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;

namespace Irisium
{
	/// <summary>
	/// 効果音用のクラス
	/// </summary>
	public class Sound : IIrisiumControlObject
	{
		private SoundPlayer soundPlayer;
		
		private IScreen screen;
		public float Volume {
			get {
				// Once Unload has cleared the player, Volume and FrequencyRatio read as 0, and
				// their setters and Play do nothing.
				if (soundPlayer != null) 
					return soundPlayer.Volume;
				else
					return 0;
			}
			set {
				if (soundPlayer != null) 
					soundPlayer.Volume = value;
			}
		}
		public float FrequencyRatio {
			get {
				if (soundPlayer != null) 
					return soundPlayer.PlaybackRate;
				else
					return 0;
			}
			set {
				if (soundPlayer != null) 
					soundPlayer.PlaybackRate = value;
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="resource">サウンドデータのリソース</param>
		public Sound(IScreen screen, SoundResource resource) : this(screen, resource, "unnamed")
		{
		}
		
		public Sound (IScreen screen, SoundResource resource, string name){
			this.screen = screen;
			// Unlike Music, the player is not set to loop here.
			this.soundPlayer = resource.Sound.CreatePlayer();
			this.Name = name;
			
			this.screen.AddObject(this);
		}
		
		public void Unload()
		{
			if(this.soundPlayer != null){
				this.soundPlayer.Stop();
				this.soundPlayer.Dispose();
				this.soundPlayer = null;
			}
			this.screen.RemoveObject(this);
		}
		
		/// <summary>
		/// サウンドを再生する
		/// </summary>
		public void Play()
		{
			if(this.soundPlayer != null)
				this.soundPlayer.Play();
		}
		
		/// <summary>
		/// 読み込んだ際に登録した入力された識別名を返す
		/// </summary>
		public string Name { get; private set; }
		
		/// <summary>
		/// 型名
		/// </summary>
		public string Type {
			get {
				return "Sound";
			}
		}
	}
}
