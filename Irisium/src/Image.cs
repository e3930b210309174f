/*
 * Draws one textured quad from an ImageResource through the screen's graphics context, with
 * per-corner colours, horizontal and vertical flipping, rotation, scaling about a hotspot and a
 * choice of blend functions. It also maps touch input into the image's own coordinates and exposes
 * its geometry for collision tests. The constructor builds a four-vertex buffer covering the whole
 * resource in opaque white and registers the image with the screen. Callers then change the areas,
 * colour, flips, rotation and scale. Each Draw sets blend state and the transform and re-uploads
 * only the vertex streams whose dirty flags are set, clearing each flag after its upload. Unload
 * disposes the buffer and deregisters the image.
 */
using System;

namespace Irisium
{
	using Sce.PlayStation.Core;
	using Sce.PlayStation.Core.Graphics;
	
public class Image : ICollisionObject , IIrisiumControlObject
{
	/// <summary>
	/// Supplies the graphics context, default shader, current render-target size and the
	/// last-bound-texture cache used by Draw.
	/// </summary>
	IScreen screen;
	ImageResource resource;
	
	/// <summary>
	/// Set to null by Unload; Draw checks for null and returns early.
	/// </summary>
	VertexBuffer vertexBuffer;
	/// <summary>
	/// CPU-side copies of the three vertex streams. A changed stream is rewritten here in full and
	/// then uploaded with SetVertices.
	/// </summary>
	float[] positions;
	float[] texcoords;
	float[] colors;
	
	/// <summary>
	/// X and Y only feed the translation matrix. Width and Height size the vertex positions in
	/// pixels.
	/// </summary>
	DrawArea drawArea;
	/// <summary>
	/// Pixel rectangle of the resource that is sampled; Draw divides it by the resource size to get
	/// texture coordinates.
	/// </summary>
	SourceArea sourceArea;
	
	bool isReverseX;
	bool isReverseY;
	/// <summary>
	/// Set by the flip setters only when a value actually changes; Draw clears it after rebuilding
	/// the texture coordinates.
	/// </summary>
	bool isReverseChanged;
	
	/// <summary>
	/// Assigning the current value does not mark the texture coordinates dirty, so it costs no
	/// upload.
	/// </summary>
	public bool IsReverseX {
		get {
			return isReverseX;
		}
		set {
			if(this.isReverseX != value)
			{
				this.isReverseChanged = true;
				this.isReverseX = value;
			}
		}
	}
	
	public bool IsReverseY {
		get {
			return isReverseY;
		}
		
		set {
			if(this.isReverseY != value)
			{
				this.isReverseChanged = true;
				this.isReverseY = value;
			}
		}
	}

	public DrawArea DrawArea {
		get {
			return this.drawArea;
		}
	}
	
	public SourceArea SourceArea {
		get {
			return this.sourceArea;
		}
	}
	
	public Hotspot Hotspot{get; private set;}
	/// <summary>
	/// Passed unchanged to Matrix4.RotationZ in Draw and to Irisium.Math.Cos and Sin in
	/// ConvertScreenPointToImagePoint.
	/// </summary>
	public float Rotate{get;set;}
	/// <summary>
	/// Both components divide touch coordinates in ConvertScreenPointToImagePoint, so a zero
	/// component there yields an infinite result.
	/// </summary>
	public Scale Scale{get;set;}
	
	/// <summary>
	/// The setter is private, so callers change corner colours in place; Draw uploads them when
	/// Color.IsChanged is set.
	/// </summary>
	public Render2DVertexColors Color{get;private set;}
	public AnimationFrame Frame{get;private set;}
	public BlendMode BlendMode{get;set;}
	
	/// <summary>
	/// Images created without a name get "unnamed".
	/// </summary>
	public Image(IScreen screen , ImageResource imageResource) : this(screen , imageResource , "unnamed"){
	}
	
