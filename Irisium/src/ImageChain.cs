/*
 * Holds one drawable instance of an image: where and how large it is drawn, which part of the
 * image it samples, its hotspot, rotation, scale, per-corner colors and flip flags. The batching
 * work belongs to the render operation; Draw only passes the object to that operation's DrawChain.
 * The collision getters expose the same draw position, size, hotspot, rotation and scale through
 * ICollisionObject.
 */
using System;

namespace Irisium
{
	public class ImageChain : ICollisionObject
	{
		private IScreen screen;
		private IImageChainRenderOperation render;
		
		public bool IsReverseX { get; set; }
		public bool IsReverseY { get; set; }
		public DrawArea DrawArea { get; private set; }
		public SourceArea SourceArea { get; private set; }
		public Hotspot Hotspot { get; private set; }
		public float Rotate { get; set; }
		public Scale Scale { get; set; }
		public Render2DVertexColors Color { get; private set; }
		public AnimationFrame Frame { get; private set; }
		
		/// <summary>
		/// The render's Resource must already be set, because DrawArea and SourceArea both start
		/// out covering the resource's full Width and Height at offset zero.
		/// </summary>
		public ImageChain (IScreen screen, IImageChainRenderOperation render)
		{
			this.screen = screen;
			this.render = render;
			Rotate = 0;
			
			this.DrawArea = new DrawArea();
			this.DrawArea.X = 0;
			this.DrawArea.Y = 0;
			this.DrawArea.Width = this.render.Resource.Width;
			this.DrawArea.Height = this.render.Resource.Height;
			
			this.SourceArea = new SourceArea();
			this.SourceArea.Left = 0;
			this.SourceArea.Top = 0;
			this.SourceArea.Width = this.render.Resource.Width;
			this.SourceArea.Height = this.render.Resource.Height;
			
			Color = new Render2DVertexColors();
			
			IsReverseX = false;
			IsReverseY = false;

			// Frame and Hotspot are built from the areas created above, so those areas must exist
			// before these two lines run.
			Frame = new AnimationFrame(this.render.Resource, this.SourceArea, this.DrawArea);
			
			this.Hotspot = new Hotspot(this.DrawArea);
			
			this.Scale = new Scale();
		}

		/// <summary>
		/// Overwrites the stored DrawArea position before queuing, so the new position stays in
		/// effect for later calls to Draw() and for the collision getters.
		/// </summary>
		public void Draw(float x, float y)
		{
			this.DrawArea.X = x;
			this.DrawArea.Y = y;
			Draw();
			
		}
		
		/// <summary>
		/// With ImageChainRender this writes one quad into its batch; nothing reaches the screen
		/// until that renderer's own Draw runs.
		/// </summary>
		public void Draw()
		{
			render.DrawChain(this);
		}
		
		public float CollitionX {
			get {
				return this.DrawArea.X;
			}
		}
		
		public float CollitionY {
			get {
				return this.DrawArea.Y;
			}
		}
		
		public float CollitionHotspotX {
			get {
				return this.Hotspot.X;
			}
		}
		
		public float CollitionHotspotY {
			get {
				return this.Hotspot.Y;
			}
		}
		
		public float CollitionWidth {
			get {
				return this.DrawArea.Width;
			}
		}
		
		public float CollitionHeight {
			get {
				return this.DrawArea.Height;
			}
		}
		
		public float CollitionRotate {
			get {
				return this.Rotate;
			}
		}

		public float CollitionScaleX {
			get {
				return this.Scale.X;
			}
		}
		
		public float CollitionScaleY {
			get {
				return this.Scale.Y;
			}
		}
		
		public string Name {
			get;
			private set;
		}
		
		public string Type {
			get {
				return "Image";
			}
		}
	}
}
