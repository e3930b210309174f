/*
 * Homing rocket shot that moves through four modes. Start launches it in Fire mode. Each frame,
 * Update raises its speed and pulls an aim point toward the target enemy, and UpdatePosition
 * steers toward that aim point with a sine wobble. Once it is within one step of the aim point it
 * switches to Lost mode and drifts at random, leaving smoke on every position step in both modes.
 * Explode, called from outside, starts a 20-frame blast and then an 8-frame fade, after which
 * IsActive goes false. Mode, speed and position are shared by Update, UpdatePosition and Draw.
 */
using System;

using Irisium;

using Sce.PlayStation.Core;

namespace IrisiumApp.Player.Bullet{
    public class RocketBullet : IrisiumApp.Player.Bullet.IBullet{
        /// <summary>
        /// Speed only grows while it is below this cap, but one step can add up to 2.4, so speed
        /// can end slightly above 45.
        /// </summary>
        private static float SpeedMax = 45;

        public float X{get;private set;}
        public float Y{get;private set;}
        public float Rotate{get;private set;}
		public bool IsActive{get;private set;}

		public RocketBulletMode Mode{get;private set;}
		    
        LimitCounter statusCounter;
        
        float speed;

        IrisiumApp.Container.GameContainer container;

        LimitCounter alphaCounter;

        ImageChain image;
        ImageChain fireImage;
        ImageChain exploreImage;

        Enemy.Enemy targetEnemy;
        float targetX;
        float targetY;
        /// <summary>
        /// Distance from the launch point to the enemy at Start. It sets how far ahead the first
        /// aim point goes and scales the wobble in UpdatePosition.
        /// </summary>
        float startRenge;

        /// <summary>
        /// Phase for the wobble and speed-up curves. Start seeds it at random so rockets fired
        /// together do not move in step, and only Fire mode advances it.
        /// </summary>
        int evasionCounter;
        
        IrisiumApp.Stage.IStageListener playScene;
        
        //コンストラクタ
        public RocketBullet(IrisiumApp.Container.GameContainer container,IrisiumApp.Stage.IStageListener playScene){
            this.container = container;
            this.playScene = playScene;
            
            IsActive = false;
            
            image = new ImageChain(this.container.Screen,this.container.ChainRender.PlayerBulletRocket);
            image.Hotspot.X = 0;
            image.Hotspot.Y = 8;
            
            fireImage = new ImageChain(this.container.Screen,this.container.ChainRender.PlayerBulletRocketFire);
            fireImage.Hotspot.Center();
            
            alphaCounter = new LimitCounter(20);
            
            exploreImage = new ImageChain(this.container.Screen,this.container.ChainRender.PlayerBulletRocketExplode);
            exploreImage.Hotspot.X = 128;
            exploreImage.Hotspot.Y = 128;
            
            statusCounter = new LimitCounter();
            Mode = RocketBulletMode.Fire;
            evasionCounter = 0;
            targetEnemy = null;
            
            IsActive = false;
        }

        /// <summary>
        /// Needs a non-null target, since its position is read here and on every Fire-mode frame.
        /// The aim point starts straight along the launch angle, at the enemy's current distance,
        /// so a rocket fired sideways first flies along its launch line and then curves in as the
        /// aim point slides toward the enemy.
        /// </summary>
        public void Start(float x,float y,float rotate,Enemy.Enemy target){
            X = x;
            Y = y;
            Rotate = rotate;
            speed = 7f;
            
            alphaCounter.Start(container.Random.Get(15,40));

            IsActive = true;
            
            Mode = RocketBulletMode.Fire;
            
            evasionCounter = container.Random.Get(0,3600);
            
            targetEnemy = target;
            
            //回転によるブレを防ぐためにあらかじめ目標位置を計算
            float RengeX = targetEnemy.X - X;
            float RengeY = targetEnemy.Y - Y;
            startRenge = Irisium.Math.Sqrt(RengeX * RengeX + RengeY * RengeY);
            
            targetX = (float)Irisium.Math.Cos(rotate) * startRenge + x;
            targetY = (float)Irisium.Math.Sin(rotate) * startRenge + y;
        }
        
