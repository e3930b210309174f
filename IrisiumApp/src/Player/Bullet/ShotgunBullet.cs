/*
 * Short-lived shotgun pellet. Start launches it at a random speed of 40 to 60 with a life counter
 * of 10 to 15 frames. Update moves it in a straight line and multiplies the speed by 0.9 each
 * frame. The life counter only shapes damage and drawing through Ratio; the pellet itself ends
 * when its speed drops below 0.01 or Finish is called.
 */
using System;

using Irisium;

using Sce.PlayStation.Core;

namespace IrisiumApp.Player.Bullet{
    public class ShotgunBullet : IrisiumApp.Player.Bullet.IBullet{

        public float X{get;private set;}
        public float Y{get;private set;}
        public float Rotate{get;private set;}
		public bool IsActive{get;private set;}
        public float Ratio{get{return liveCounter.Ratio;}}
        
        float speed;

        IrisiumApp.Container.GameContainer container;

        LimitCounter liveCounter;

        ImageChain image;
        
        //コンストラクタ
        public ShotgunBullet(IrisiumApp.Container.GameContainer container){
            this.container = container;
            
            IsActive = false;
            
            image = new ImageChain(this.container.Screen,this.container.ChainRender.PlayerBulletShotgun);
            
            image.Hotspot.X = 32;
            image.Hotspot.Y = 32;
            
            liveCounter = new LimitCounter(10);
        }
        
        public void Unload(){
            
        }
        
        public void Start(float x,float y,float rotate){
            X = x;
            Y = y;
            Rotate = rotate;
            
            speed = container.Random.Get(400,600)/10f;
            
            liveCounter.Start(container.Random.Get(10,15));

            IsActive = true;
        }
        
        //ダメージ量
        public float Damage(){
            // Damage follows the life counter's ratio, giving 50 at Ratio 1 and 0 at Ratio 0.
            return 50 * Ratio;
        }
        
        public void Update(int frame){
            if(!IsActive){
                return;
            }
            
            X += (float)Irisium.Math.Cos(Rotate) * speed;
            Y += (float)Irisium.Math.Sin(Rotate) * speed;
            
            // From a speed of 50 this decay drops below 0.01 after 81 frames (50 × 0.9^81 ≈
            // 0.0098).
            speed *= 0.9f;
            
            if(speed < 0.01f){
                IsActive = false;
            }
            
            liveCounter.Update();
        }
        
        public void Draw(int frame){
            if(!IsActive){
                return;
            }
            
            image.Rotate = Rotate;
            image.Color.Red = 255;
            image.Color.Green = 150;
            image.Color.Blue = 150;
            image.Color.Alpha = (int)(liveCounter.Ratio * 255);
            
            // The shape follows Ratio. At 1 the sprite is scaled 0.5 wide and 2 tall; at 0 it is
            // 1.5 wide and flat, with alpha at 0.
            image.Scale.X = (1f - liveCounter.Ratio) * 1f + 0.5f;
            image.Scale.Y = liveCounter.Ratio * 2f;

            image.Draw(X,Y);
        }
        
        public void Finish(){
            IsActive = false;
        }

        //地面にぶつかるかどうか
        public bool IsHitGrand(IrisiumApp.Stage.StageEnvironment Environment){
            if(Environment.IsGrand){
                if(Environment.GrandY < Y){
                    return true;
                }
            }
            return false;
        }
    }
}
