/*
 * Selects one fixed-size tile from a sheet image as an animation frame. Index turns a tile number
 * into a row-major position and writes it into the shared SourceArea, while Width and Height
 * resize both the SourceArea and the DrawArea.
 */
using System;

namespace Irisium
{
public class AnimationFrame
{
	ImageResource resource;
	SourceArea sourceArea;
	DrawArea drawArea;
	
	int indexNumber;
	public int Index{
		get
		{
			return this.indexNumber;
		}
		
		set
		{
			if(this.indexNumber != value)
			{
				this.indexNumber = value;
				// Tiles are numbered row by row. With a 256-wide resource and width 64 there are 4
				// tiles per row, so index 5 gives Left 64 and Top 64.
				int numOfWidth = (int)(this.resource.Width / this.width);
				this.sourceArea.Left = (float)(value % numOfWidth) * this.width;
				this.sourceArea.Top = (float)(value / numOfWidth) * this.height;
				this.sourceArea.Width = this.width;
				this.sourceArea.Height = this.height;
				
			}
		}
	}
	
	int width;
	int height;
	
	public int Width{
		set
		{
			// Left and Top are not recomputed here; they only follow the new width on the next
			// Index change.
			if(this.width != value)
			{
				this.width = value;
				this.drawArea.Width = this.width;
				this.sourceArea.Width = this.width;
			}
		}
	}
	public int Height{
		set
		{
			if(this.height != value)
			{
				this.height = value;
				this.drawArea.Height = this.height;
				this.sourceArea.Height = this.height;
			}
		}
	}
	
	
	public AnimationFrame(ImageResource resource , SourceArea sourceArea , DrawArea drawArea)
	{
		this.resource = resource;
		this.sourceArea = sourceArea;
		this.drawArea = drawArea;
		
		this.width = (int)this.sourceArea.Width;
		this.height = (int)this.sourceArea.Height;
	}
}
}
