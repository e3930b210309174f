/*
 * Batches up to ChainMax quads that share one image resource into a single vertex buffer and draws
 * them with one draw call. Each DrawChain call turns an ImageChain's state into four vertices in
 * the next free slot: rotated and scaled corner positions around the hotspot, texture coordinates
 * that take the flip flags into account, and corner colors. It then advances chainIndex. Draw
 * uploads all the arrays, sets the blend functions, viewport, orthographic projection and texture,
 * and draws the first chainIndex quads. Clear only rewinds the slot counter. The object registers
 * itself with the screen on construction, and Unload disposes the buffer and unregisters it.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Irisium
{
	public class ImageChainRender : IIrisiumControlObject, IImageChainRenderOperation
	{
		private IScreen screen;
		/// <summary>
		/// Number of quads written since the last Clear, which is also the slot the next DrawChain
		/// fills.
		/// </summary>
		private int chainIndex;
		/// <summary>
		/// Highest value chainIndex has reached; Clear does not reset it, so Report shows the peak
		/// usage over the object's lifetime.
		/// </summary>
		private int peakChainCount;
		
		/// <summary>
		/// Per-quad strides are 12 floats of positions (4 vertices × xyz), 8 of texcoords (4 × uv),
		/// 16 of colors (4 × rgba) and 6 indices.
		/// </summary>
		private float[] positions;
		private float[] texcoords;
		private float[] colors;
		private ushort[] bufferIndexs;
		
		private VertexBuffer vertexBuffer;
		
		public int ChainMax { get; private set; }
		public ImageResource Resource { get; private set; }
		public BlendMode BlendMode { get; set; }
		
		/// <summary>
		/// Delegates to the named constructor with the name "Unnamed".
		/// </summary>
		public ImageChainRender (IScreen screen, ImageResource resource, int chaninMax)
			: this(screen, resource, chaninMax, "Unnamed")
		{
		}
		
		public ImageChainRender(IScreen screen, ImageResource resource, int chainMax, string name)
		{
			this.screen = screen;
			Name = name;
			Resource = resource;
			ChainMax = chainMax;
			
			positions = new float[ChainMax * 12];
			texcoords = new float[ChainMax * 8];
			colors = new float[ChainMax * 16];
			bufferIndexs = new ushort[ChainMax * 6];
			
			// Each quad needs four vertices and two triangles, which gives six indices.
			int vcount = 4 * ChainMax;
			int icount = 6 * ChainMax;
			
			vertexBuffer = new VertexBuffer(vcount,
				icount,
				VertexFormat.Float3, VertexFormat.Float2, VertexFormat.Float4);
			
			// Registers with the screen; Unload is the matching call that removes it.
			this.screen.AddObject(this);
			this.BlendMode = BlendMode.Normal;
			
			// Fills the fixed index pattern once: quad i uses triangles (0,1,2) and (2,1,3) offset
			// by i*4, so i = 1 gives 4,5,6,6,5,7. Vertex numbers are stored as ushort, so they fit
			// only while ChainMax * 4 - 1 is at most 65535.
			for (int i = 0; i < ChainMax; i++) {
				this.bufferIndexs[i * 6 + 0 ] = (ushort) (i * 4 + 0);
				this.bufferIndexs[i * 6 + 1 ] = (ushort) (i * 4 + 1);
				this.bufferIndexs[i * 6 + 2 ] = (ushort) (i * 4 + 2);
				this.bufferIndexs[i * 6 + 3 ] = (ushort) (i * 4 + 2);
				this.bufferIndexs[i * 6 + 4 ] = (ushort) (i * 4 + 1);
				this.bufferIndexs[i * 6 + 5 ] = (ushort) (i * 4 + 3);
			}
			chainIndex = 0;
			peakChainCount = 0;
		}
		
		public void Unload ()
		{
			vertexBuffer.Dispose();
			this.screen.RemoveObject(this);
		}
		
		/// <summary>
		/// Only rewinds the counter; old array contents remain but are overwritten by the next
		/// DrawChain calls and are not drawn. If Clear is not called between batches, quads
		/// accumulate until ChainMax is reached, and later ones are dropped with a warning.
		/// </summary>
		public void Clear()
		{
			this.chainIndex = 0;
		}
		
		public void Draw ()
		{
			// An empty batch returns before any graphics state is changed.
			if (this.chainIndex <= 0) {
				return;
			}

			screen.Graphics.Enable(EnableMode.Blend);
			// Normal and AlphaBlend both blend RGB as source-alpha over destination. They differ
			// in alpha: Normal adds the full destination alpha (One, One), while AlphaBlend scales
			// it by one minus the source alpha. Add adds source RGB weighted by alpha and keeps
			// the destination alpha. Sub, Multiple, Screen and Color match no case, so blending
			// stays enabled with whatever functions were set before.
			switch (this.BlendMode) {
			case BlendMode.Normal:
				screen.Graphics.SetBlendFuncRgb(BlendFuncMode.Add
				                               , BlendFuncFactor.SrcAlpha
				                               , BlendFuncFactor.OneMinusSrcAlpha);
				screen.Graphics.SetBlendFuncAlpha(BlendFuncMode.Add
				                               , BlendFuncFactor.One
				                               , BlendFuncFactor.One);
				break;
			case BlendMode.AlphaBlend:
				screen.Graphics.SetBlendFuncRgb(BlendFuncMode.Add
				                               , BlendFuncFactor.SrcAlpha
				                               , BlendFuncFactor.OneMinusSrcAlpha);
				screen.Graphics.SetBlendFuncAlpha(BlendFuncMode.Add
				                               , BlendFuncFactor.One
				                               , BlendFuncFactor.OneMinusSrcAlpha);
				break;
			case BlendMode.Add:
				screen.Graphics.SetBlendFuncRgb(BlendFuncMode.Add
				                               , BlendFuncFactor.SrcAlpha
				                               , BlendFuncFactor.One);
				screen.Graphics.SetBlendFuncAlpha(BlendFuncMode.Add
				                               , BlendFuncFactor.Zero
				                               , BlendFuncFactor.One);
				break;
			}
			
			// The whole arrays are uploaded, including slots beyond chainIndex; only the first
			// chainIndex * 6 indices are drawn.
			vertexBuffer.SetVertices(0, positions);
			vertexBuffer.SetVertices(1, texcoords);
			vertexBuffer.SetVertices(2, colors);
			vertexBuffer.SetIndices(bufferIndexs);

			screen.Graphics.SetViewport(0, 0, (int)screen.CurrentRenderTarget.RenderTargetWidth, (int)screen.CurrentRenderTarget.RenderTargetHeight);
			screen.Graphics.SetVertexBuffer(0, vertexBuffer);

			// Top is 0 and bottom is the target height, so y grows downward and one unit is one
			// pixel of the current render target. The depth range 0 to 32768 contains the z = 0
			// that every quad uses.
			Matrix4 orthographicMatrix = Matrix4.Ortho(0f, screen.CurrentRenderTarget.RenderTargetWidth, screen.CurrentRenderTarget.RenderTargetHeight, 0f, 0f, 1024f*32);
			screen.DefaultShader.Program.SetUniformValue(0, ref orthographicMatrix);
			// The screen remembers the last bound resource across all renderers, so the texture is
			// rebound only when a different resource was drawn in between.
			if (screen.GetLastImageResouce() != Resource) {
				screen.Graphics.SetTexture(0, Resource.Texture);
				screen.SetLastImageResouce(Resource);
			}
            screen.Graphics.DrawArrays(DrawMode.Triangles, 0, this.chainIndex * 6);
		}
		
		public string Name {
			get;
			private set;
		}
		
		public string Type {
			get {
				return "ImageChainRander";
			}
		}
		
		public void DrawChain (ImageChain image)
		{
			// Once all slots are full, the image is dropped and a warning is logged; the counter
			// does not move.
			if (this.chainIndex >= this.ChainMax) {
				screen.Log.Warning(this.Name + "::" + this.Type, "chain image add cancel. chain over. (max:" + this.ChainMax + ")");
				return;
			}
			
			// Offsets from the hotspot to the quad edges, already scaled: w and h reach the
			// top-left and w2 and h2 reach the bottom-right. For example, a 32×16 draw area with
			// hotspot (16,8) and scale 1 gives w = -16, h = -8, w2 = 16 and h2 = 8.
			float w = image.Hotspot.X * image.Scale.X * -1;
			float h = image.Hotspot.Y * image.Scale.Y * -1;
			
			float w2 = (image.DrawArea.Width  - image.Hotspot.X) * image.Scale.X;
			float h2 = (image.DrawArea.Height - image.Hotspot.Y) * image.Scale.Y;
			
			// Each corner becomes a length and an angle so that rotation is just image.Rotate (in
			// radians) added to the angle. Corner 1 is (w,h), 2 is (w,h2), 3 is (w2,h) and 4 is
			// (w2,h2). With the example above, l1 = √320 ≈ 17.89 and t1 = atan2(-8,-16); at Rotate
			// 0 the vertex lands at DrawArea.X - 16, DrawArea.Y - 8.
			double l1 = Math.Sqrt(w * w + h * h);// hypot(w, h);
			double t1 = Math.Atan2(h, w);
			
			double l2 = Math.Sqrt(w * w + h2 * h2);// hypot(w, h2);
			double t2 = Math.Atan2(h2, w);
			
			double l3 = Math.Sqrt(w2 * w2 + h * h);// hypot(w2, h);
			double t3 = Math.Atan2(h, w2);
			
			double l4 = Math.Sqrt(w2 * w2 + h2 * h2);// hypot(w2, h2);
			double t4 = Math.Atan2(h2, w2);
			
			
			// 0      0
			this.positions[this.chainIndex * 12 +  0] = (float)(image.DrawArea.X + System.Math.Cos(image.Rotate + t1) * l1);
			this.positions[this.chainIndex * 12 +  1] = (float)(image.DrawArea.Y + System.Math.Sin(image.Rotate + t1) * l1);
			// 1      z
			this.positions[this.chainIndex * 12 +  2] = 0.0f;

			// 3      0
			this.positions[this.chainIndex * 12 +  3] = (float)(image.DrawArea.X + System.Math.Cos(image.Rotate + t2) * l2);
			this.positions[this.chainIndex * 12 +  4] = (float)(image.DrawArea.Y + System.Math.Sin(image.Rotate + t2) * l2);
			this.positions[this.chainIndex * 12 +  5] = 0.0f;

			// 6      0
			this.positions[this.chainIndex * 12 +  6] = (float)(image.DrawArea.X + System.Math.Cos(image.Rotate + t3) * l3);
			this.positions[this.chainIndex * 12 +  7] = (float)(image.DrawArea.Y + System.Math.Sin(image.Rotate + t3) * l3);
			this.positions[this.chainIndex * 12 +  8] = 0.0f;

			// 9      0
			this.positions[this.chainIndex * 12 +  9] = (float)(image.DrawArea.X + System.Math.Cos(image.Rotate + t4) * l4);
			this.positions[this.chainIndex * 12 + 10] = (float)(image.DrawArea.Y + System.Math.Sin(image.Rotate + t4) * l4);
			// 10     z
			this.positions[this.chainIndex * 12 + 11] = 0.0f;
			
			
			// Texcoords are normalized by Resource.Width and Height; for example, SourceArea.Left
			// 32 and Width 32 on a 128-wide resource give u1 = 0.25 and u2 = 0.5. In this branch
			// (flip X only), the left vertices 0 and 1 receive the right-edge u2 and the right
			// vertices receive u1.
			if (image.IsReverseX && !image.IsReverseY) {
				// 0      u1 , v1
				this.texcoords[this.chainIndex * 8 +  4] = image.SourceArea.Left / this.Resource.Width;
				this.texcoords[this.chainIndex * 8 +  5] = image.SourceArea.Top / this.Resource.Height;
				
				// 1      u1 , v2
				this.texcoords[this.chainIndex * 8 +  6] = image.SourceArea.Left / this.Resource.Width;
				this.texcoords[this.chainIndex * 8 +  7] = (image.SourceArea.Top + image.SourceArea.Height) / this.Resource.Height;
				
				// 2      u2 , v1
				this.texcoords[this.chainIndex * 8 +  0] = (image.SourceArea.Left + image.SourceArea.Width) / this.Resource.Width;
				this.texcoords[this.chainIndex * 8 +  1] = image.SourceArea.Top / this.Resource.Height;
				
				// 3      u2 , v2
				this.texcoords[this.chainIndex * 8 +  2] = (image.SourceArea.Left + image.SourceArea.Width) / this.Resource.Width;
				this.texcoords[this.chainIndex * 8 +  3] = (image.SourceArea.Top + image.SourceArea.Height) / this.Resource.Height;
			} else if (!image.IsReverseX && image.IsReverseY) {
				// 0      u1 , v1
				this.texcoords[this.chainIndex * 8 +  2] = image.SourceArea.Left / this.Resource.Width;
				this.texcoords[this.chainIndex * 8 +  3] = image.SourceArea.Top / this.Resource.Height;

				// 1      u1 , v2
				this.texcoords[this.chainIndex * 8 +  0] = image.SourceArea.Left / this.Resource.Width;
				this.texcoords[this.chainIndex * 8 +  1] = (image.SourceArea.Top + image.SourceArea.Height) / this.Resource.Height;
				
				// 2      u2 , v1
				this.texcoords[this.chainIndex * 8 +  6] = (image.SourceArea.Left + image.SourceArea.Width) / this.Resource.Width;
				this.texcoords[this.chainIndex * 8 +  7] = image.SourceArea.Top / this.Resource.Height;

				// 3      u2 , v2
				this.texcoords[this.chainIndex * 8 +  4] = (image.SourceArea.Left + image.SourceArea.Width) / this.Resource.Width;
				this.texcoords[this.chainIndex * 8 +  5] = (image.SourceArea.Top + image.SourceArea.Height) / this.Resource.Height;
			} else if (image.IsReverseX && image.IsReverseY) {
				// 0      u1 , v1
				this.texcoords[this.chainIndex * 8 +  6] = image.SourceArea.Left / this.Resource.Width;
				this.texcoords[this.chainIndex * 8 +  7] = image.SourceArea.Top / this.Resource.Height;

				// 1      u1 , v2
				this.texcoords[this.chainIndex * 8 +  4] = image.SourceArea.Left / this.Resource.Width;
				this.texcoords[this.chainIndex * 8 +  5] = (image.SourceArea.Top + image.SourceArea.Height) / this.Resource.Height;
				
				// 2      u2 , v1
				this.texcoords[this.chainIndex * 8 +  2] = (image.SourceArea.Left + image.SourceArea.Width) / this.Resource.Width;
				this.texcoords[this.chainIndex * 8 +  3] = image.SourceArea.Top / this.Resource.Height;
				
				// 3      u2 , v2
				this.texcoords[this.chainIndex * 8 +  0] = (image.SourceArea.Left + image.SourceArea.Width) / this.Resource.Width;
				this.texcoords[this.chainIndex * 8 +  1] = (image.SourceArea.Top + image.SourceArea.Height) / this.Resource.Height;
			}
			else {
				// 0
				this.texcoords[this.chainIndex * 8 +  0] = image.SourceArea.Left / this.Resource.Width;
				this.texcoords[this.chainIndex * 8 +  1] = image.SourceArea.Top / this.Resource.Height;
				// 1
				this.texcoords[this.chainIndex * 8 +  2] = image.SourceArea.Left / this.Resource.Width;
				this.texcoords[this.chainIndex * 8 +  3] = (image.SourceArea.Top + image.SourceArea.Height) / this.Resource.Height;
				// 2
				this.texcoords[this.chainIndex * 8 +  4] = (image.SourceArea.Left + image.SourceArea.Width) / this.Resource.Width;
				this.texcoords[this.chainIndex * 8 +  5] = image.SourceArea.Top / this.Resource.Height;
				// 3
				this.texcoords[this.chainIndex * 8 +  6] = (image.SourceArea.Left + image.SourceArea.Width) / this.Resource.Width;
				this.texcoords[this.chainIndex * 8 +  7] = (image.SourceArea.Top + image.SourceArea.Height) / this.Resource.Height;
			}
			// Converts 0–255 channel values to 0–1 in the same top-left, bottom-left, top-right,
			// bottom-right vertex order.
			this.colors[this.chainIndex * 16 +  0] = image.Color.TopLeft.Red    / 255.0f;
			this.colors[this.chainIndex * 16 +  1] = image.Color.TopLeft.Green  / 255.0f;
			this.colors[this.chainIndex * 16 +  2] = image.Color.TopLeft.Blue   / 255.0f;
			this.colors[this.chainIndex * 16 +  3] = image.Color.TopLeft.Alpha  / 255.0f;
			this.colors[this.chainIndex * 16 +  4] = image.Color.BottomLeft.Red    / 255.0f;
			this.colors[this.chainIndex * 16 +  5] = image.Color.BottomLeft.Green  / 255.0f;
			this.colors[this.chainIndex * 16 +  6] = image.Color.BottomLeft.Blue   / 255.0f;
			this.colors[this.chainIndex * 16 +  7] = image.Color.BottomLeft.Alpha  / 255.0f;
			this.colors[this.chainIndex * 16 +  8] = image.Color.TopRight.Red    / 255.0f;
			this.colors[this.chainIndex * 16 +  9] = image.Color.TopRight.Green  / 255.0f;
			this.colors[this.chainIndex * 16 + 10] = image.Color.TopRight.Blue   / 255.0f;
			this.colors[this.chainIndex * 16 + 11] = image.Color.TopRight.Alpha  / 255.0f;
			this.colors[this.chainIndex * 16 + 12] = image.Color.BottomRight.Red    / 255.0f;
			this.colors[this.chainIndex * 16 + 13] = image.Color.BottomRight.Green  / 255.0f;
			this.colors[this.chainIndex * 16 + 14] = image.Color.BottomRight.Blue   / 255.0f;
			this.colors[this.chainIndex * 16 + 15] = image.Color.BottomRight.Alpha  / 255.0f;
			
			chainIndex++;
			
			// Records the new high-water mark for Report.
			if (chainIndex >= peakChainCount) {
				peakChainCount = chainIndex;
			}
		}

		public void Report()
		{
			// Peak usage as a percentage of capacity; for example, a peak of 30 with ChainMax 120
			// gives 25.
			float reachRatio = this.peakChainCount / (float)this.ChainMax * 100.0f;
			screen.Log.Information(this.Name + "::" + this.Type, this.peakChainCount + " / " + this.ChainMax + " " + reachRatio + "%");
		}
	}
}