        /// <summary>
        /// Moves the aim point toward the enemy's current position by at most 15 units per call.
        /// Adding PI turns the angle around so it points from the aim point to the enemy, and the
        /// step is clamped. For example, an aim point 40 units from a still enemy ends 25, then 10,
        /// then 0 units away over three calls.
        /// </summary>
        void UpdateTargetPosition(){
            //目標位置 - 本当の目標位置 = ターゲット->目標ベクトル
            float dx = targetX - targetEnemy.X;
            float dy = targetY - targetEnemy.Y;
            
            float rotate = (float)Irisium.Math.Atan2(dy,dx) + (float)Irisium.Math.PI;
            float renge = (float)Irisium.Math.Sqrt(dx * dx + dy * dy);
            
            if(renge > 15f){
                renge = 15f;
            }
            //計算
            targetX = (float)Irisium.Math.Cos(rotate) * renge + targetX;
            targetY = (float)Irisium.Math.Sin(rotate) * renge + targetY;
        }
        
        /// <summary>
        /// RocketBulletManager calls this twice per frame, so movement, the switch to Lost and the
        /// smoke effect all happen twice as often as the per-step numbers suggest.
        /// </summary>
        public void UpdatePosition(int frame,IrisiumApp.Stage.StageEnvironment environment){
            if(!IsActive){
                return;
            }
            
            if(Mode == RocketBulletMode.Lost){//ターゲット追跡をやめた状態
                //ぷらぷら動く
                Rotate += (container.Random.Get(-20,20) / 100f);
                
                X = (float)Irisium.Math.Cos(Rotate) * speed / 2f + X - environment.SpeedX / 3f;
                Y = (float)Irisium.Math.Sin(Rotate) * speed / 2f + Y - environment.SpeedY / 3f;
            }
            else if(Mode == RocketBulletMode.Fire){
                
                //訪問対象ベクトルを計算
                float dx =  targetX - X;
                float dy =  targetY - Y;
                
                //訪問目標への角度
                float targetRotate = (float)Irisium.Math.Atan2(dy,dx);
                
                //目標までの距離
                float renge = (float)Irisium.Math.Sqrt(dx * dx + dy * dy);
                
                //揺らめく量
                float evasionRotate = 0;
                
                // The wobble only applies once the rocket is closer to the aim point than the
                // launch distance. Its size is sin(renge/startRenge), which stays under about 0.84
                // radians and shrinks toward zero as the rocket closes in. evasionCounter/15 sets
                // its phase.
                if(renge < startRenge){
                    evasionRotate = ((float)Irisium.Math.Sin(((float)renge / startRenge)) * (float)Irisium.Math.Sin(evasionCounter / 15f));
                }
                else{
                    evasionRotate = 0;
                }
                
                //速度調整
                float tempX = X;
                float tempY = Y;
                float drawSpeed = speed / 2;
                
                // Within two half-speed steps of the aim point, the rocket moves at most the
                // remaining distance this step and stops homing. For example, at speed 20
                // drawSpeed is 10, so anything under 20 units away triggers Lost.
                if(renge < drawSpeed * 2){
                    drawSpeed = renge;
                    Mode = RocketBulletMode.Lost;
                }
                
                X = (float)Irisium.Math.Cos(targetRotate + evasionRotate) * drawSpeed + X - environment.SpeedX / 10f;
                Y = (float)Irisium.Math.Sin(targetRotate + evasionRotate) * drawSpeed + Y - environment.SpeedY / 10f;
                
                // The drawn angle points from the position before the move to the aim point and
                // ignores the wobble.
                float vx = targetX - tempX;
                float vy = targetY - tempY;
                
                Rotate = (float)Irisium.Math.Atan2(vy,vx);
            }

            if(Mode == RocketBulletMode.Fire || Mode == RocketBulletMode.Lost){
                playScene.CreateSmokeAEffect(X,Y,Rotate,true);
            }
            
            // In every mode, including Explode and FadeOut, the rocket ends at once if it is more
            // than 100 units outside the window.
            if(
                X < -100
                ||  X > container.WindowWidth + 100
                ||  Y < -100
                ||  Y > this.container.WindowHeight + 100
            ){
                Finish();
            }
        }
        
        /// <summary>
        /// Gives 60 while flying in Fire or Lost, 1 during the blast and 0 while fading out.
        /// </summary>
        public float Damage(){
            if(Mode == RocketBulletMode.Fire){
                return 60f;
            }
            if(Mode == RocketBulletMode.Lost){
                return 60f;
            }
            if(Mode == RocketBulletMode.Explode){
                return 1f;
            }
            return 0;
        }
        
