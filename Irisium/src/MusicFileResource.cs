using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;

namespace Irisium
{
	/// <summary>
	/// 音楽リソース(ファイル)
	/// </summary>
	public class MusicFileResource : MusicResource, IIrisiumControlObject
	{
		private IScreen screen;
		public Bgm Bgm { get; private set; }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="screen">
		/// A <see cref="IScreen"/>
		/// </param>
		/// <param name="filename">
		/// A <see cref="System.String"/>
		/// </param>
		public MusicFileResource(IScreen screen, string filename) : this(screen, filename, filename)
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
		public MusicFileResource(IScreen screen, string filename, string name)
		{
			this.screen = screen;
			// When the two-argument constructor is used, the name is the filename.
			this.Name = name;
			// Bgm is created before the object is registered with the screen.
			this.Bgm = new Bgm(filename);
			this.screen.AddObject(this);
		}
		
		/// <summary>
		/// Disposes the Bgm, so a Music that was built from this resource must be unloaded first.
		/// </summary>
		public void Unload()
		{
			this.Bgm.Dispose();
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
				return "MusicFileResource";
			}
		}
	}
}
