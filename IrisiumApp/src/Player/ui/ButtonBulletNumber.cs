/*
 * One digit glyph from the ButtonNumber sprite sheet. Number chooses the 8×16 frame, and a small
 * status machine drives the glyph's colour and alpha. SetStatus sets the colour and starts any
 * timer, and Update then animates the alpha each frame. The timed states, FadeIn and RecoverBlink,
 * return to Active when their counter finishes. The alarm and error blinks keep running until
 * SetStatus is called again.
 */
using System;

using Irisium;

namespace IrisiumApp.Player.ui{
    public class ButtonBulletNumber{
        public enum Status{
            Active,
            FadeIn,
            RecoverBlink,
            AlarmBlink,
            ErrorBlink
        }

        ImageChain image;
        /// <summary>
        /// This is the frame index on the sheet. The managers also use indices 10, 12 and 14
        /// besides 0 to 9.
        /// </summary>
        public int Number{
            get{return image.Frame.Index;}
            set{image.Frame.Index = value;}
        }
        
        ButtonBulletNumber.Status status;
        LimitCounter statusCounter;
        /// <summary>
        /// Phase of the blink sine wave. Every blinking state resets it to 0, so each blink starts
        /// at alpha 155.
        /// </summary>
        float blinkSeed;
            
        public ButtonBulletNumber(IrisiumApp.Container.GameContainer container){
            image = new ImageChain(container.Screen,container.ChainRender.ButtonNumber);
            image.Frame.Width = 8;
            image.Frame.Height = 16;
            image.Hotspot.X = 4;
            image.Hotspot.Y = 8;
            
            blinkSeed = 0;
            
            statusCounter = new LimitCounter();
            
            SetStatus(ButtonBulletNumber.Status.Active);
        }

        /// <summary>
        /// Setting a state always restarts it. For example, calling RecoverBlink again resets both
        /// its 60-frame counter and its phase.
        /// </summary>
        public void SetStatus(ButtonBulletNumber.Status status){
            this.status = status;
            
            switch(this.status){
                case ButtonBulletNumber.Status.Active:
                    SetActiveColor();
                    break;
                    
                case ButtonBulletNumber.Status.FadeIn:
                    SetActiveColor();
                    statusCounter.Start(5);
                    break;

                case ButtonBulletNumber.Status.RecoverBlink:
                    SetActiveColor();
                    blinkSeed = 0;
                    statusCounter.Start(60);
                    break;

                case ButtonBulletNumber.Status.AlarmBlink:
                    SetAlarmColor();
                    blinkSeed = 0;
                    break;

                case ButtonBulletNumber.Status.ErrorBlink:
                    SetAlarmColor();
                    blinkSeed = 0f;
                    break;
            }
        }
        
        void SetActiveColor(){
            image.Color.Alpha = 255;
            image.Color.Red = 255;
            image.Color.Green = 255;
            image.Color.Blue = 255;
        }
        
        void SetAlarmColor(){
            image.Color.Alpha = 255;
            image.Color.Red = 255;
            image.Color.Green = 255;
            image.Color.Blue = 0;
        }
        
        void SetErrorColor(){
            image.Color.Alpha = 255;
            image.Color.Red = 255;
            image.Color.Green = 0;
            image.Color.Blue = 0;
        }

        public void Update(int frame){
            switch(status){
                case ButtonBulletNumber.Status.Active:
                    //アクティブな間はひたすらアクティブ
                    break;
                case ButtonBulletNumber.Status.FadeIn://色が変わった時、フェードする
                    //フェード処理
                    image.Color.Alpha = (int)(statusCounter.Ratio * 255);
                    
                    statusCounter.Update();
                    
                    if(statusCounter.IsFinish){
                        SetStatus(ButtonBulletNumber.Status.Active);
                    }
                    break;
                case ButtonBulletNumber.Status.RecoverBlink://充電中処理
                    
                    // A step of 0.8 per frame gives one blink about every 8 frames, with alpha
                    // swinging between 55 and 255, for 60 frames.
                    blinkSeed += 0.8f;
                    image.Color.Alpha = (int)(Irisium.Math.Sin(blinkSeed) * 100 + 155);
                    
                    statusCounter.Update();
                    if(statusCounter.IsFinish){
                        SetStatus(ButtonBulletNumber.Status.Active);
                    }
                    
                    break;
                case ButtonBulletNumber.Status.AlarmBlink:
                        
                    // The slower step of 0.1 gives one cycle in about 63 frames, with the same 55
                    // to 255 range.
                    blinkSeed+= 0.1f;
                    image.Color.Alpha = (int)(Irisium.Math.Sin(blinkSeed) * 100 + 155);
                    break;
                    
                // ErrorBlink uses the same yellow colour and the same timing that AlarmBlink uses.
                case ButtonBulletNumber.Status.ErrorBlink:
                    blinkSeed+= 0.1f;
                    image.Color.Alpha = (int)(Irisium.Math.Sin(blinkSeed) * 100 + 155);
                    break;
            }
        }
        public void Draw(int frame,float x,float y,float rotate){
            image.Rotate = rotate;
            image.Draw(x,y);
        }
        public void Unload(){
            
        }
    }
}
