/*
 * Holds the source rectangle read from an image, with a dirty flag that any change to Top, Left,
 * Width or Height raises and Updated clears.
 */
namespace Irisium
{
public class SourceArea
{
	float top;
	float left;
	float width;
	float height;
	
	public float Top
	{
		get
		{
			return this.top;
		}
		
		set
		{
			if(this.top != value)
			{
				this.isChanged = true;
				this.top = value;
			}
		}
	}
	
	public float Left
	{
		get
		{
			return this.left;
		}
		
		set
		{
			if(this.left != value)
			{
				this.isChanged = true;
				this.left= value;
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
	
	public SourceArea()
	{
		this.isChanged = false;
		this.Top = 0.0f;
		this.Left = 0.0f;
		// Of these setters, only the size ones change anything from the zeroed fields, so a new
		// SourceArea already reports IsChanged until Updated is called.
		this.Width = 100.0f;
		this.Height = 100.0f;
	}
	
	public void Updated()
	{
		this.isChanged = false;
	}
}
}
