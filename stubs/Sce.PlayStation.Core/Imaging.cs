// Stand-in for the device runtime (Sce.PlayStation.Core.Imaging): images are really decoded (PNG
// and JPG) through StbImageSharp. Written from the project's callers only.
using System;
using System.IO;
using StbImageSharp;

namespace Sce.PlayStation.Core.Imaging
{
	public struct ImageSize
	{
		public int Width;
		public int Height;
		
		public ImageSize(int width, int height)
		{
			this.Width = width;
			this.Height = height;
		}
	}
	
	public class Image : IDisposable
	{
		string filename;
		byte[] fileBytes;
		byte[] pixels;
		
		/// <summary>
		/// Reads the file (a missing one throws FileNotFoundException); Decode makes the pixels.
		/// </summary>
		public Image(string filename)
		{
			this.filename = filename;
			this.fileBytes = StandIn.ReadFile(filename);
			ImageInfo? info = ImageInfo.FromStream(new MemoryStream(this.fileBytes));
			if(info.HasValue)
			{
				this.Size = new ImageSize(info.Value.Width, info.Value.Height);
			}
		}
		
		public ImageSize Size { get; private set; }
		
		public void Decode()
		{
			if(this.fileBytes == null)
			{
				throw new ObjectDisposedException("Image");
			}
			ImageResult image = ImageResult.FromMemory(this.fileBytes, ColorComponents.RedGreenBlueAlpha);
			this.Size = new ImageSize(image.Width, image.Height);
			this.pixels = image.Data;
		}
		
		/// <summary>
		/// The decoded RGBA bytes, row by row from the top. A texture given these bytes through
		/// SetPixels is named after this image's file in the trace.
		/// </summary>
		public byte[] ToBuffer()
		{
			if(this.pixels == null)
			{
				throw new InvalidOperationException("image not decoded: " + this.filename);
			}
			StandIn.NameBuffer(this.pixels, StandIn.FileName(this.filename));
			return this.pixels;
		}
		
		public void Dispose()
		{
			this.fileBytes = null;
			this.pixels = null;
		}
	}
}
