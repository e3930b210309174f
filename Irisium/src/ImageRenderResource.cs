/*
 * An offscreen render target: a renderable RGBA texture is attached as the colour target of a
 * frame buffer and registered with the screen on construction. Unload disposes both and removes
 * the object from the screen. EnableRenderTarget points the screen's graphics at the frame buffer
 * and clears it to opaque black, so anything drawn afterward lands in Texture.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Irisium
{
	/// <summary>
	/// 描画先として使うイメージリソース
	/// </summary>
	public class ImageRenderResource : ImageResource, IRenderTargetObject, IIrisiumControlObject
	{
		private IScreen screen;
		
		private float width;
		private float height;
		private FrameBuffer frameBuffer;
		private Texture2D texture;
		private float textureWidth;
		private float textureHeight;
		
		public ImageRenderResource(IScreen screen, float width, float height) : this(screen, width, height, "")
		{
		}
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ImageRenderResource(IScreen screen, float width, float height, string name)
		{
			this.screen = screen;
			this.Name = name;
			
			// TextureWidth and TextureHeight come from Math.ConvertImageSizeToTextureSize. The
			// texture itself is created at width and height cast to int, so a width of 100.7 gives
			// 100 pixels.
			this.textureWidth = Math.ConvertImageSizeToTextureSize(width);
			this.textureHeight = Math.ConvertImageSizeToTextureSize(height);
			
			this.frameBuffer = new FrameBuffer();
			this.texture = new Texture2D((int)width, (int)height, false, PixelFormat.Rgba, PixelBufferOption.Renderable);
			
			this.frameBuffer.SetColorTarget(this.texture, 0);
			
			this.width = width;
			this.height = height;
			
			this.screen.AddObject(this);
		}
		
		public void Unload()
		{
			this.frameBuffer.Dispose();
			this.texture.Dispose();
			this.screen.RemoveObject(this);
		}
		
		public Texture2D Texture {
			get {
				return this.texture;
			}
		}
		
		public float Width {
			get {
				return this.width;
			}
		}
		public float Height {
			get {
				return this.height;
			}
		}
		
		public float TextureWidth {
			get {
				return textureWidth;
			}
		}
		public float TextureHeight {
			get {
				return textureHeight;
			}
		}
		
		public void EnableRenderTarget()
		{
			// Called before drawing into this target; the clear wipes whatever an earlier pass
			// left in the texture.
			this.screen.Graphics.SetFrameBuffer(this.frameBuffer);
			this.screen.Graphics.SetClearColor(0.0f, 0.0f, 0.0f, 1.0f);
			this.screen.Graphics.Clear();
		}
		
		public void DisableRenderTarget()
		{
		}
		
		public float RenderTargetWidth {
			get {
				return this.width;
			}
		}
		
		public float RenderTargetHeight {
			get {
				return this.height;
			}
		}
		
		/// <summary>
		/// テクスチャをイメージ用の形式に変更する
		/// </summary>
		public void ConvertTextureFromImage()
		{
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
				return "ImageRenderResource";
			}
		}
	}
}
