/*
 * Builds a result-screen label image from frame 2 of the UiResultText sheet, using 512 by 32
 * frames drawn at scale 0.7 with the top-left corner at the given position.
 */
using System;
using Irisium;
using IrisiumApp.Container;

namespace IrisiumApp.Scene.Text
{
	public class TextResultMaxCombo : Text
	{
		public TextResultMaxCombo( GameContainer container, float x, float y ) : base( container )
		{
			image = new Image( container.Screen, container.Resouce.UiResultText,this.GetType().Name + "_image" );
			image.Frame.Width 	= 512;
			image.Frame.Height	= 32;
			image.Frame.Index	= 2;
			image.Hotspot.X		= 0;
			image.Hotspot.Y		= 0;
			image.Scale.X		= 0.7f;
			image.Scale.Y		= 0.7f;
			image.DrawArea.X	= x;
			image.DrawArea.Y	= y;
		}
	}
}