        /// <summary>
        /// Runs before the two UpdatePosition calls each frame. In Fire mode the speed gain is
        /// cos(evasionCounter/10)*1.2+1.2, between 0 and 2.4, and the counter advances by a random
        /// 0 to 5. In Lost mode the counter is frozen, so the same gain repeats every frame.
        /// </summary>
        public void Update(int frame){
            if(!IsActive){
                return;
            }
            
            if(Mode == RocketBulletMode.Fire){//追跡状態
                evasionCounter = evasionCounter + container.Random.Get(0,5);
                
                if(speed < SpeedMax){
                    speed += (float)Irisium.Math.Cos(evasionCounter / 10f) * 1.2f + 1.2f;
                }
                
                UpdateTargetPosition();
            }
            else if(Mode == RocketBulletMode.Lost){
                if(speed < SpeedMax){
                    speed += (float)Irisium.Math.Cos(evasionCounter / 10f) * 1.2f + 1.2f;
                }
            }
            else if(Mode == RocketBulletMode.Explode){//爆発状態
                // The blast lasts the 20 frames set in Explode and then hands over to an 8-frame
                // fade. The rocket stays active through both.
                statusCounter.Update();   
                
                if(statusCounter.IsFinish){
                    Mode = RocketBulletMode.FadeOut;
                    statusCounter.Start(8);
                }
            }
            else if(Mode == RocketBulletMode.FadeOut){//爆風の終了状態
                statusCounter.Update();
                if(statusCounter.IsFinish){
                    IsActive = false;
                }
            }
            
            if(Mode == RocketBulletMode.Fire || Mode == RocketBulletMode.Lost){
                // Flame flicker uses a random scale from 1.0 to 2.0 and an alpha from 180 to 250,
                // recomputed every frame. The flame is only drawn at the high graphics level.
                float fireScale = container.Random.Get(100,200) / 100f;
                fireImage.Scale.X = fireScale;
                fireImage.Scale.Y = fireScale;
                fireImage.Color.Alpha = container.Random.Get(180,250);
            }
        }

        public void Draw(int frame){
            
            if(!IsActive){
                return;
            }

            float expMaxScale = 1.1f;

            if(Mode == RocketBulletMode.Explode){
                float randomScale = container.Random.Get(0,20) / 100f;

                exploreImage.Color.Alpha = container.Random.Get(250,255);
                exploreImage.Scale.X = expMaxScale + randomScale;
                exploreImage.Scale.Y = expMaxScale + randomScale;
                // The blast uses a base scale of 1.1 plus up to 0.2 at random and a random
                // rotation of up to 6.28 radians, a full turn, so it flickers every frame.
                exploreImage.Rotate = container.Random.Get(0,628) / 100f;
                exploreImage.Draw(X,Y);
            }

            if(Mode == RocketBulletMode.FadeOut){
                float randomScale = container.Random.Get(0,20) / 100f;
                // Fade-out alpha and scale follow statusCounter.Ratio, with up to 50 alpha and 0.2
                // scale of random jitter on top.
                exploreImage.Color.Alpha = (int)(statusCounter.Ratio * 100) + container.Random.Get(0,50);
                exploreImage.Scale.X = expMaxScale * statusCounter.Ratio + randomScale;
                exploreImage.Scale.Y = expMaxScale * statusCounter.Ratio + randomScale;
                exploreImage.Rotate = container.Random.Get(0,628) / 100f;
                exploreImage.Draw(X,Y);
            }
            
            image.Rotate = Rotate;

            if(Mode == RocketBulletMode.Fire || Mode == RocketBulletMode.Lost){
                image.Draw(X,Y);
                if(container.Option.Data.GraphicLevel >= IrisiumApp.Container.OptionManager.GameGraphic_High) fireImage.Draw(X,Y);
            }
        }

        /// <summary>
        /// Starts the 20-frame blast at the current position. From here on Damage returns 1.
        /// </summary>
        public void Explode(){
            Mode = RocketBulletMode.Explode;    
            statusCounter.Start(20);
        }
        
        public void Finish(){
            IsActive = false;
        }
        
        public enum RocketBulletMode{
            Fire,
            Lost,
            Explode,
            FadeOut
        }

        /// <summary>
        /// Pins the rocket to the ground line once its Y passes GrandY. It returns false in every
        /// case, so ground contact never ends the rocket through this call.
        /// </summary>
        public bool IsHitGrand(IrisiumApp.Stage.StageEnvironment Environment){
            if(Environment.IsGrand){
                if(Environment.GrandY < Y){
                    Y = Environment.GrandY;
                }
            }
            return false;
        }
        
        public void Unload()
		{
		}
    }
}
