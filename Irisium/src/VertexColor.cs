/*
 * Holds one RGBA color as ints, with a dirty flag that any channel change raises and Updated
 * clears.
 */
namespace Irisium
{
public class VertexColor : IColor
{
	int red;
	int green;
	int blue;
	int alpha;
	
	bool isChanged;
	
	public int Red
	{
		get
		{
			return this.red;
		}
		
		set
		{
			// Writing the same value again leaves the flag untouched.
			if(this.red != value)
			{
				this.isChanged = true;
				this.red = value;
			}
		}
	}
	
	public int Green
	{
		get
		{
			return this.green;
		}
		
		set
		{
			if(this.green != value)
			{
				this.isChanged = true;
				this.green = value;
			}
		}
	}
	
	public int Blue
	{
		get
		{
			return this.blue;
		}
		
		set
		{
			if(this.blue != value)
			{
				this.isChanged = true;
				this.blue = value;
			}
		}
	}
	
	public int Alpha
	{
		get
		{
			return this.alpha;
		}
		
		set
		{
			if(this.alpha != value)
			{
				this.isChanged = true;
				this.alpha = value;
			}
		}
	}
	
	public bool IsChanged {
		get {
			return isChanged;
		}
	}
	
	public VertexColor()
	{
		// Fields are set directly rather than through the properties, so a new color is opaque
		// white with IsChanged false.
		this.red = 255;
		this.green = 255;
		this.blue = 255;
		this.alpha = 255;
	}
	
	public void Updated()
	{
		this.isChanged = false;
	}
}
}