	/// <summary>
	/// Initial state covers the whole resource: draw and source areas both equal its width and
	/// height, with no rotation and Normal blending.
	/// </summary>
	public Image(IScreen screen , ImageResource imageResource , string name)
	{
		this.screen = screen;
		this.resource = imageResource;
		this.Name = name;
		
		this.Rotate = 0.0f;
		
		this.drawArea = new DrawArea();
		this.drawArea.X = 0.0f;
		this.drawArea.Y = 0.0f;
		this.drawArea.Width = resource.Width;
		this.drawArea.Height = resource.Height;

		this.sourceArea = new SourceArea();
		this.sourceArea.Left = 0.0f;
		this.sourceArea.Top = 0.0f;
		this.sourceArea.Width = resource.Width;
		this.sourceArea.Height = resource.Height;
		
		this.Color = new Render2DVertexColors();
		
		// Both flips already default to false, so the setters below see no change and leave the
		// flag false. The initial 0 to 1 texture coordinates already match the full, unflipped
		// source.
		this.isReverseChanged = false;
		this.IsReverseX = false;
		this.IsReverseY = false;
		
		// Built from the resource and both areas created above, so it must come after them.
		this.Frame = new AnimationFrame(this.resource , this.sourceArea , this.drawArea);
		
		this.Hotspot = new Hotspot(this.drawArea);
		this.Scale = new Scale();
		
		this.BlendMode = Irisium.BlendMode.Normal;
		
		// Four vertices, six indices: two triangles form one quad, with position, texcoord and
		// colour streams at slots 0, 1, 2.
		this.vertexBuffer = new VertexBuffer(4 , 6, 
			Sce.PlayStation.Core.Graphics.VertexFormat.Float3 , 
			Sce.PlayStation.Core.Graphics.VertexFormat.Float2 , 
			Sce.PlayStation.Core.Graphics.VertexFormat.Float4);
		
		// Positions are in pixels with z always 0; depth plays no part.
		this.positions = new float[4 * 3];
		// Vertex order is top-left, bottom-left, top-right, bottom-right; the texcoord, colour and
		// index arrays all follow this order.
		this.positions[0] = 0.0f;  this.positions[1] = 0.0f;							this.positions[2] = 0.0f;
		this.positions[3] = 0.0f;  this.positions[4] = resource.Height;					this.positions[5] = 0.0f;
		this.positions[6] = resource.Width;  this.positions[7] = 0.0f;					this.positions[8] = 0.0f;
		this.positions[9] = resource.Width;  this.positions[10] = resource.Height;		this.positions[11] = 0.0f;
	
		this.texcoords = new float[4 * 2];
		this.texcoords[0] = 0.0f;  this.texcoords[1] = 0.0f;
		this.texcoords[2] = 0.0f;  this.texcoords[3] = 1.0f;
		this.texcoords[4] = 1.0f;  this.texcoords[5] = 0.0f;
		this.texcoords[6] = 1.0f;  this.texcoords[7] = 1.0f;
		
		this.colors = new float[4 * 4];
		this.colors[0] = 1.0f;  this.colors[1] = 1.0f;  this.colors[2] = 1.0f;  this.colors[3] = 1.0f;
		this.colors[4] = 1.0f;  this.colors[5] = 1.0f;  this.colors[6] = 1.0f;  this.colors[7] = 1.0f;
		this.colors[8] = 1.0f;  this.colors[9] = 1.0f;  this.colors[10] = 1.0f; this.colors[11] = 1.0f;
		this.colors[12] = 1.0f; this.colors[13] = 1.0f; this.colors[14] = 1.0f; this.colors[15] = 1.0f;
		
		// Uploading all three streams now gives the first Draw valid data even when no dirty flag
		// is set.
		this.vertexBuffer.SetVertices(0 , this.positions);
		this.vertexBuffer.SetVertices(1 , this.texcoords);
		this.vertexBuffer.SetVertices(2 , this.colors);
		// Triangles 0-1-2 and 2-1-3 cover the quad.
		this.vertexBuffer.SetIndices(new ushort[]{0 , 1, 2 , 2 , 1 , 3});
		
		// Each image registers itself with the screen; Unload removes it again.
		this.screen.AddObject(this);
	}
	
