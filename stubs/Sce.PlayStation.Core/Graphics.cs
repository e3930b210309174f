// Stand-in for the device runtime (Sce.PlayStation.Core.Graphics): no pixels are drawn. The context
// keeps only what the trace needs: which textures were drawn between two SwapBuffers calls.
// Written from the project's callers only.
using System;
using System.Collections.Generic;
using System.Text;
using StbImageSharp;

namespace Sce.PlayStation.Core.Graphics
{
	public enum EnableMode
	{
		Blend,
		CullFace
	}
	
	public enum CullFaceMode
	{
		Back
	}
	
	public enum CullFaceDirection
	{
		Ccw
	}
	
	public enum BlendFuncMode
	{
		Add,
		ReverseSubtract
	}
	
	public enum BlendFuncFactor
	{
		Zero,
		One,
		OneMinusSrcColor,
		SrcAlpha,
		OneMinusSrcAlpha,
		DstColor
	}
	
	public enum DrawMode
	{
		Triangles
	}
	
	public enum VertexFormat
	{
		Float2,
		Float3,
		Float4
	}
	
	public enum PixelFormat
	{
		Rgba
	}
	
	public enum PixelBufferOption
	{
		None,
		Renderable
	}
	
	public class GraphicsContext
	{
		// The device's display.
		const int ScreenWidth = 960;
		const int ScreenHeight = 544;
		
		FrameBuffer screen;
		// Only texture unit 0 is used by the project.
		Texture texture;
		
		// Texture names drawn since the last swap, in first-drawn order, with their counts.
		List<string> drawnNames = new List<string>();
		Dictionary<string, int> drawnCounts = new Dictionary<string, int>();
		
		public GraphicsContext()
		{
			this.screen = new FrameBuffer(ScreenWidth, ScreenHeight);
		}
		
		public FrameBuffer Screen
		{
			get
			{
				return this.screen;
			}
		}
		
		public void SetFrameBuffer(FrameBuffer buffer)
		{
		}
		
		public void Enable(EnableMode mode)
		{
			this.Enable(mode, true);
		}
		
		public void Enable(EnableMode mode, bool status)
		{
		}
		
		public void SetCullFace(CullFaceMode mode, CullFaceDirection direction)
		{
		}
		
		public void SetBlendFuncRgb(BlendFuncMode mode, BlendFuncFactor srcFactor, BlendFuncFactor dstFactor)
		{
		}
		
		public void SetBlendFuncAlpha(BlendFuncMode mode, BlendFuncFactor srcFactor, BlendFuncFactor dstFactor)
		{
		}
		
		public void SetViewport(int x, int y, int width, int height)
		{
		}
		
		public void SetShaderProgram(ShaderProgram program)
		{
		}
		
		public void SetVertexBuffer(int index, VertexBuffer buffer)
		{
		}
		
		public void SetTexture(int index, Texture texture)
		{
			if(index == 0)
			{
				this.texture = texture;
			}
		}
		
		/// <summary>
		/// Draws nothing; counts the texture set on unit 0 for the trace.
		/// </summary>
		public void DrawArrays(DrawMode mode, int first, int count)
		{
			if(this.texture == null)
			{
				return;
			}
			string name = this.texture.Name;
			int drawn;
			if(this.drawnCounts.TryGetValue(name, out drawn))
			{
				this.drawnCounts[name] = drawn + 1;
			}
			else
			{
				this.drawnNames.Add(name);
				this.drawnCounts[name] = 1;
			}
		}
		
		public void SetClearColor(float r, float g, float b, float a)
		{
		}
		
		public void Clear()
		{
		}
		
		/// <summary>
		/// Traces "frame &lt;n&gt; draw &lt;name&gt; x&lt;count&gt; ..." for the draws since the last swap.
		/// </summary>
		public void SwapBuffers()
		{
			if(StandIn.TraceOn)
			{
				StringBuilder line = new StringBuilder("draw");
				foreach(string name in this.drawnNames)
				{
					line.Append(' ').Append(name).Append(" x").Append(this.drawnCounts[name]);
				}
				StandIn.Trace(line.ToString());
			}
			this.drawnNames.Clear();
			this.drawnCounts.Clear();
		}
	}
	
