/*
 * Drives a ball that hangs off a boss at a fixed radius and fires an anti-missile unit. While
 * alive, it swings its angle back and forth inside a one-radian band and sometimes triggers its
 * AntiMissileUnit. After Destroyed, it throws random small explosions for a while. After Drop, it
 * tumbles under gravity, bursts into flames now and then, and finally sets IsFinish.
 * PositionUpdate places X and Y from a center point and the current Rotate, so the Update swing
 * moves the ball along a circle around that center.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Effect;
using IrisiumApp.Enemy.Weapon;
using IrisiumApp.Player;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Stage;

namespace IrisiumApp.Enemy
{
	/// <summary>
	/// Enemy ball whose position, swing and fall all hang on the shared Rotate value: Update
	/// changes it and PositionUpdate reads it.
	/// </summary>
	public class EnemyB04_AntiMissileBall : EnemyLittleFlyer
	{
		private ImageChain image;
		private ImageChain imageDamage;
		private float destroyedRotate;
		/// <summary>
		/// Started in the constructor and never restarted in this class.
		/// </summary>
		private LimitCounter statusCounter;
		
		private LimitCounter dropCounter;
		private float dropMoveY;
		private float dropMoveX;
		private  float dropMoveRotate;
		private  bool isDrop;
		/// <summary>
		/// Horizontal draw offset; Update shrinks it by 20% each frame.
		/// </summary>
		private float shockX;
		/// <summary>
		/// 爆発中に誘爆させるカウンター
		/// </summary>
		private LimitCounter explodeCounter;
		
		private AntiMissileUnit antiMissileUnit;
		
		private LimitCounter fireingCounter;
		
		private RocketBulletManager missiles;
		
		private RotateCourse couse;
		private LimitCounter rotateCounter;
		/// <summary>
		/// Upper bound of the swing band, in radians; the lower bound is baseAngle - 1, so the band
		/// is [-3, -2].
		/// </summary>
		private float baseAngle;
		
		public override ScoreType ScoreType { get{ return ScoreType.Score_500; } }
		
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
		
		private float rotate;
		public override float Rotate {
			get{
				return rotate;
			}
			protected set{
				rotate = value;
			}
		}
		
		public EnemyB04_AntiMissileBall( GameContainer container, IStageListener listener, Player.Player player, RocketBulletManager missiles ) : base( container, listener, player ) {
			

			// Normal and damage sprites use the same 32x32 cell with the hotspot at the center, so
			// the damage flash lies exactly over the base image.
			image = new ImageChain( container.Screen, container.ChainRender.EnemySetBoss34 );
			
			image.SourceArea.Left = 128;
			image.SourceArea.Top = 320;
			image.SourceArea.Width = 32;
			image.SourceArea.Height = 32;
			image.DrawArea.Width = 32;
			image.DrawArea.Height = 32;
			image.Hotspot.X = 16;
			image.Hotspot.Y = 16;
			
			
			imageDamage = new ImageChain( container.Screen, container.ChainRender.EnemySetBoss34Damage );
			
			imageDamage.SourceArea.Left = 128;
			imageDamage.SourceArea.Top = 320;
			imageDamage.SourceArea.Width = 32;
			imageDamage.SourceArea.Height = 32;
			imageDamage.DrawArea.Width = 32;
			imageDamage.DrawArea.Height = 32;
			imageDamage.Hotspot.X = 16;
			imageDamage.Hotspot.Y = 16;
			
			heavyWaitForShock = 0.95f;
			
			// Hard gets 250 HP and every other level gets 150.
			if( container.Option.Data.GameLevel == OptionManager.GameLevel_Hard ) {
				hpMax = hp = 250;
			} else {
				hpMax = hp = 150;
			}

			statusCounter = new LimitCounter();
			statusCounter.Start();
			
			isDrop = false;
			dropCounter = new LimitCounter();
			explodeCounter = new LimitCounter();
			
			shockX = 0;
			
			this.missiles = missiles;
			
			fireingCounter = new LimitCounter();
			
			antiMissileUnit =  new AntiMissileUnit( container, this, stageListener, missiles );
			rotateCounter = new LimitCounter();
			couse = RotateCourse.ToPlus;
			
			baseAngle = -2;
		}
		
		public override void Draw( int frame, StageEnvironment environment ) {
			// Adds a quarter turn to the angle, so the sprite is drawn turned 90 degrees from the
			// travel direction.
			image.Rotate = Rotate + (float)Math.PI /2;
			imageDamage.Rotate = Rotate + (float)Math.PI /2;
			if( !IsAlive ) {
				// Only a dead ball is re-tinted by the stage light, at a 100/255 scale.
				image.Color.Red = (int)(100 * environment.BlueLight.Value);
				image.Color.Green = (int)(100 * environment.GreenLight.Value);
				image.Color.Blue = (int)(100 * environment.BlueLight.Value);
			}
			float angle = image.Rotate;
			image.Frame.Index = 0;
			image.Draw( X + shockX, Y);
			
			if( !damageLimitCount.IsFinish ) {
				// The damage overlay fades with damageLimitCount.Ratio and is drawn only until
				// that counter finishes.
				imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);
				imageDamage.Draw( X + shockX, Y);
			}
			
			foreach( Enemy enemy in childEnemys ) {
				enemy.Draw( frame, environment );
			}
			
		}
		
		/// <summary>
		/// Puts the ball 130 units from (x, y) along Rotate; e.g. Rotate -2 gives about (x - 54, y
		/// - 118).
		/// </summary>
		public void PositionUpdate( float x, float y ) {
			X = x + (float)Math.Cos( Rotate ) * 130;
			Y = y + (float)Math.Sin( Rotate ) * 130;
		}
		
		public void Fire( ) {
			// Only a live ball starts the firing counter, with a random 10 to 30 frames.
			if( IsAlive ) fireingCounter.Start( gameContainer.Random.Get( 10, 30 ) );
		}
		
		// 回転用の分類
		private enum RotateCourse {
			ToPlus,
			ToMinus,
			Stop,
			
		}
		
		
		public override void Update( int frame, StageEnvironment environment ) {
			base.Update( frame, environment );
			fireingCounter.Update();
			
			shockX *= 0.8f;
			
			
			// In a drop, the ball keeps its launch velocity, gains 0.8 downward speed each frame,
			// and spins by an amount scaled by 1 - dropCounter.Ratio.
			if( isDrop ) {
				X += dropMoveX;
				Y += dropMoveY;
				dropMoveY += 0.8f;
				Rotate += dropMoveRotate * (1- dropCounter.Ratio );
				
				if( !dropCounter.IsFinish ) {
					dropCounter.Update();
					
					// While it falls, a random roll sometimes restarts burning and adds an
					// explosion.
					if( gameContainer.Random.Get( 0, 30 ) == 0 ) {
						burnCounter.Start( 30 );
						stageListener.CreateEffect(  new BreakExplodeEffect( gameContainer, X, Y, 10, gameContainer.Random.Get( 300, 1000 )/100.0f ) );
						gameContainer.Resouce.SoundExplosion.Play();
					}
					
					// When the 90-frame drop ends, one last explosion plays and IsFinish removes
					// the enemy.
					if( dropCounter.IsFinish ) {
						stageListener.CreateEffect( new BreakExplodeEffect( gameContainer, X, Y, 10, gameContainer.Random.Get( 300, 1000 )/100.0f ) );
						gameContainer.Resouce.SoundExplosion.Play();
						IsFinish = true;
					}
				}
			} else {
				if( !destroyedCounter.IsFinish ) {
					destroyedRotate += 0.003f;
					Y += ( destroyedCounter.Count - destroyedCounter.Count ) / 20f;
					image.Rotate = image.Rotate + destroyedRotate;
				}
				if( IsAlive ) {
					rotateCounter.Update();
					// Rotate starts at 0, above baseAngle, so the first moving step clamps it to
					// -2 and turns the course to ToMinus.
					if( !rotateCounter.IsFinish && couse != RotateCourse.Stop ){
						
						if( couse == RotateCourse.ToPlus ) Rotate += 0.07f * rotateCounter.Ratio;
						else if( couse == RotateCourse.ToMinus ) Rotate -= 0.07f * rotateCounter.Ratio;
						
						// Hitting either edge of the band clamps the angle and reverses the
						// course.
						if( Rotate < baseAngle - 1 ) {
							Rotate = baseAngle - 1;
							couse = RotateCourse.ToPlus;
						}
						if( Rotate > baseAngle ) {
							Rotate = baseAngle;
							couse = RotateCourse.ToMinus;
						}
					} else {
						// When the counter runs out, the direction flips and a new swing of 5 to
						// 60 frames begins.
						if( couse == RotateCourse.ToPlus ) couse = RotateCourse.ToMinus;
						else if( couse == RotateCourse.ToMinus ) couse = RotateCourse.ToPlus;
						rotateCounter.Start( gameContainer.Random.Get( 5, 60 ) );
					}
					
					// Triggers the unit only when Random.Get(0, 3) returns 0.
					if( gameContainer.Random.Get( 0, 3 ) == 0 ) antiMissileUnit.Fire();
					
				}
				
			}
			
			
			
			// A dead ball keeps starting short burns of 5 to 10 frames at random.
			if( !IsAlive && burnCounter.IsFinish ) {
				if( gameContainer.Random.Get( 0, 30 ) == 0 ) burnCounter.Start( gameContainer.Random.Get( 5, 10 ) );
			}
	
			// 爆風の移動
			X += ShockPowerX;
			Y += ShockPowerY;
			
			
			
			explodeCounter.Update();
			// Each explosion burst sits up to 100 units behind and 30 units above or below the
			// ball; the loop limit calls Random.Get on each check, so the number of mini
			// explosions changes with each draw.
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
		
		/// <summary>
		/// Only starts the 100-frame explosion counter; the explosions come from Update.
		/// </summary>
		public override void Destroyed( ) {
			explodeCounter.Start( 100 );
		}
		
		
		/// <summary>
		/// Launch velocity: X in -8..5 and Y in -10..-5, so the ball first rises before gravity
		/// pulls it down; spin is in -0.1..0.1.
		/// </summary>
		public void Drop( ) {
			dropCounter.Start( 90 );
			dropMoveX = gameContainer.Random.Get( -80, 50 ) / 10f;
			dropMoveY = gameContainer.Random.Get( -100, -50 )/ 10f;
			dropMoveRotate = gameContainer.Random.Get( -10, 10 )/ 100f;
			isDrop = true;
		}
	}
	

	
}
