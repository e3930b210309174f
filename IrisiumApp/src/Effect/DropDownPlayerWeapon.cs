// 武器落下

using IrisiumApp.Container;
using System;
using IrisiumApp.Stage;
using Irisium;
using Sce.PlayStation.Core;

namespace IrisiumApp.Effect
{
	/// <summary>
	/// Moves a lost-weapon sprite from y 530 toward negative y while it spins, spawning smoke and
	/// small explosions into the stage, and deactivates once y is below -100.
	/// </summary>
	public class DropDownPlayerWeapon : Effect{

		private GameContainer container;
        
        // 画像
        private Image image;
        private float rotatePower;
        private float moveY;

        private float x;
        private float y;
        private float rotate;
        private Stage.Stage stage;


		// 処理がアクティブか。
		public bool IsActive { get; private set; }

        /// <summary>
        /// weapoinId picks the sheet cell (id + 4) and the travel per update: 0.8 for ids 0 and 1,
        /// 0.9 for 2, and 1.1 for 3. Any other id leaves moveY at 0.
        /// </summary>
        public DropDownPlayerWeapon(GameContainer container,Stage.Stage stage,int weapoinId)
        {
            this.container = container;
            this.stage = stage;


            this.image = new Image(this.container.Screen, this.container.Resouce.EffectLostWeapon, this.GetType().Name + "_image");
			this.image.Frame.Width = 128 ;
			this.image.Frame.Height = 64 ;
			this.image.Hotspot.X = 64;
			this.image.Hotspot.Y = 32;

            // Tints the sprite dark, with slightly more red than green or blue.
            image.Color.Red = 120;
            image.Color.Green = 100;
            image.Color.Blue = 100;

            image.Frame.Index = weapoinId + 4;

            rotatePower = this.container.Random.Get(10, 30) / 1000f;
            
            switch (weapoinId)
            {
                case 0:
                    moveY = 0.8f;
                    break;
                case 1:
                    moveY = 0.8f;
                    break;
                case 2:
                    moveY = 0.9f;
                    break;
                case 3:
                    moveY = 1.1f;
                    break;
            }

            this.IsActive = true;	// 自分自身を活性において生成	

            // Start x comes from Random.Get(100, 300) and y is fixed at 530. At 0.8 per update,
            // reaching y below -100 takes about 788 updates.
            x = this.container.Random.Get(100, 300);
            y = 530;
            rotate = 0;

        }

        public void Update(int frame, IrisiumApp.Stage.StageEnvironment environment)
        {


            // Each update moves the sprite by moveY toward negative y and advances its spin. The
            // following roll spawns a DropSmokeEffect within 50 units when Random.Get(0, 2)
            // returns 0.
            y -= moveY;
            rotate += rotatePower;

            //煙エフェクト
            if (container.Random.Get(0, 2) == 0) stage.CreateEffect(new DropSmokeEffect(container, x + container.Random.Get(-50, 50), y + container.Random.Get(-50, 50)));
            // When Random.Get(0, 7) returns 0, a small explosion within 50 units is handed to the
            // stage. Its rotate of π/2 makes it drift toward negative y as well.
            if (container.Random.Get(0, 7) == 0) stage.CreateEffect(new BreakMiniExplodeEffect(container, x + container.Random.Get(-50, 50), y + container.Random.Get(-50, 50), (float)Irisium.Math.PI / 2));

            if (y < -100)
            {
                IsActive = false;
            }
        }

        public void Draw(int frame, IrisiumApp.Stage.StageEnvironment environment)
        {
            //描画
            image.Rotate = rotate;
            this.image.Draw(x, y);

        }
        public void Unload()
        {
            this.image.Unload(); 
        }

	}
}
