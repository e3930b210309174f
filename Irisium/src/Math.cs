/*
 * Gathers float wrappers over System.Math, plus a helper that rounds an image size up to a
 * power-of-two texture size.
 */
using System;

namespace Irisium
{
	using Sce.PlayStation.Core;
	
public static class Math
{
	
	public static float ConvertImageSizeToTextureSize(float imageSize)
	{
		float powered = 0;
		int poweredPosition = 1;
		
		// Steps through powers of two starting at 2 until reaching the size: 100 gives 128 and 128
		// stays 128, while 1 gives 2 and a size of 0 or less returns 0.
		while(powered < imageSize)
		{
			powered = FMath.Pow(2 , poweredPosition);
			poweredPosition ++;
		}
		return powered;
	}
	
	
	public static float PI
	{
		get
		{
			return 3.1415927f;
		}
	}
	public static float Atan2(float y , float x)
	{
		return (float)System.Math.Atan2(y , x);
	}
	
	public static float Sin(float d)
	{
		return (float)System.Math.Sin(d);
	}
	
	public static float Cos(float d)
	{
		return (float)System.Math.Cos(d);
	}
	
	public static float Sqrt(float d)
	{
		return (float)System.Math.Sqrt(d);
	}
	
	public static float Abs(float value)
	{
		return (float)System.Math.Abs(value);
	}
	
	public static float Pow(float x , float y)
	{
		return (float)System.Math.Pow(x , y);
	}
}
}
