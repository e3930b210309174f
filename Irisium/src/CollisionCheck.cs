/*
 * Hit tests for 2D shapes: axis-aligned rectangles and points given as plain coordinates, rotated
 * and scaled objects exposed through ICollisionObject, and range checks by centre distance.
 * RectangleOnRectangle builds on RectangleOnPoint. ObjectOnObject builds on ObjectOnPoint by
 * turning each object's four corners into world points and testing them against the other object.
 * All methods are static, and rectangle edges count as inside.
 */
using System;
using Sce.PlayStation.Core;

namespace Irisium
{
	/// <summary>
	/// 矩形の各辺が平行な２つの物体の当たり判定をチェックするロジック
	/// </summary>
	public static class CollisionCheck
	{
		/// <summary>
		/// 矩形と点の当たり判定
		/// </summary>
		/// <param name='rectX'>
		/// 矩形のX位置
		/// </param>
		/// <param name='rectY'>
		/// 矩形のY位置
		/// </param>
		/// <param name='rectWidth'>
		/// 矩形の横幅
		/// </param>
		/// <param name='rectHeight'>
		/// 矩形の縦幅
		/// </param>
		/// <param name='pointX'>
		/// 点のX位置
		/// </param>
		/// <param name='pointY'>
		/// 点のY位置
		/// </param>
		public static bool RectangleOnPoint(float rectX, float rectY, float rectWidth, float rectHeight, float pointX, float pointY)
		{
			// Bounds are inclusive on both sides, so for a rectangle at (0,0) sized 10 by 10 the
			// point (10,5) hits. Y is checked only once X passes.
			if (rectX <= pointX && rectX + rectWidth >= pointX) {
				if (rectY <= pointY && rectY + rectHeight >= pointY) {
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// 矩形と矩形の当たり判定
		/// </summary>
		/// <param name='rect1X'>
		/// 矩形1のX位置
		/// </param>
		/// <param name='rect1Y'>
		/// 矩形1のY位置
		/// </param>
		/// <param name='rect1Width'>
		/// 矩形1の横幅
		/// </param>
		/// <param name='rect1Height'>
		/// 矩形1の縦幅
		/// </param>
		/// <param name='rect2X'>
		/// 矩形2のX位置
		/// </param>
		/// <param name='rect2Y'>
		/// 矩形2のY位置
		/// </param>
		/// <param name='rect2Width'>
		/// 矩形2の横幅
		/// </param>
		/// <param name='rect2Height'>
		/// 矩形2の縦幅
		/// </param>
		public static bool RectangleOnRectangle(float rect1X, float rect1Y, float rect1Width, float rect1Height, float rect2X, float rect2Y, float rect2Width, float rect2Height)
		{
			//相手の左上の頂点が矩形内部にある時
			if(RectangleOnPoint(rect1X, rect1Y, rect1Width, rect1Height, rect2X, rect2Y)){
				return true;
			//相手の右上の頂点が矩形内部にある時
			}else if(RectangleOnPoint(rect1X, rect1Y, rect1Width, rect1Height, rect2X + rect2Width, rect2Y)){
				return true;
			//相手の左下の頂点が矩形内部にある時
			}else if(RectangleOnPoint(rect1X, rect1Y, rect1Width, rect1Height, rect2X, rect2Y + rect2Height)){
				return true;
			//相手の右下の頂点が矩形内部にある時
			}else if(RectangleOnPoint(rect1X, rect1Y, rect1Width, rect1Height, rect2X + rect2Width, rect2Y + rect2Height)){
				// When no corner of rect2 lies in rect1, the closing expression checks that the X
				// ranges and the Y ranges both overlap, edges included. This catches cross-shaped
				// overlaps such as rect1 (0,4,10,2) with rect2 (4,0,2,10), where no corner of
				// either lies inside the other.
				return true;
			}else 
				return rect1X <= rect2X + rect2Width && rect2X <= rect1X + rect1Width && rect1Y <= rect2Y + rect2Height && rect2Y <= rect1Y + rect1Height;
		}
		
		/// <summary>
		/// 回転している矩形と点の当たり判定
		/// </summary>
		/// <param name='object1'>
		/// 矩形
		/// </param>
		/// <param name='x'>
		/// 点のX位置
		/// </param>
		/// <param name='y'>
		/// 点のY位置
		/// </param>
		public static bool ObjectOnPoint(ICollisionObject object1, float x, float y)
		{
			//相対的な座標を求める
			float relationX = x - object1.CollitionX;
			float relationY = y - object1.CollitionY;
			// The offset from the object's position, which is the rotation pivot, goes into polar
			// form (length and angle in radians) so the rotation can be undone by subtracting
			// CollitionRotate from the angle.
			float relationLength = FMath.Sqrt(relationX * relationX + relationY * relationY);
			float relationRotate = FMath.Atan2 (relationY, relationX);
			//絶対的な座標に回転を加味した値を算出する
			float absoluteX = object1.CollitionX + FMath.Cos(relationRotate + object1.CollitionRotate * -1) * relationLength;
			float absoluteY = object1.CollitionY + FMath.Sin(relationRotate + object1.CollitionRotate * -1) * relationLength;
			
			//回転を加味した上で、位置関係を求める
			if (object1.CollitionX - object1.CollitionHotspotX * object1.CollitionScaleX > absoluteX || object1.CollitionX - object1.CollitionHotspotX * object1.CollitionScaleX + object1.CollitionWidth * object1.CollitionScaleX < absoluteX) {
				// The unrotated box starts at X - HotspotX*ScaleX and spans Width*ScaleX, so the
				// hotspot is given in unscaled units. With hotspot (10,5), size 20 by 10 and scale
				// 1 at (100,100), the box is x 90..110 and y 95..105, and the mapped point
				// (110,100) sits on its right edge, which counts as a hit.
				return false;
			} else if(object1.CollitionY - object1.CollitionHotspotY * object1.CollitionScaleY > absoluteY || object1.CollitionY - object1.CollitionHotspotY * object1.CollitionScaleY + object1.CollitionHeight * object1.CollitionScaleY < absoluteY) {
				return false;
			}
			// Reached only when both the X and Y ranges hold the mapped point.
			return true;
		}
		
		/// <summary>
		/// 回転している矩形同士の当たり判定
		/// </summary>
		/// <param name="object1">
		/// A <see cref="ICollisionObject"/>
		/// </param>
		/// <param name="object2">
		/// A <see cref="ICollisionObject"/>
		/// </param>
		/// <returns>
		/// A <see cref="System.Boolean"/>
		/// </returns>
		public static bool ObjectOnObject(ICollisionObject object1, ICollisionObject object2)
		{
			// Scratch values reused for all eight corners: the corner's offset from the object's
			// position in scaled local units, that offset in polar form, and the corner's world
			// position.
			float hotspotToPointRelationX = 0;
			float hotspotToPointRelationY = 0;
			float hotspotToPointRelationLength = 0;
			float hotspotToPointRelationRotate = 0;
			float hitCheckPointX = 0;
			float hitCheckPointY = 0;
			
			// Top-left corner of object2 is minus the hotspot, scaled; hotspot (10,5) with scale 2
			// gives (-20,-10).
			hotspotToPointRelationX = object2.CollitionHotspotX * -1 * object2.CollitionScaleX;
			hotspotToPointRelationY = object2.CollitionHotspotY * -1 * object2.CollitionScaleY;
			hotspotToPointRelationLength = FMath.Sqrt(hotspotToPointRelationX * hotspotToPointRelationX + hotspotToPointRelationY * hotspotToPointRelationY);
			hotspotToPointRelationRotate = FMath.Atan2(hotspotToPointRelationY, hotspotToPointRelationX);
			// Adding the object's rotation to the offset's angle turns the local corner into world
			// space, the inverse of the step in ObjectOnPoint, which uses the same pivot.
			hitCheckPointX = object2.CollitionX + FMath.Cos(object2.CollitionRotate + hotspotToPointRelationRotate) * hotspotToPointRelationLength;
			hitCheckPointY = object2.CollitionY + FMath.Sin(object2.CollitionRotate + hotspotToPointRelationRotate) * hotspotToPointRelationLength;
			
			// A single corner inside the other object counts as a hit, and the remaining corners
			// are skipped.
			if (ObjectOnPoint(object1, hitCheckPointX, hitCheckPointY)) {
				return true;
			}
			
			// Top-right corner: the width is added before scaling, giving (20,-10) for the example
			// above when width is 20.
			hotspotToPointRelationX = (object2.CollitionHotspotX * -1 + object2.CollitionWidth) * object2.CollitionScaleX;
			hotspotToPointRelationY = object2.CollitionHotspotY * -1 * object2.CollitionScaleY;
			hotspotToPointRelationLength = FMath.Sqrt(hotspotToPointRelationX * hotspotToPointRelationX + hotspotToPointRelationY * hotspotToPointRelationY);
			hotspotToPointRelationRotate = FMath.Atan2(hotspotToPointRelationY, hotspotToPointRelationX);
			hitCheckPointX = object2.CollitionX + FMath.Cos(object2.CollitionRotate + hotspotToPointRelationRotate) * hotspotToPointRelationLength;
			hitCheckPointY = object2.CollitionY + FMath.Sin(object2.CollitionRotate + hotspotToPointRelationRotate) * hotspotToPointRelationLength;
			
			if (ObjectOnPoint(object1, hitCheckPointX, hitCheckPointY)) {
				return true;
			}
			
			// Bottom-left corner: the height is added on Y only.
			hotspotToPointRelationX = object2.CollitionHotspotX * -1 * object2.CollitionScaleX;
			hotspotToPointRelationY = (object2.CollitionHotspotY * -1 + object2.CollitionHeight) * object2.CollitionScaleY;
			hotspotToPointRelationLength = FMath.Sqrt(hotspotToPointRelationX * hotspotToPointRelationX + hotspotToPointRelationY * hotspotToPointRelationY);
			hotspotToPointRelationRotate = FMath.Atan2(hotspotToPointRelationY, hotspotToPointRelationX);
			hitCheckPointX = object2.CollitionX + FMath.Cos(object2.CollitionRotate + hotspotToPointRelationRotate) * hotspotToPointRelationLength;
			hitCheckPointY = object2.CollitionY + FMath.Sin(object2.CollitionRotate + hotspotToPointRelationRotate) * hotspotToPointRelationLength;
			
			if (ObjectOnPoint(object1, hitCheckPointX, hitCheckPointY)) {
				return true;
			}
			
			// Bottom-right corner: both width and height are added.
			hotspotToPointRelationX = (object2.CollitionHotspotX * -1 + object2.CollitionWidth) * object2.CollitionScaleX;
			hotspotToPointRelationY = (object2.CollitionHotspotY * -1 + object2.CollitionHeight) * object2.CollitionScaleY;
			hotspotToPointRelationLength = FMath.Sqrt(hotspotToPointRelationX * hotspotToPointRelationX + hotspotToPointRelationY * hotspotToPointRelationY);
			hotspotToPointRelationRotate = FMath.Atan2(hotspotToPointRelationY, hotspotToPointRelationX);
			hitCheckPointX = object2.CollitionX + FMath.Cos(object2.CollitionRotate + hotspotToPointRelationRotate) * hotspotToPointRelationLength;
			hitCheckPointY = object2.CollitionY + FMath.Sin(object2.CollitionRotate + hotspotToPointRelationRotate) * hotspotToPointRelationLength;
			
			if (ObjectOnPoint(object1, hitCheckPointX, hitCheckPointY)) {
				return true;
			}
			
			// The same four corners are now taken from object1 and tested against object2. A hit
			// is found when either object has a corner inside the other, whatever the argument
			// order.
			hotspotToPointRelationX = object1.CollitionHotspotX * -1 * object1.CollitionScaleX;
			hotspotToPointRelationY = object1.CollitionHotspotY * -1 * object1.CollitionScaleY;
			hotspotToPointRelationLength = FMath.Sqrt(hotspotToPointRelationX * hotspotToPointRelationX + hotspotToPointRelationY * hotspotToPointRelationY);
			hotspotToPointRelationRotate = FMath.Atan2(hotspotToPointRelationY, hotspotToPointRelationX);
			hitCheckPointX = object1.CollitionX + FMath.Cos(object1.CollitionRotate + hotspotToPointRelationRotate) * hotspotToPointRelationLength;
			hitCheckPointY = object1.CollitionY + FMath.Sin(object1.CollitionRotate + hotspotToPointRelationRotate) * hotspotToPointRelationLength;
			
			if (ObjectOnPoint(object2, hitCheckPointX, hitCheckPointY)) {
				return true;
			}
			
			hotspotToPointRelationX = (object1.CollitionHotspotX * -1 + object1.CollitionWidth) * object1.CollitionScaleX;
			hotspotToPointRelationY = object1.CollitionHotspotY * -1 * object1.CollitionScaleY;
			hotspotToPointRelationLength = FMath.Sqrt(hotspotToPointRelationX * hotspotToPointRelationX + hotspotToPointRelationY * hotspotToPointRelationY);
			hotspotToPointRelationRotate = FMath.Atan2(hotspotToPointRelationY, hotspotToPointRelationX);
			hitCheckPointX = object1.CollitionX + FMath.Cos(object1.CollitionRotate + hotspotToPointRelationRotate) * hotspotToPointRelationLength;
			hitCheckPointY = object1.CollitionY + FMath.Sin(object1.CollitionRotate + hotspotToPointRelationRotate) * hotspotToPointRelationLength;
			
			if (ObjectOnPoint(object2, hitCheckPointX, hitCheckPointY)) {
				return true;
			}
			
			hotspotToPointRelationX = object1.CollitionHotspotX * -1 * object1.CollitionScaleX;
			hotspotToPointRelationY = (object1.CollitionHotspotY * -1 + object1.CollitionHeight) * object1.CollitionScaleY;
			hotspotToPointRelationLength = FMath.Sqrt(hotspotToPointRelationX * hotspotToPointRelationX + hotspotToPointRelationY * hotspotToPointRelationY);
			hotspotToPointRelationRotate = FMath.Atan2(hotspotToPointRelationY, hotspotToPointRelationX);
			hitCheckPointX = object1.CollitionX + FMath.Cos(object1.CollitionRotate + hotspotToPointRelationRotate) * hotspotToPointRelationLength;
			hitCheckPointY = object1.CollitionY + FMath.Sin(object1.CollitionRotate + hotspotToPointRelationRotate) * hotspotToPointRelationLength;
			
			if (ObjectOnPoint(object2, hitCheckPointX, hitCheckPointY)) {
				return true;
			}
			
			hotspotToPointRelationX = (object1.CollitionHotspotX * -1 + object1.CollitionWidth) * object1.CollitionScaleX;
			hotspotToPointRelationY = (object1.CollitionHotspotY * -1 + object1.CollitionHeight) * object1.CollitionScaleY;
			hotspotToPointRelationLength = FMath.Sqrt(hotspotToPointRelationX * hotspotToPointRelationX + hotspotToPointRelationY * hotspotToPointRelationY);
			hotspotToPointRelationRotate = FMath.Atan2(hotspotToPointRelationY, hotspotToPointRelationX);
			hitCheckPointX = object1.CollitionX + FMath.Cos(object1.CollitionRotate + hotspotToPointRelationRotate) * hotspotToPointRelationLength;
			hitCheckPointY = object1.CollitionY + FMath.Sin(object1.CollitionRotate + hotspotToPointRelationRotate) * hotspotToPointRelationLength;
			
			if (ObjectOnPoint(object2, hitCheckPointX, hitCheckPointY)) {
				return true;
			}
			
			// Reached only when none of the eight corners lies inside the other object.
			return false;
		}
		
		/// <summary>
		/// 矩形同士の距離から判定する
		/// </summary>
		public static bool Renge(float x1, float y1, float x2, float y2, float checkRenge)
		{
			float vectorX = x1 - x2;
			float vectorY = y1 - y2;
			float vectorLength = FMath.Sqrt(vectorX * vectorX + vectorY * vectorY);
			// The comparison is strict: (0,0) and (3,4) are 5 apart, so a range of 5 returns false
			// and any larger range returns true.
			if (vectorLength < checkRenge) {
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// ２つの矩形の当たり判定
		/// </summary>
		/// <param name="rect1">
		/// A <see cref="ICollisionObject"/>
		/// </param>
		/// <param name="rect2">
		/// A <see cref="ICollisionObject"/>
		/// </param>
		public static bool Renge(ICollisionObject rect1, ICollisionObject rect2, float checkRenge)
		{
			// Only the two CollitionX/CollitionY positions are compared; width, hotspot, scale and
			// rotation play no part.
			return Renge(rect1.CollitionX, rect1.CollitionY, rect2.CollitionX, rect2.CollitionY, checkRenge);
		}
	}
}