	public class FrameBuffer : IDisposable
	{
		public int Width { get; private set; }
		public int Height { get; private set; }
		
		public FrameBuffer()
		{
		}
		
		internal FrameBuffer(int width, int height)
		{
			this.Width = width;
			this.Height = height;
		}
		
		/// <summary>
		/// The frame buffer takes the size of its colour target.
		/// </summary>
		public void SetColorTarget(Texture2D texture, int level)
		{
			this.Width = texture.Width;
			this.Height = texture.Height;
		}
		
		public void Dispose()
		{
		}
	}
	
	public class VertexBuffer : IDisposable
	{
		VertexFormat[] formats;
		
		public int IndexCount { get; private set; }
		
		public VertexBuffer(int vertexCount, int indexCount, params VertexFormat[] formats)
		{
			this.IndexCount = indexCount;
			this.formats = formats;
		}
		
		public void SetVertices(int stream, Array vertices)
		{
			if(stream < 0 || stream >= this.formats.Length)
			{
				throw new ArgumentOutOfRangeException("stream");
			}
		}
		
		public void SetIndices(ushort[] indices)
		{
		}
		
		public void Dispose()
		{
		}
	}
	
	/// <summary>
	/// Takes its bindings and does nothing with them; the compiled shader file is not read (only the
	/// device's tools make it).
	/// </summary>
	public class ShaderProgram : IDisposable
	{
		public ShaderProgram(string filename)
		{
		}
		
		public void SetUniformBinding(int index, string name)
		{
		}
		
		public void SetAttributeBinding(int index, string name)
		{
		}
		
		public void SetUniformValue(int index, ref Matrix4 value)
		{
		}
		
		public void Dispose()
		{
		}
	}
	
	public abstract class PixelBuffer : IDisposable
	{
		public int Width { get; protected set; }
		public int Height { get; protected set; }
		
		public void Dispose()
		{
		}
	}
	
	public abstract class Texture : PixelBuffer
	{
		/// <summary>
		/// The trace's name: the file the pixels came from, or "-".
		/// </summary>
		internal string Name = "-";
	}
	
	public class Texture2D : Texture
	{
		/// <summary>
		/// Decodes the PNG or JPG file; a missing file throws FileNotFoundException.
		/// </summary>
		public Texture2D(string filename, bool mipmap)
		{
			ImageResult image = ImageResult.FromMemory(StandIn.ReadFile(filename), ColorComponents.RedGreenBlueAlpha);
			this.Width = image.Width;
			this.Height = image.Height;
			this.Name = StandIn.FileName(filename);
		}
		
		public Texture2D(int width, int height, bool mipmap, PixelFormat format) : this(width, height, mipmap, format, PixelBufferOption.None)
		{
		}
		
		public Texture2D(int width, int height, bool mipmap, PixelFormat format, PixelBufferOption option)
		{
			if(width <= 0 || height <= 0)
			{
				throw new ArgumentException("texture size must be positive: " + width + "x" + height);
			}
			this.Width = width;
			this.Height = height;
		}
		
		/// <summary>
		/// Takes RGBA bytes; bytes from Imaging.Image.ToBuffer() name the texture after that image's
		/// file.
		/// </summary>
		public void SetPixels(int level, byte[] pixels)
		{
			if(pixels == null)
			{
				throw new ArgumentNullException("pixels");
			}
			int width = System.Math.Max(1, this.Width >> level);
			int height = System.Math.Max(1, this.Height >> level);
			if(pixels.Length < width * height * 4)
			{
				throw new ArgumentException("pixels too short for a " + width + "x" + height + " RGBA level");
			}
			string name = StandIn.BufferName(pixels);
			if(name != null)
			{
				this.Name = name;
			}
		}
	}
}
