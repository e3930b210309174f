using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Irisium
{
	/// <summary>
	/// 乱数出力ロジック
	/// </summary>
	public class Random
	{
		System.Random rand;
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Random()
		{
			rand = new System.Random();
		}
		
		/// <summary>
		/// 指定した範囲内の乱数を返す
		/// </summary>
		/// <param name='min'>
		/// 下限値
		/// </param>
		/// <param name='max'>
		/// 上限値
		/// </param>
		/// <exception cref='ArgumentException'>
		/// Is thrown when an argument passed to a method is invalid because it is outside the legal range of values for that method.
		/// </exception>
		public int Get(int min, int max)
		{
			// max is exclusive, so Get(1, 6) returns a value from 1 to 5. If min is greater than
			// max, an ArgumentException is thrown.
			return rand.Next(min, max);
		}
		
		/// <summary>
		/// 一回転の角度（ラジアン）の乱数
		/// </summary>
		/// <returns>
		/// A <see cref="System.Single"/>
		/// </returns>
		public float Rotate()
		{
			// This is 0 up to PI*2, not including the top, in steps of 0.01 radian, taken from
			// whole numbers up to 628.
			return rand.Next(0, (int)(FMath.PI * 200))/100f;
		}
	}
}
