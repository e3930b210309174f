/*
 * Groups several VertexColor instances so they can be recolored as one. Each setter writes the
 * value to every member and each getter reads the first member. IsChanged is true if any member
 * changed, and Updated clears every member's flag.
 */
namespace Irisium
{
public class VertexColorSet : IColor
{
	System.Collections.Generic.List<VertexColor> colorList;
	
	public int Red
	{
		get
		{
			// The first member stands for the whole set; on an empty set the list indexer throws.
			return colorList[0].Red;
		}
		
		set
		{
			for(int i = 0 ; i < colorList.Count ; i ++)
				colorList[i].Red = value;
		}
	}
	
	public int Green
	{
		get
		{
			return colorList[0].Green;
		}
		
		set
		{
			for(int i = 0 ; i < colorList.Count ; i ++)
				colorList[i].Green = value;
		}
	}
	
	public int Blue
	{
		get
		{
			return colorList[0].Blue;
		}
		
		set
		{
			for(int i = 0 ; i < colorList.Count ; i ++)
				colorList[i].Blue = value;
		}
	}
	
	public int Alpha
	{
		get
		{
			return colorList[0].Alpha;
		}
		
		set
		{
			for(int i = 0 ; i < colorList.Count ; i ++)
				colorList[i].Alpha = value;
		}
	}
	
	public bool IsChanged {
		get {
			bool changed = false;
			// Stops at the first changed member; an empty set reports false.
			for(int i = 0 ; i < colorList.Count && changed == false ; i ++)
			{
				if(colorList[i].IsChanged)
					changed = true;
			}
			return changed;
		}
	}
	
	
	
	public VertexColorSet()
	{
		colorList = new System.Collections.Generic.List<VertexColor>();
	}
	
	public void Add(VertexColor color)
	{
		this.colorList.Add(color);
	}
	
	public void Updated()
	{
		for(int i = 0 ; i < colorList.Count ; i ++)
		{
			colorList[i].Updated();
		}
	}
}
}
