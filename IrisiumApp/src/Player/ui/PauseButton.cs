/*
 * Pause button drawn as a base image with an additively blended label whose alpha pulses.
 * PushCheck only reports a press for a touch in Push state that falls within range 50 of a point
 * 40 units above the button's DrawArea position.
 */
using System;

using IrisiumApp.Container;
using Irisium;

using Sce.PlayStation.Core;

namespace IrisiumApp.Player.ui{
    public class PauseButton{
    
        Irisium.Image imageButton;
        Irisium.Image imageString;
        
        IrisiumApp.Container.GameContainer container;
        
        public PauseButton(IrisiumApp.Container.GameContainer container){
            this.container = container;
            
            imageButton = new Irisium.Image(this.container.Screen,this.container.Resouce.UiPauseButton,"puase_button");
            imageButton.Hotspot.Center();

            imageString = new Irisium.Image(this.container.Screen,this.container.Resouce.UiPauseButtonStirng,"puase_string");
            imageString.Hotspot.Center();
            imageString.BlendMode = Irisium.BlendMode.Add;
        }
        
        public void Unload(){
            imageButton.Unload();
            imageString.Unload();
        }
        
        public void Update(int frame){
            // sin(frame/8) makes the alpha swing between 70 and 130 with a period of about 50
            // frames.
            imageString.Color.Alpha = (int)(Irisium.Math.Sin(frame / 8f) * 30 + 100);
        }
        
        public bool PushCheck(Irisium.IPointStatus point){
            if(point.Status != PointControlStatus.Push){
                return false;
            }
            
            return Irisium.CollisionCheck.Renge(point.X,point.Y,imageButton.DrawArea.X,imageButton.DrawArea.Y - 40,50);
        }

        public void Draw(float x,float y){
            imageButton.Draw(x,y);

            imageString.Draw(x,y);
        }
    }
}
