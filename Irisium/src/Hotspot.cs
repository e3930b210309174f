/*
 * Stores an anchor point for a DrawArea; Center places it at half of the area's current width and
 * height.
 */
namespace Irisium
{
public class Hotspot
{
	DrawArea drawArea;
	
	public float X{get;set;}
	public float Y{get;set;}
	
	public Hotspot(DrawArea drawArea)
	{
		this.X = 0.0f;
		this.Y = 0.0f;
		
		this.drawArea = drawArea;
	}
	
	public void Set(float x , float y)
	{
		this.X = x;
		this.Y = y;
	}
	
	public void Center()
	{
		this.X = this.drawArea.Width / 2.0f;
		this.Y = this.drawArea.Height / 2.0f;
	}
}
}
