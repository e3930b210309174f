/*
 * An enemy attached to the end of an EnemyB04_Bar: PositionUpdate copies the bar's end point, and
 * each Update turns it to match the bar's rotation. While attached and alive it hurts a player
 * close by and tells the bar. Any damage it takes is also passed to the bar. Destroyed sets off a
 * spell of small explosions around it. Drop detaches it into a falling arc that ends in a last
 * explosion and sets IsFinish. Draw paints the body, a fading damage overlay and any child
 * enemies.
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
	public class EnemyB04_Hummer : EnemyLittleFlyer {
		
		private ImageChain  image;
		private ImageChain imageDamage;
		
		private float destroyedRotate;
		private LimitCounter statusCounter;
		
		private LimitCounter dropCounter;
		private float dropMoveY;
		private float dropMoveX;
		private  float dropMoveRotate;
		private  bool isDrop;
		private float shockX;
		/// <summary>
		/// 爆発中に誘爆させるカウンター
		/// </summary>
		private LimitCounter explodeCounter;
		
		
		EnemyB04_Bar bar;
		public override ScoreType ScoreType { get{ return ScoreType.Score_1000; } }
		
		private float x;
		private float y;
		
		public override float X {
			get{ return x; }
			protected set{ x = value; }
		}
		public override float Y {
			get{ return y; }
			protected set{ y = value; }
		}
		
		public override float Rotate {
			get{
				return image.Rotate;
			}
			protected set{
				image.Rotate = value;
				imageDamage.Rotate = value;
			}
		}
		
		
		public EnemyB04_Hummer( GameContainer container, IStageListener listener, Player.Player player, EnemyB04_Bar bar ) : base( container, listener, player ) {
			this.bar = bar;
			
			// Both images cut the same 128x64 region at the same hotspot, so the damage overlay
			// lines up exactly over the body.
			image = new ImageChain( container.Screen, container.ChainRender.EnemySetBoss34 );
			
			image.SourceArea.Left = 0;
			image.SourceArea.Top = 320;
			image.SourceArea.Width = 128;
			image.SourceArea.Height = 64;
			image.DrawArea.Width = 128;
			image.DrawArea.Height = 64;
			image.Hotspot.X = 64;
			image.Hotspot.Y = 32;
			
			imageDamage = new ImageChain( container.Screen, container.ChainRender.EnemySetBoss34Damage );
			
			imageDamage.SourceArea.Left = 0;
			imageDamage.SourceArea.Top = 320;
			imageDamage.SourceArea.Width = 128;
			imageDamage.SourceArea.Height = 64;
			imageDamage.DrawArea.Width = 128;
			imageDamage.DrawArea.Height = 64;
			imageDamage.Hotspot.X = 64;
			imageDamage.Hotspot.Y = 32;
			
			heavyWaitForShock = 0.95f;
			
			hp = hpMax = 700;
			
			statusCounter = new LimitCounter();
			statusCounter.Start();
			
			isDrop = false;
			dropCounter = new LimitCounter();
			explodeCounter = new LimitCounter();
			
			shockX = 0;
			
		}
		
		public override void Draw( int frame, StageEnvironment environment ) {
			// Once dead, the body is darkened: each channel is at most 100, scaled by the
			// environment's light values.
			if( !IsAlive ) {
				image.Color.Red = (int)(100 * environment.BlueLight.Value);
				image.Color.Green = (int)(100 * environment.GreenLight.Value);
				image.Color.Blue = (int)(100 * environment.BlueLight.Value);
			}
			float angle = image.Rotate;
			image.Frame.Index = 0;
			image.Draw( X + shockX, Y);
			
			if( !damageLimitCount.IsFinish ) {
				// The counter's ratio (0..1) becomes alpha 0..255, so the overlay fades with the
				// damage counter.
				imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);
				imageDamage.Draw( X + shockX, Y);
			}
			
			foreach( Enemy enemy in childEnemys ) {
				enemy.Draw( frame, environment );
			}
			
		}
		
		public void PositionUpdate(  ) {
			X = bar.EndX;
			Y = bar.EndY;
		}
		
		
		
		public override void Update( int frame, StageEnvironment environment ) {
			base.Update( frame, environment );
			
			
			// The sideways shake loses a fifth each frame, e.g. 10, then 8, then 6.4.
			shockX *= 0.8f;
			
			
			if( isDrop ) {
				X += dropMoveX;
				Y += dropMoveY;
				// Gravity of 0.8 per frame: a start speed of -10 (from Drop) keeps it rising for
				// about 12 frames before it falls.
				dropMoveY += 0.8f;
				Rotate += dropMoveRotate * (1- dropCounter.Ratio );
				
				if( !dropCounter.IsFinish ) {
					dropCounter.Update();
					
					if( gameContainer.Random.Get( 0, 30 ) == 0 ) {
						burnCounter.Start( 30 );
						stageListener.CreateEffect(  new BreakExplodeEffect( gameContainer, X, Y, 10, gameContainer.Random.Get( 300, 1000 )/100.0f ) );
						gameContainer.Resouce.SoundExplosion.Play();
					}
					
					// This is checked straight after Update, so the final blast and IsFinish come
					// on the frame the 90-frame fall ends, and only once.
					if( dropCounter.IsFinish ) {
						stageListener.CreateEffect( new BreakExplodeEffect( gameContainer, X, Y, 10, gameContainer.Random.Get( 300, 1000 )/100.0f ) );
						gameContainer.Resouce.SoundExplosion.Play();
						IsFinish = true;
					}
				}
			} else {
				if( IsAlive ) {
					
					if( player.IsAlive ) {
						// A hit needs the player at least 15 to the left of this point and within
						// range 100 of it, and the bar must allow hits.
						if( bar.IsCanPlayerHit && player.X + 15 < X && CollisionCheck.Renge( player.X, player.Y, X, Y, 100 ) ){
							player.Damage( 70 );
							bar.HummmerUp();	
						}	
					}
					
				}
				
				if( !destroyedCounter.IsFinish ) {
					destroyedRotate += 0.003f;
					Y += ( destroyedCounter.Count - destroyedCounter.Count ) / 20f;
					image.Rotate = image.Rotate + destroyedRotate;
				}
				
			}
			
			
			// While the bar's shock wait is above zero, the damage overlay flickers at random.
			if( IsAlive && bar.ShockWaitCounter > 0 &&gameContainer.Random.Get( 0, 10 ) == 0 ) damageLimitCount.Start();
			
			if( !IsAlive && burnCounter.IsFinish ) {
				if( gameContainer.Random.Get( 0, 30 ) == 0 ) burnCounter.Start( gameContainer.Random.Get( 5, 10 ) );
			}
	
			// 爆風の移動
			X += ShockPowerX;
			Y += ShockPowerY;
			
			// Rotation follows the bar, turned a quarter turn (pi/2).
			Rotate = bar.Rotate + (float)Math.PI / 2;
			
			//　部分爆破
			explodeCounter.Update();
			// For the 100 frames after Destroyed, bursts appear at random, up to 100 to the left
			// and 30 above or below.
			if( !explodeCounter.IsFinish && gameContainer.Random.Get( 0, 10 ) == 0  ) {
				gameContainer.Resouce.SoundExplosion.Play();
				float ex = gameContainer.Random.Get( -100, 0 ) + X;
				float ey = gameContainer.Random.Get( -30, 30 ) + Y;
				for( int count = 0; count < gameContainer.Random.Get( 3, 6 ); count++ ) {
					stageListener.CreateEffect( new BreakMiniExplodeEffect( gameContainer, ex, ey, gameContainer.Random.Get( 300, 1000 )/100.0f ) );	
				}
			}
		}
		
		protected override float LifeDrawPointX{
			get{ return X; }
		}
		protected override float LifeDrawPointY{
			get{ return Y; }
		}
		
		
		public override void Unload( ) {
			// ドローンはロードもアンロードも行わない
		}
		
		
		public override void Destroyed( ) {
			explodeCounter.Start( 100 );
		}
		
		
		public void Drop( ) {
			dropCounter.Start( 90 );
			// Sideways speed is -8 to 5 per frame, so most drops lean left; upward speed is -10 to
			// -5.
			dropMoveX = gameContainer.Random.Get( -80, 50 ) / 10f;
			dropMoveY = gameContainer.Random.Get( -100, -50 )/ 10f;
			dropMoveRotate = gameContainer.Random.Get( -10, 10 )/ 100f;
			isDrop = true;
		}
		
		/// <summary>
		/// ダメージを受けたらBarが震える
		/// </summary>
		/// <param name="damage"></param>
		public override void Damage( float damage ) {
			// The bar is shaken before the base class applies the damage.
			bar.HummerDamageShock( damage );
			base.Damage( damage );
		}
	}
}
