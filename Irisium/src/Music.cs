/*
 * Background music playback. The constructor makes a looping BgmPlayer from the resource's Bgm and
 * registers with the screen. Play, Stop, Volume and FrequencyRatio pass through to that player.
 * Unload stops and disposes it, sets it to null and removes the object from the screen.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;

namespace Irisium
{
	/// <summary>
	/// BGM用のクラス
	/// </summary>
	public class Music : IIrisiumControlObject
	{
		private IScreen screen;
		private BgmPlayer bgmPlayer;
		private MusicResource resource;
		public float Volume {
			get {
				// After Unload the player is null, so the getters return 0, and the setters, Play
				// and Stop do nothing.
				if (this.bgmPlayer != null) 
					return this.bgmPlayer.Volume;
				else
					return 0;
			}
			set {
				if (this.bgmPlayer != null) 
					this.bgmPlayer.Volume = value;
			}
		}
		/// <summary>
		/// FrequencyRatio maps onto the player's PlaybackRate.
		/// </summary>
		public float FrequencyRatio {
			get {
				if (this.bgmPlayer != null) 
					return this.bgmPlayer.PlaybackRate;
				else
					return 0;
			}
			set {
				if (this.bgmPlayer != null) 
					this.bgmPlayer.PlaybackRate = value;
			}
		}
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="resource">音楽データのリソース</param>
		public Music(IScreen screen, MusicResource resource) : this(screen, resource, "unnamed")
		{
		}
		
		public Music (IScreen screen, MusicResource resource, string name){
			this.screen = screen;
			this.resource = resource;
			this.Name = name;
			
			this.bgmPlayer = this.resource.Bgm.CreatePlayer();
			this.bgmPlayer.Loop = true;
			this.screen.AddObject(this);
		}
		
		public void Update()
		{
		}
		
		/// <summary>
		/// 音楽を再生する
		/// </summary>
		public void Play()
		{
			if(this.bgmPlayer != null)
				this.bgmPlayer.Play();
		}

		/// <summary>
		/// 音楽を停止する
		/// </summary>
		public void Stop()
		{
			if(this.bgmPlayer != null)
				this.bgmPlayer.Stop();
		}
		
		public void Unload()
		{
			if(this.bgmPlayer != null){
				this.bgmPlayer.Stop();
				this.bgmPlayer.Dispose();
				this.bgmPlayer = null;
			}
			this.screen.RemoveObject(this);	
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
				return "Music";
			}
		}
	}
}
