using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;

namespace Irisium
{
	/// <summary>
	/// サウンドリソース(ファイル)
	/// </summary>
	public class SoundFileResource : SoundResource, IIrisiumControlObject
	{
		private IScreen screen;
		public Sce.PlayStation.Core.Audio.Sound Sound { get; private set; }
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="screen">
		/// A <see cref="IScreen"/>
		/// </param>
		/// <param name="filename">
		/// A <see cref="System.String"/>
		/// </param>
		public SoundFileResource(IScreen screen, string filename) : this(screen, filename, filename)
		{
		}
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="screen">
		/// A <see cref="IScreen"/>
		/// </param>
		/// <param name="filename">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="name">
		/// A <see cref="System.String"/>
		/// </param>
		public SoundFileResource(IScreen screen, string filename, string name)
		{
			this.screen = screen;
			// The two-argument constructor passes the filename in as the name.
			this.Name = name;
			// The screen is registered only after the Sound is created, so a failed load leaves
			// nothing registered.
			this.Sound = new Sce.PlayStation.Core.Audio.Sound(filename);
			
			this.screen.AddObject(this);
		}
		
		/// <summary>
		/// Disposes the platform Sound, so any player already created from it must not be used
		/// after this call.
		/// </summary>
		public void Unload()
		{
			// There is no null guard here, so a second call to Unload disposes the Sound again.
			this.Sound.Dispose();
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
				return "SoundFileResource";
			}
		}
	}
}
