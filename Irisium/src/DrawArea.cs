/*
 * Holds a draw rectangle's position and size, with a dirty flag that only size changes raise;
 * Updated clears the flag once a consumer has applied the new size.
 */
namespace Irisium
{
public class DrawArea
{
	float x;
	float y;
	float width;
	float height;
	
	public float X
	{
		get
		{
			return this.x;
		}
		
		set
		{
			if(this.x != value)
			{
				this.x = value;
			}
		}
	}
	
	public float Y
	{
		get
		{
			return this.y;
		}
		
		set
		{
			if(this.y != value)
			{
				this.y = value;
			}
		}
	}
	
	public float Width
	{
		get
		{
			return this.width;
		}
		
		set
		{
			if(this.width != value)
			{
				this.isChanged = true;
				this.width = value;
			}
		}
	}
	
	public float Height
	{
		get
		{
			return this.height;
		}
		
		set
		{
			if(this.height != value)
			{
				this.isChanged = true;
				this.height = value;
			}
		}
	}
	
	bool isChanged;
	public bool IsChanged {
		get {
			return isChanged;
		}
	}
	
	public DrawArea()
	{
		this.isChanged = false;
		this.X = 0.0f;
		this.Y = 0.0f;
		// These setters run against zeroed fields, so they mark the area changed, and a new
		// DrawArea reports IsChanged until Updated is called.
		this.Width = 100.0f;
		this.Height = 100.0f;
	}
	
	public void Updated()
	{
		this.isChanged = false;
	}
}
}