	/// <summary>
	/// Safe to call twice: the buffer is disposed once and Draw becomes a no-op afterwards.
	/// </summary>
	public void Unload()
	{
		if(null != this.vertexBuffer)
		{
			this.vertexBuffer.Dispose();
			this.vertexBuffer = null;
		}
		
		// Deregistration runs on every call, not only the first.
		this.screen.RemoveObject(this);
	}
	
	/// <summary>
	/// The new position stays in drawArea after the call, so later calls to Draw() and the
	/// collision properties use it too.
	/// </summary>
	public void Draw(float x , float y)
	{
		this.drawArea.X = x;
		this.drawArea.Y = y;
		this.Draw();
	}
	
	public void Draw()
	{
		if(null == this.vertexBuffer) return;
		
		// Blending is enabled and its functions set on every draw, because other images may have
		// left different state on the shared context.
		this.screen.Graphics.Enable(EnableMode.Blend);
		
		// A mode matched by no case leaves whatever blend functions were set last.
		switch(this.BlendMode)
		{
		case BlendMode.Normal:
			// Normal and AlphaBlend share the colour equation and differ only in alpha. Drawing
			// alpha 0.5 over alpha 1, Normal writes 1 + 0.5 = 1.5 before any clamping by the
			// target, while AlphaBlend writes 0.5 + 1 × 0.5 = 1.0.
			this.screen.Graphics.SetBlendFuncRgb(BlendFuncMode.Add , BlendFuncFactor.SrcAlpha , BlendFuncFactor.OneMinusSrcAlpha);
			this.screen.Graphics.SetBlendFuncAlpha(BlendFuncMode.Add , BlendFuncFactor.One , BlendFuncFactor.One);
			break;
		case BlendMode.AlphaBlend:
			this.screen.Graphics.SetBlendFuncRgb(BlendFuncMode.Add , BlendFuncFactor.SrcAlpha , BlendFuncFactor.OneMinusSrcAlpha);
			this.screen.Graphics.SetBlendFuncAlpha(BlendFuncMode.Add , BlendFuncFactor.One , BlendFuncFactor.OneMinusSrcAlpha);
			break;
		case BlendMode.Add:
		case BlendMode.Color: // the source colour added as light, faded by its alpha (EnemyBarrier's spark)
			// The result is destination plus source times source alpha. Colour 0.4 at alpha 0.5
			// over 0.2 gives 0.4. The Zero/One alpha factors keep the destination alpha unchanged.
			this.screen.Graphics.SetBlendFuncRgb(BlendFuncMode.Add , BlendFuncFactor.SrcAlpha , BlendFuncFactor.One);
			this.screen.Graphics.SetBlendFuncAlpha(BlendFuncMode.Add , BlendFuncFactor.Zero , BlendFuncFactor.One);
			break;
		case BlendMode.Sub:
			// ReverseSubtract gives destination minus source times alpha. Destination 0.8 and
			// source 0.6 at alpha 0.5 give 0.5.
			this.screen.Graphics.SetBlendFuncRgb(BlendFuncMode.ReverseSubtract , BlendFuncFactor.SrcAlpha , BlendFuncFactor.One);
			this.screen.Graphics.SetBlendFuncAlpha(BlendFuncMode.Add , BlendFuncFactor.Zero , BlendFuncFactor.One);
			break;
		case BlendMode.Multiple:
			// Multiplies source colour by destination colour and ignores source alpha; 0.5 over
			// 0.8 gives 0.4.
			this.screen.Graphics.SetBlendFuncRgb(BlendFuncMode.Add , BlendFuncFactor.DstColor , BlendFuncFactor.Zero);
			this.screen.Graphics.SetBlendFuncAlpha(BlendFuncMode.Add , BlendFuncFactor.Zero , BlendFuncFactor.One);
			break;
		case BlendMode.Screen:
			// Screen adds source to destination times one minus source; 0.5 over 0.8 gives 0.9.
			this.screen.Graphics.SetBlendFuncRgb(BlendFuncMode.Add , BlendFuncFactor.One , BlendFuncFactor.OneMinusSrcColor);
			this.screen.Graphics.SetBlendFuncAlpha(BlendFuncMode.Add , BlendFuncFactor.Zero , BlendFuncFactor.One);
			break;
		}
		
		// Top-left origin with y growing downward, sized to the current render target rather than
		// the screen.
		Matrix4 matrix = 
			Matrix4.Ortho(0.0f , 
			              this.screen.CurrentRenderTarget.RenderTargetWidth , 
			              this.screen.CurrentRenderTarget.RenderTargetHeight , 
			              0.0f,
			              0.0f , 0x8000);
		
		// Applied right to left: move the hotspot to the origin, scale, rotate about it, then
		// place at drawArea X/Y.
		Matrix4 world = matrix * 
			Matrix4.Translation(new Vector3(this.drawArea.X , this.drawArea.Y , 0.0f)) *
			Matrix4.RotationZ(this.Rotate) * 
			Matrix4.Scale(new Vector3(this.Scale.X , this.Scale.Y , 1.0f)) * 
			Matrix4.Translation(new Vector3(-this.Hotspot.X , -this.Hotspot.Y , 0.0f));
		
		// Uniform 0 of the default shader takes the combined matrix and must be set before
		// DrawArrays.
		this.screen.DefaultShader.Program.SetUniformValue(0, ref world);
		
		// Buffers are refilled only when their source changed; position X/Y never set the flag
		// because they reach the GPU through the matrix.
		if(this.drawArea.IsChanged)
		{
			this.positions[0] = 0.0f;  this.positions[1] = 0.0f;								this.positions[2] = 0.0f;
			this.positions[3] = 0.0f;  this.positions[4] = this.drawArea.Height;				this.positions[5] = 0.0f;
			this.positions[6] = this.drawArea.Width;  this.positions[7] = 0.0f;					this.positions[8] = 0.0f;
			this.positions[9] = this.drawArea.Width;  this.positions[10] = this.drawArea.Height;this.positions[11] = 0.0f;
			
			this.vertexBuffer.SetVertices(0 , this.positions);
			
			// Called only after the upload, pairing with the IsChanged check above.
			this.drawArea.Updated();
		}
		
		// Flipping swaps which corners get the left/right or top/bottom texture edges. Example:
		// sourceArea Left 32, Width 32 on a 128-wide resource gives u from 0.25 to 0.5.
		if(this.sourceArea.IsChanged || this.isReverseChanged)
		{
			// Vertex 0 is top-left, 1 bottom-left, 2 top-right and 3 bottom-right. Flipping X
			// gives vertices 2 and 3 the left u, flipping Y gives vertices 1 and 3 the top v, and
			// flipping both gives each vertex the diagonally opposite corner's coordinates.
			if(this.isReverseX && !this.isReverseY)
			{
				this.texcoords[4] = this.sourceArea.Left / this.resource.Width;   		  this.texcoords[5] = this.sourceArea.Top / this.resource.Height;
				this.texcoords[6] = this.sourceArea.Left / this.resource.Width;   		  this.texcoords[7] = (this.sourceArea.Top + this.sourceArea.Height) / this.resource.Height;
				this.texcoords[0] = (this.sourceArea.Left + this.sourceArea.Width) / this.resource.Width; this.texcoords[1] = this.sourceArea.Top / this.resource.Height;
				this.texcoords[2] = (this.sourceArea.Left + this.sourceArea.Width) / this.resource.Width; this.texcoords[3] = (this.sourceArea.Top + this.sourceArea.Height) / this.resource.Height;
			}
			else if(!this.isReverseX && this.isReverseY)
			{
				this.texcoords[2] = this.sourceArea.Left / this.resource.Width;   		  this.texcoords[3] = this.sourceArea.Top / this.resource.Height;
				this.texcoords[0] = this.sourceArea.Left / this.resource.Width;   		  this.texcoords[1] = (this.sourceArea.Top + this.sourceArea.Height) / this.resource.Height;
				this.texcoords[6] = (this.sourceArea.Left + this.sourceArea.Width) / this.resource.Width; this.texcoords[7] = this.sourceArea.Top / this.resource.Height;
				this.texcoords[4] = (this.sourceArea.Left + this.sourceArea.Width) / this.resource.Width; this.texcoords[5] = (this.sourceArea.Top + this.sourceArea.Height) / this.resource.Height;
			}
			else if(this.isReverseX && this.isReverseY)
			{
				this.texcoords[6] = this.sourceArea.Left / this.resource.Width;   		  this.texcoords[7] = this.sourceArea.Top / this.resource.Height;
				this.texcoords[4] = this.sourceArea.Left / this.resource.Width;   		  this.texcoords[5] = (this.sourceArea.Top + this.sourceArea.Height) / this.resource.Height;
				this.texcoords[2] = (this.sourceArea.Left + this.sourceArea.Width) / this.resource.Width; this.texcoords[3] = this.sourceArea.Top / this.resource.Height;
				this.texcoords[0] = (this.sourceArea.Left + this.sourceArea.Width) / this.resource.Width; this.texcoords[1] = (this.sourceArea.Top + this.sourceArea.Height) / this.resource.Height;
			}
			else
			{
				this.texcoords[0] = this.sourceArea.Left / this.resource.Width;   		this.texcoords[1] = this.sourceArea.Top / this.resource.Height;
				this.texcoords[2] = this.sourceArea.Left / this.resource.Width;   		this.texcoords[3] = (this.sourceArea.Top + this.sourceArea.Height) / this.resource.Height;
				this.texcoords[4] = (this.sourceArea.Left + this.sourceArea.Width) / this.resource.Width; this.texcoords[5] = this.sourceArea.Top / this.resource.Height;
				this.texcoords[6] = (this.sourceArea.Left + this.sourceArea.Width) / this.resource.Width; this.texcoords[7] = (this.sourceArea.Top + this.sourceArea.Height) / this.resource.Height;
			}
			
			this.vertexBuffer.SetVertices(1 , this.texcoords);
			
			this.sourceArea.Updated();
			// The flip flag is cleared only here, together with the source-area flag, so a flip
			// waits for the next Draw to take effect.
			this.isReverseChanged = false;
		}
		
		if(this.Color.IsChanged)
		{
			// Colour components in 0 to 255 are scaled to 0 to 1; 128 becomes about 0.502.
			this.colors[0] = this.Color.TopLeft.Red / 255.0f;			this.colors[1] = this.Color.TopLeft.Green / 255.0f; 	this.colors[2] = this.Color.TopLeft.Blue / 255.0f; 		this.colors[3] = this.Color.TopLeft.Alpha / 255.0f;
			this.colors[4] = this.Color.BottomLeft.Red / 255.0f;		this.colors[5] = this.Color.BottomLeft.Green / 255.0f; 	this.colors[6] = this.Color.BottomLeft.Blue / 255.0f; 	this.colors[7] = this.Color.BottomLeft.Alpha / 255.0f;
			this.colors[8] = this.Color.TopRight.Red / 255.0f;			this.colors[9] = this.Color.TopRight.Green / 255.0f; 	this.colors[10] = this.Color.TopRight.Blue / 255.0f; 	this.colors[11] = this.Color.TopRight.Alpha / 255.0f;
			this.colors[12] = this.Color.BottomRight.Red / 255.0f;		this.colors[13] = this.Color.BottomRight.Green / 255.0f; this.colors[14] = this.Color.BottomRight.Blue / 255.0f; this.colors[15] = this.Color.BottomRight.Alpha / 255.0f;
			
			this.vertexBuffer.SetVertices(2 , this.colors);
			
			this.Color.All.Updated();
		}
		
		
		
		// The viewport matches the same render-target size as the orthographic matrix, so one unit
		// is one target pixel.
		this.screen.Graphics.SetViewport(0, 0, (int)this.screen.CurrentRenderTarget.RenderTargetWidth , (int)this.screen.CurrentRenderTarget.RenderTargetHeight);
		this.screen.Graphics.SetShaderProgram(this.screen.DefaultShader.Program);
		this.screen.Graphics.SetVertexBuffer(0, this.vertexBuffer);
		// Rebinding is skipped when the previous draw used the same resource.
		if(this.screen.GetLastImageResouce() != this.resource)
		{
			this.screen.Graphics.SetTexture(0 , this.resource.Texture);
			this.screen.SetLastImageResouce(this.resource);
		}
		// The count is the buffer's index count of 6, which draws the two triangles set up in the
		// constructor.
		this.screen.Graphics.DrawArrays(Sce.PlayStation.Core.Graphics.DrawMode.Triangles , 0 , this.vertexBuffer.IndexCount);
	}
	
