/*
 * Drives an arm that pivots at (X, Y) and cycles through states: it swings down, drops a bomb at
 * the bottom, rises to 1.5 radians above baseAngle, and waits there. Down and Up speed up each
 * frame. Reaching baseAngle creates parts effects and an EnemyGrandBomb 60 units below the arm
 * tip. Damage passed to HummerDamageShock forces the Wait state, shakes the drawing and pushes the
 * arm upward. The tip (EndX, EndY) is worked out again after each normal Update.
 */
using IrisiumApp.Container;
using IrisiumApp.Effect;
using IrisiumApp.Enemy.Weapon;
using IrisiumApp.Player;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Stage;
using Irisium;

namespace IrisiumApp.Enemy
{
	/// <summary>
	/// Arm helper that is not an Enemy subclass; its owner calls PositionUpdate, Update, Draw and
	/// the state commands itself.
	/// </summary>
	public  class EnemyB04_Bar {
		
		/// <summary>
		/// Barの回転方向
		/// </summary>
		enum RotateCourse {
			Down,
			Up,
			Wait, //振動運動方向　プレイヤーからのダメージで振動させるため。
			Stop,
		}
		/// <summary>
		/// Barの回転方向
		/// </summary>
		private RotateCourse couse;
		
		private GameContainer container;
		private float baseAngle;
		
		private ImageChain image;
		
		private LimitCounter dropCounter;
		private float dropMoveY;
		private float dropMoveX;
		private  float dropMoveRotate;
		private  bool isDrop;
		/// <summary>
		/// アームの長さ
		/// </summary>
		private float length;
	
		/// <summary>
		/// アームの先端のX座標
		/// </summary>
		private float endX;
		/// <summary>
		/// アームの先端のX座標
		/// </summary>
		public float EndX {
			get{ return endX; }
			private set{ endX = value; }
		}
		/// <summary>
		/// アームの先端のY座標
		/// </summary>
		private float endY;
		/// <summary>
		/// アームの先端のY座標
		/// </summary>
		public float EndY{
			get{ return endY; }
			private set{ endY = value; }
		}
		/// <summary>
		/// 回転によるうごかそうの力		
		/// </summary>
		private float hummerDamageShock;
		
		/// <summary>
		/// Barの回転スピード
		/// </summary>
		private float rotateSpeed ;
		/// <summary>
		/// ステージのリスナー
		/// </summary>
		private IStageListener stage;
		
		/// <summary>
		/// 描画位置振動
		/// </summary>
		private float stanX;
		/// <summary>
		/// 描画位置振動
		/// </summary>
		private float stanY;
		
		private Player.Player player;
		
		/// <summary>
		/// The arm can hit the player only while it swings down.
		/// </summary>
		public bool IsCanPlayerHit { get{ return couse == RotateCourse.Down; } }
		
		private float x;
		private float y;
		public float X { get{ return x; } private set{ x = value; } }
		public float Y { get{ return y; } private set{ y = value; } }
		
		private float rotate;
		public float Rotate{ get{ return rotate; } private set{rotate = value; } }
		
		private int shockWaitCounter;
		/// <summary>
		/// Frames of jitter still to come; HummerDamageShock adds to it and Wait counts it down.
		/// </summary>
		public int ShockWaitCounter{ get{ return shockWaitCounter; } private set{ shockWaitCounter = value; } }
		
		/// <summary>
		/// アームのボスの逃走コマンドで引き上げる。
		/// </summary>
		public void ArmRotateStop() {
			couse = RotateCourse.Stop;
			
		}
		
