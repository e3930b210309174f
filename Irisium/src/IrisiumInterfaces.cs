/*
 * Declares the contracts that connect the screen, loaded resources, batching renderers, drawable
 * objects and listeners. IScreen supplies the graphics context, shader, render target, input
 * managers, logging and the register of control objects. ImageResource gives renderers a texture
 * and its sizes, IImageChainRenderOperation lets an ImageChain hand itself to a batch, and
 * ICollisionObject exposes geometry for collision checks.
 */
using System;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;


namespace Irisium
{
	/// <summary>
	/// 色クラスへのアクセスを提供します。
	/// </summary>
	public interface IColor
	{
		/// <summary>
		/// 赤色値を指定します。（0-255）
		/// </summary>
		int Red{ get; set; }
		/// <summary>
		/// 緑色値を指定します。（0-255）
		/// </summary>
		int Green{ get; set; }
		/// <summary>
		/// 青色値を指定します。（0-255）
		/// </summary>
		int Blue{ get; set; }
		/// <summary>
		/// アルファ値を指定します。（0-255）
		/// </summary>
		int Alpha{ get; set; }
	}

	/// <summary>
	/// オブジェクト型のインターフェースです。
	/// </summary>
	public interface IIrisiumControlObject
	{
		string Name { get; }
		string Type { get; }
	}
	
	/// <summary>
	/// スクリーンオブジェクトへのアクセスを提供します。
	/// </summary>
	public interface IScreen : IRenderTargetObject
	{
		void ChangeRenderTarget(IRenderTargetObject renderTarget);

		/// <summary>
		/// ImageChainRender sizes its viewport and projection from this target's width and height.
		/// </summary>
		IRenderTargetObject CurrentRenderTarget { get; }
		GraphicsContext Graphics { get; }
		DefaultShader DefaultShader { get; }
		float Width { get; }
		float Height { get; }
		
		TouchPanelManager TouchPanel { get; }
		ButtonManager Buttons { get; }
		
		/// <summary>
		/// ImageChainRender calls this in its constructor and calls RemoveObject from Unload.
		/// </summary>
		void AddObject(IIrisiumControlObject controlOjbect);
		void RemoveObject(IIrisiumControlObject controlOjbect);
		
		ObjectManager ResouceObjects { get; }
		
		/// <summary>
		/// This pair lets renderers skip rebinding a texture that is already bound to slot 0.
		/// </summary>
		ImageResource GetLastImageResouce();
		void SetLastImageResouce(ImageResource resource);
		
		LogManager Log{ get; }
	}
	
	public interface IRenderTargetObject
	{
		float RenderTargetWidth { get; }
		float RenderTargetHeight { get; }
		
		void EnableRenderTarget();
		void DisableRenderTarget();
	}
	
	public interface IScreenListener
	{
		void Created(IScreen screen);
		void Closed();
		void Draw();
		void Update(int frame);
		
		/// <summary>
		/// Takes the same parameters as ILogListener.CatchLogMessage.
		/// </summary>
		void CatchLogMessage(string fullMessage, LogLevel level, string Date, string sender, string message);
	}

	public interface IStepLoadOjbect
	{
		void LoadImageData();
		void CreateTexture();
	}
	
	/// <summary>
	/// Width and Height give the default draw and source areas of an ImageChain and also divide
	/// texcoords in ImageChainRender; TextureWidth and TextureHeight are separate values.
	/// </summary>
	public interface ImageResource
	{
		Texture2D Texture{ get; }
		float Width { get; }
		float Height { get; }
		float TextureWidth { get; }
		float TextureHeight { get; }
		
		void Unload();
	}

	public interface MusicResource
	{
		Sce.PlayStation.Core.Audio.Bgm Bgm{ get; }
		void Unload();
	}
	
	public interface SoundResource
	{
		Sce.PlayStation.Core.Audio.Sound Sound { get; }
	}
	
	public interface ILogListener
	{
		void CatchLogMessage(string fullMessage, LogLevel level, string Date, string sender, string message);
	}
	
	/// <summary>
	/// 描画操作を提供します。
	/// </summary>
	public interface IImageChainRenderOperation
	{
		/// <summary>
		/// Implementations receive the whole ImageChain and read its areas, hotspot, scale,
		/// rotation, flips and colors.
		/// </summary>
		void DrawChain(ImageChain image);
		ImageResource Resource { get; }
	}
	
	/// <summary>
	/// 当たり判定処理が可能なオブジェクト型のインターフェストです。
	/// </summary>
	public interface ICollisionObject
	{
		/// <summary>
		/// ImageChain maps these to its DrawArea position and size, its Hotspot, Rotate and Scale.
		/// </summary>
		float CollitionX { get; }
		float CollitionY { get; }
		float CollitionHotspotX { get; }
		float CollitionHotspotY { get; }
		float CollitionWidth { get; }
		float CollitionHeight { get; }
		float CollitionRotate { get; }
		float CollitionScaleX { get; }
		float CollitionScaleY { get; }
	}
	
	public interface IPointStatus
	{
		PointControlStatus Status { get; }
		
		float X { get; }
		float Y { get; }
		
		float DragX { get; }
		float DragY { get; }
		
		float FlickX { get; }
		float FlickY { get; }
	}
}