	public void ConvertScreenPointToImagePoint(IPointStatus source , ImagePoint point)
	{
		// Maps a touch point back through translation, scale and rotation into the image's own
		// coordinates, hotspot included.
		float vx = this.DrawArea.X - source.X;
		float vy = this.DrawArea.Y - source.Y;
		float r  = Irisium.Math.Sqrt(vx * vx + vy * vy);
		float q  = Irisium.Math.Atan2(vy , vx) - this.Rotate;
		
		// Converting the hotspot to polar form and back yields Hotspot.X and Hotspot.Y again. The
		// result is therefore the hotspot minus the rotated, unscaled offset from the draw
		// position. Example: Rotate 0, Scale 1, Hotspot (16,16), DrawArea at (100,50) and a touch
		// at (110,60) give r ≈ 14.14 and q = −3π/4, so point becomes (26,26).
		float hr = Irisium.Math.Sqrt(this.Hotspot.X * this.Hotspot.X + this.Hotspot.Y * this.Hotspot.Y);
		float hq = Irisium.Math.Atan2(this.Hotspot.Y , this.Hotspot.X);
		
		point.X = Irisium.Math.Cos(hq) * hr - Irisium.Math.Cos(q) * r * (1.0f / this.Scale.X);
		point.Y = Irisium.Math.Sin(hq) * hr - Irisium.Math.Sin(q) * r * (1.0f / this.Scale.Y);
		
		// Drag and flick deltas are scaled by the inverse scale and rotation only; they carry no
		// translation.
		float coffx = 1.0f / this.Scale.X;
		float coffy = 1.0f / this.Scale.Y;
		
		// Rotates the delta by −Rotate. With Rotate π/2 and a drag of (0,10), DragX is 10 and
		// DragY is 0.
		point.DragX = (Irisium.Math.Cos(this.Rotate) * source.DragX + Irisium.Math.Sin(this.Rotate) * source.DragY) * coffx;
		point.DragY = (Irisium.Math.Cos(this.Rotate) * source.DragY - Irisium.Math.Sin(this.Rotate) * source.DragX) * coffy;
		point.FlickX = (Irisium.Math.Cos(this.Rotate) * source.FlickX + Irisium.Math.Sin(this.Rotate) * source.FlickY) * coffx;
		point.FlickY = (Irisium.Math.Cos(this.Rotate) * source.FlickY - Irisium.Math.Sin(this.Rotate) * source.FlickX) * coffy;
		
		// The touch status is copied as is.
		point.Status = source.Status;
	}
	
	/// <summary>
	/// These properties report the same position, hotspot, size, rotation and scale that Draw uses.
	/// </summary>
	public float CollitionX
	{
		get
		{
			return this.drawArea.X;
		}
	}
	
	public float CollitionY
	{
		get
		{
			return this.drawArea.Y;
		}
	}
	
	public float CollitionHotspotX
	{
		get
		{
			return this.Hotspot.X;
		}
	}
	
	public float CollitionHotspotY
	{
		get
		{
			return this.Hotspot.Y;
		}
	}
	
	public float CollitionWidth
	{
		get
		{
			return this.drawArea.Width;
		}
	}
	
	public float CollitionHeight
	{
		get
		{
			return this.drawArea.Height;
		}
	}
	
	public float CollitionRotate
	{
		get
		{
			return this.Rotate;
		}
	}
	
	public float CollitionScaleX
	{
		get
		{
			return this.Scale.X;
		}
	}
	
	public float CollitionScaleY
	{
		get
		{
			return this.Scale.Y;
		}
	}
	
	/// <summary>
	/// Set once in the constructor.
	/// </summary>
	public string Name{get;private set;}
	public string Type{get{return "Image";}}
}
}