		public EnemyB04_Bar( GameContainer container, IStageListener stage, Player.Player player, float length ) {
			this.container = container;
			
			this.baseAngle = - (float)Math.PI;
			this.player = player;
			
			this.stage = stage;
			// The arm starts in Down at baseAngle, so the first Update drops it 0.003 below the
			// bound; the bomb appears at once and the arm turns to Up.
			couse = RotateCourse.Down;
			
			image = new ImageChain( this.container.Screen, this.container.ChainRender.EnemySetBoss34 );
			
			image.SourceArea.Left = 0;
			image.SourceArea.Top = 128;
			image.SourceArea.Width = 128;
			image.SourceArea.Height = 16;
			image.DrawArea.Width = 128;
			image.DrawArea.Height = 16;
			// Scaling the 128-pixel strip by length / 128 makes it exactly length long; the
			// hotspot (0, 8) puts the pivot at the middle of the left end.
			image.Scale.X = length / 128;
			image.Scale.Y = 3;
			image.Hotspot.X = 0;
			image.Hotspot.Y = 8;
			
			Rotate = baseAngle;
			isDrop = false;
			
			rotateSpeed = 0;
			
			this.length = length;
	
			dropCounter = new LimitCounter();
			
			hummerDamageShock = 0;
			
			ShockWaitCounter = 0;
			
		}
		
		
		public void PositionUpdate( float x, float y ) {
			X = x;
			Y = y;
		}
		
		
		public void Update( int frame, StageEnvironment environment ) {
			
			// Wait Counter用
			hummerDamageShock *= 0.8f;
			
			if( isDrop ) {
				// A dropped arm only spins, and its hotspot moves 0 to 5 pixels each frame, so the
				// drawn bar slides away from the pivot.
				Rotate += dropMoveRotate * (1- dropCounter.Ratio );
				
				image.Hotspot.X += container.Random.Get( 0, 5 );
				
			} else {
				/* Barの回転運動用 */
				
				if( couse != RotateCourse.Stop ) {
					if( couse == RotateCourse.Down ) {
						
						// Each frame, Down adds 0.003 to the speed (0.006 on Hard) minus the
						// shock; from +1.5 it reaches the bottom in about 32 frames, or 22 on
						// Hard.
						if( container.Option.Data.GameLevel == OptionManager.GameLevel_Hard ) rotateSpeed += 0.006f - hummerDamageShock;
						else rotateSpeed += 0.003f - hummerDamageShock;
						
						
						Rotate -= rotateSpeed;
						
						if( Rotate < baseAngle ) {
							Rotate = baseAngle;
							rotateSpeed = 0;
							couse = RotateCourse.Up;
							
							// 算盤が落ちてくるエフェクトを作成
							for( int count = 0; count < 5; count++ ) {
								stage.CreateEffect( new BreakPartsGrandEffect( container, endX, endY +60 ) );
							}
							
							// 算盤爆弾出現
							stage.CreateEnemy( new EnemyGrandBomb( container, endX, endY + 60 , stage, player) );
						}
						// A large shock can make the speed negative and lift the arm, so it is
						// also capped at the top.
						if( Rotate > baseAngle + 1.5f ) {
							Rotate = baseAngle + 1.5f;
							rotateSpeed = 0;
						}
					} else if( couse == RotateCourse.Up ) {
						// From rest, Up needs about 55 frames to climb 1.5 radians, since
						// 55*56/2*0.001 is about 1.54.
						rotateSpeed += 0.001f + hummerDamageShock;
						Rotate += rotateSpeed;
						
						if( Rotate > baseAngle + 1.5f ) {
							Rotate = baseAngle + 1.5f;
							rotateSpeed = 0;
							couse = RotateCourse.Wait;
						}
					}else if( couse == RotateCourse.Wait ) {
						Rotate += hummerDamageShock;
						
						if( Rotate > baseAngle + 1.5f ) Rotate = baseAngle + 1.5f ;
						
						// Leaves Wait only after the jitter frames run out and a random roll
						// returns 0.
						if( shockWaitCounter <= 0 && container.Random.Get( 0, 30 ) == 0 ) {
							couse = RotateCourse.Down;
							rotateSpeed = 0;
						}
						
						if( shockWaitCounter > 0  ) {
							stanX = container.Random.Get( -3, 3 );
							stanY = container.Random.Get( -3, 3 );
							shockWaitCounter -= 1;
						}
						
						
					}
				}
				
				// アームの先端の位置を算出
				endX = x + (float)Math.Cos( rotate ) * length + stanX;
				endY = y + (float)Math.Sin( rotate ) * length + stanY;
			}
		}
		
		public void Draw( int frame, StageEnvironment environment, bool isAlive ) {
			if( isAlive ) {
				// A live arm is drawn at a 100/255 light scale and a dead one at full scale.
				image.Color.Red = (int)(100 * environment.RedLight.Value);
				image.Color.Green = (int)(100 * environment.GreenLight.Value);
				image.Color.Blue = (int)(100 * environment.BlueLight.Value);
			} else {
				image.Color.Red = (int)(255 * environment.RedLight.Value);
				image.Color.Green = (int)(255 * environment.GreenLight.Value);
				image.Color.Blue = (int)(255 * environment.BlueLight.Value);
			}
			
			image.Rotate = Rotate;
			
			image.Draw( x + stanX , y + stanY );
		}
		
		
		public void Drop( ) {
			dropCounter.Start( 90 );
			dropMoveX = container.Random.Get( -80, 50 ) / 10f;
			dropMoveY = container.Random.Get( -100, -50 )/ 10f;
			dropMoveRotate = container.Random.Get( -10, 10 )/ 100f;
			isDrop = true;
		}
		
		/// <summary>
		/// HummerがダメージをうけることでBarの回転を振動
		/// </summary>
		/// <param name="damage"></param>
		public void HummerDamageShock( float damage ) {
			// 現在のCounterと足し算
			
			shockWaitCounter += (int)damage;
			if( shockWaitCounter > 90 ) shockWaitCounter = 90;
			
			hummerDamageShock += damage / 100;
			rotateSpeed = 0;
			if( hummerDamageShock > 0.05f ) hummerDamageShock = 0.05f;
			
			
			couse = RotateCourse.Wait;
		}
		
		/// <summary>
		/// Starts the rise with a speed of 0.01.
		/// </summary>
		public void HummmerUp( ) {
			couse = RotateCourse.Up;
			rotateSpeed = 0.01f;
				
		}
		
		
		
		public void Unload( ) {
		}
		
	}
}
