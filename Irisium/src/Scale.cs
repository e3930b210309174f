/*
 * Holds horizontal and vertical scale factors, both starting at 1.
 */
namespace Irisium
{
public class Scale
{
	public float X{get;set;}
	public float Y{get;set;}
	
	public Scale()
	{
		this.X = 1.0f;
		this.Y = 1.0f;
	}
	
	public void Set(float x , float y)
	{
		X = x;
		Y = y;
	}
}
}
