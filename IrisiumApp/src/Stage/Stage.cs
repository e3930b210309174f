/*
 * Runs one play area of a shooter. It owns the player, the enemy and enemy-bullet lists, the
 * player bullet managers and the effect managers, and each frame it steps them all, then draws
 * them. StartArea resets the score and combo and loads the area's first mission handler. Update
 * calls that handler every frame with its own frame counter, and moves to the next entry of the
 * area's missionProcessList when it returns Finish. Update also tests player bullets against
 * enemies, enemy bullets and the ground, drops finished objects, and raises the no-ammo game over.
 * Other objects call back in through the Create methods, AddScore and the PlayerControl methods.
 */
using Sce.PlayStation.Core;
using IrisiumApp.Container;
using IrisiumApp.Effect;
using IrisiumApp.Enemy;
using IrisiumApp.Enemy.Bullet;
using IrisiumApp.Player;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Player.ui;
using IrisiumApp.Player.Weapon.Button;
using ButtonManager = IrisiumApp.Player.Weapon.Button.ButtonManager;
using IrisiumApp.Scene;
using IrisiumApp.Stage.Area;
using IrisiumApp.Stage.View;
using Irisium;
using System.Collections.Generic;

namespace IrisiumApp.Stage {

	/// <summary>
	/// The constructor passes this instance to Player and RocketBulletManager, so they can call
	/// back in, for example to spawn bullets and effects or add score.
	/// </summary>
	public class Stage : IStageListener {

		protected GameContainer container;

		private MachinegunBulletManager machinegunBulletManager;		
		private ShotgunBulletManager shotgunBulletManager;
		/// <summary>
		/// Despite its name, this one manager shows the spark for every machinegun and shotgun hit:
		/// on enemies, on enemy bullets and on the ground.
		/// </summary>
		private MachinegunBulletHitEffectManager rifleBulletHitEffectManager;
		private FireEffectManager fireEffectManager;
		private SmokeEffectManager smokeEffectManager;
		/// <summary>
		/// The rifle trail, started by RifleBulletHitCheck with a length that depends on how far
		/// the shot got.
		/// </summary>
		private RifleBulletFireEffect rifleBulletEffect;
		private EnemyBulletCollection enemyBullets;
		private ButtonManager buttonManager;
		private UiShieldPanel uiSheidlPanel;
		private PadControl padControl;

		/// <summary>
		/// Index of the next mission to load. MissionLoad reads it and it is then post-incremented,
		/// so after StartArea it is 1.
		/// </summary>
		private int missionId;

		/// <summary>
		/// A mission step gets the number of frames since that mission began (0 on its first call)
		/// and the scene status. Returning Finish makes Update load the next mission.
		/// </summary>
		public delegate MissionProcessResult MissionProcessHandler(int missionFrameCounter, ScenePlay.Status status);

		public enum MissionProcessResult {

			Contine,
			Finish

		}

		/// <summary>
		/// Null before StartArea, and also once the area's mission list is used up; while null,
		/// Update runs no mission logic.
		/// </summary>
		private MissionProcessHandler missionProcessHandler;
		private int missionProcessFrameCounter;

		private EffectCollection effects;
		private EffectScoreManager scoreEffects;

		private IArea currentArea;

		/// <summary>
		/// Used to report a game over when the player runs out of ammo.
		/// </summary>
		private IScenePlayListener scenePlay;

		public Player.Player Player { get; private set; }

		public RocketBulletManager RocketBulletManager { get; private set; }

		protected EnemyCollection Enemys { get; private set; }

		/// <summary>
		/// Recomputed partway through each Update as the number of live enemies. The no-ammo check
		/// runs earlier in Update, so it sees the count from the previous frame.
		/// </summary>
		public int EnemysCount { get; private set; }

		/// <summary>
		/// Reads currentArea, which stays null until StartArea, so this needs an area to have been
		/// started.
		/// </summary>
		public int AreaTargetClearTime{ 
			get{ 
				return currentArea.ClearTargetTime;
			}
		}

		private int comboCount;
		private int comboBonus;
		/// <summary>
		/// Counts down the combo window. addCombo restarts it at 150 frames on every score.
		/// </summary>
		private LimitCounter comoboTimeCounter;

		/// <summary>
		/// True while the combo window from the latest score is still running.
		/// </summary>
		public bool ComboActive{

			get{ 

				return !this.comoboTimeCounter.IsFinish;

			}
		}

		public ViewManager View { get; private set; }

		/// <summary>
		/// Updated only when a combo window runs out, and only if that combo beat the record.
		/// </summary>
		public int MaxCombo { get; private set; }

		public int AreaScore { get; private set; }

		public int PlayerShiledHp{ 
			get{ 
				return Player.ShiledHp;
			}
		}

		/// <summary>
		/// The order of construction matters: Enemys must exist before Player, which takes it, and
		/// Player before ButtonManager, which takes the player. No area is active until StartArea.
		/// </summary>
		public Stage(GameContainer container, IScenePlayListener scenePlay) {

			this.container = container;
			this.scenePlay = scenePlay;

			this.missionId = 0;
			this.missionProcessFrameCounter = 0;
			this.missionProcessHandler = null;
			this.missionProcessFrameCounter = 0;

			this.Enemys = new EnemyCollection();


			uiSheidlPanel = new UiShieldPanel( this.container );

			this.Player = new Player.Player( this.container, this,  this.Enemys , scenePlay );

			this.machinegunBulletManager = new MachinegunBulletManager( this.container );
			this.shotgunBulletManager = new ShotgunBulletManager( this.container );
			this.RocketBulletManager = new RocketBulletManager( this.container , this );

			this.fireEffectManager = new FireEffectManager( this.container );
			this.smokeEffectManager = new SmokeEffectManager( this.container );

			this.rifleBulletHitEffectManager = new MachinegunBulletHitEffectManager( this.container );
			this.rifleBulletEffect = new RifleBulletFireEffect( this.container );
			this.buttonManager = new ButtonManager( this.container , this.Player );

			this.effects = new EffectCollection();

			this.enemyBullets = new EnemyBulletCollection();

			this.scoreEffects = new EffectScoreManager( );


			this.View = new ViewManager(  container );

			comoboTimeCounter = new LimitCounter();

			this.currentArea = null;

			padControl = new PadControl( this.container );

		}


		/// <summary>
		/// Releases the resources of every enemy, enemy bullet, effect, bullet manager, view and UI
		/// part. The lists themselves are not emptied here.
		/// </summary>
		public void Unload(){

			for( int counter = 0; counter < Enemys.Count; counter++ )
				Enemys[ counter ].Unload();

			for( int counter = enemyBullets.Count - 1; counter >= 0; counter-- )
				enemyBullets[ counter ].Unload();

			MachinegunBulletHitEffect[] rifleBulletsHitEffects = rifleBulletHitEffectManager.Items;

			foreach( var item in rifleBulletsHitEffects )
				item.Unload();

			FireEffect[] fireEffects = fireEffectManager.Items;

			foreach( var item in fireEffects )
				item.Unload();

			smokeEffectManager.Unload();
			buttonManager.Unload();

			for( int counter = Enemys.Count - 1; counter >= 0; counter-- )
				Enemys[ counter ].Unload();

			for( int counter = effects.Count - 1; counter >= 0; counter-- )
				effects[ counter ].Unload();

			machinegunBulletManager.Unload();
			shotgunBulletManager.Unload();
			rifleBulletHitEffectManager.Unload();
			RocketBulletManager.Unload();
			fireEffectManager.Unload();

			smokeEffectManager.Unload();

			rifleBulletEffect.Unload();

			this.View.Unload();
			this.Player.Unload();
			uiSheidlPanel.Unload();
			this.scoreEffects.Unload();
			padControl.Unload();

		}

		/// <summary>
		/// Resets per-area state and loads mission 0. missionId is set to 0, then MissionLoad(0)
		/// runs and missionId becomes 1, so the next Finish loads mission 1.
		/// </summary>
		public void StartArea( IArea area ){

			this.currentArea = area;

			this.missionProcessFrameCounter = 0;
			this.missionId = 0;
			this.missionProcessHandler = MissionLoad( missionId++ );

			this.comboBonus = 0;
			this.comboCount = 0;
			MaxCombo = 0;

			AreaScore = 0;

		}

		/// <summary>
		/// Needs StartArea first, because it calls into currentArea.
		/// </summary>
		public void AreaViewInitalize(){ 
			currentArea.Initalize();
		}

		public void CreateEnemy( Enemy.Enemy enemy ){ 

			Enemys.Add( enemy );

		}

		public void CreateEnemyBullet( EnemyBullet bullet ) {

			enemyBullets.Add( bullet );

		}



		/// <summary>
		/// Maps a mission index to a handler. It returns null when there is no area or the index is
		/// past the end. For example, with a list of length 3, indices 0 to 2 return handlers and 3
		/// returns null, which ends mission processing for the area.
		/// </summary>
		protected virtual MissionProcessHandler MissionLoad( int missionId ){
			
			if( currentArea == null ) return null;

			if( currentArea.missionProcessList.Length <= missionId )
				return null;

			return currentArea.missionProcessList[ missionId ];
		}

		/// <summary>
		/// Runs one frame in a fixed order. The input pad and the view go first. Then come the
		/// game-over checks, the combo timer, the mission step, the player and the bullets, then
		/// hit tests, ground tests and effects. Removals come last, after every hit test.
		/// </summary>
		public virtual void Update( int frame ,  ScenePlay.Status status ) {

			padControl.Update( frame , Player.CurrentWeapon 
				, Enemys
				);
			View.Update(  frame );

			bool isGameOver = false;

			// Either game-over status freezes mission progress below. The rest of the world keeps
			// updating.
			if(
				status == ScenePlay.Status.GameOverForNoAmmo
				||
				status == ScenePlay.Status.GameOverForShieldBreak
				) isGameOver = true;

			// Declares a no-ammo loss only when all of these hold: the player has no ammo, no
			// machinegun, shotgun or rocket bullet is still active (one in flight could still kill
			// an enemy), and at least one enemy was alive last frame.
			if( !isGameOver && (Player.TotalAmmo <= 0 )){

				if( machinegunBulletManager.ActiveCount == 0
				&& shotgunBulletManager.ActiveCount == 0
				&& RocketBulletManager.ActiveCount == 0
						&& EnemysCount > 0 ) scenePlay.GameOverForNoAmmo();

			}

			// When the window runs out on this very frame, the finished combo is checked against
			// MaxCombo and the count drops to 0. For example, 4 scores each within 150 frames of
			// the last give comboCount 4, and MaxCombo becomes 4 if it was lower.
			if( !this.comoboTimeCounter.IsFinish ){

				this.comoboTimeCounter.Update();

				if( this.comoboTimeCounter.IsFinish ){

					if( MaxCombo < this.comboCount ) MaxCombo = this.comboCount;

					this.comboCount = 0;

				}

			}

			if( !isGameOver ){

				// The frame counter is passed and then incremented, so a mission sees 0, 1, 2 and
				// so on. On Finish, the next handler is loaded and the counter restarts at 0.
				if( missionProcessHandler != null && missionProcessHandler( missionProcessFrameCounter++ , status ) == MissionProcessResult.Finish ){

					this.missionProcessHandler = MissionLoad( missionId++ );
					this.missionProcessFrameCounter = 0;

				}

			}

			scoreEffects.Update( frame );

			Player.Update( frame , View.Environment , status , padControl );

			machinegunBulletManager.Update( frame );
			shotgunBulletManager.Update( frame );
			RocketBulletManager.Update( frame , View.Environment );
			rifleBulletHitEffectManager.Update( frame , View.Environment );
			rifleBulletEffect.Update( frame , View.Environment );

			// Enemys

			EnemysCount = 0;
		
			// Every enemy is tested against every item in each player bullet array. Machinegun and
			// shotgun hits start a spark at the bullet's position. Rocket hits start none here.
			for( int counter = 0; counter < Enemys.Count; counter++ ){ 

				Enemy.Enemy enemy = Enemys[ counter ];

				MachinegunBullet[] bullets = machinegunBulletManager.Items;

				for( int counter2 = 0; counter2 < bullets.Length; counter2++ ){

					MachinegunBullet bullet = bullets[ counter2 ];

					if( enemy.HitMachinegunBulletCheck( frame ,  bullet ) ) rifleBulletHitEffectManager.Start( bullet.X , bullet.Y , bullet.Rotate );

				}

				ShotgunBullet[] shotgunBullets = shotgunBulletManager.Items;

				for( int counter2 = 0; counter2 < shotgunBullets.Length; counter2++ ){

					ShotgunBullet bullet = shotgunBullets[ counter2 ];

					if( enemy.HitShotgunBulletCheck( frame ,  bullet ) ) rifleBulletHitEffectManager.Start( bullet.X , bullet.Y , bullet.Rotate );


				}

				RocketBullet[] rocketBullets = RocketBulletManager.Items;

				for( int counter2 = 0; counter2 < rocketBullets.Length; counter2++ ){

					RocketBullet bullet = rocketBullets[ counter2 ];

					enemy.HitRocketBulletCheck( frame ,  bullet );


				}


				// The enemy moves only after this frame's hits have been applied to it.
				enemy.Update( frame , View.Environment );

				if( enemy.IsAlive ) EnemysCount++;

			}

			// Walks from the end, so removing the current bullet does not change the index of any
			// bullet still to be visited.
			for( int counter = enemyBullets.Count - 1; counter >= 0; counter-- ){
				
				EnemyBullet enemyBullet = enemyBullets[ counter ];

				enemyBullet.Update( frame );

				MachinegunBullet[] bullets = machinegunBulletManager.Items;

				for( int counter2 = 0; counter2 < bullets.Length; counter2++ ){

					MachinegunBullet bullet = bullets[ counter2 ];

					// A player bullet can knock an enemy bullet away. That shows a spark and plays
					// the flick sound.
					if( enemyBullet.HitMachinegunBulletCheck( frame ,  bullet ) ){
						rifleBulletHitEffectManager.Start( bullet.X , bullet.Y , bullet.Rotate );
						container.Resouce.SoundFlickEnemyBullet.Play();
					}

				}

				ShotgunBullet[] shotgunBullets = shotgunBulletManager.Items;

				for( int counter2 = 0; counter2 < shotgunBullets.Length; counter2++ ){

					ShotgunBullet bullet = shotgunBullets[ counter2 ];

					if( enemyBullet.HitShotgunBulletCheck( frame ,  bullet ) ){
						rifleBulletHitEffectManager.Start( bullet.X , bullet.Y , bullet.Rotate );
						container.Resouce.SoundFlickEnemyBullet.Play();
					}

				}

				RocketBullet[] rocketBullets = RocketBulletManager.Items;

				for( int counter2 = 0; counter2 < rocketBullets.Length; counter2++ ){

					RocketBullet bullet = rocketBullets[ counter2 ];

					enemyBullet.HitRocketBulletCheck( frame ,  bullet );

				}

				enemyBullet.HitPlayerCheck( Player );

				// A finished enemy bullet is unloaded and dropped in the same frame, after its
				// player-hit test.
				if( enemyBullet.IsFinished ){ 
					enemyBullet.Unload();
					enemyBullets.Remove( enemyBullet );
				}

			}

			// Ground checks run only when the environment has a ground. Sparks are placed at
			// GrandY rather than at the bullet's own Y.
			if( View.Environment.IsGrand ){ 

				MachinegunBullet[] bullets = machinegunBulletManager.Items;

				for( int counter = 0; counter < bullets.Length; counter++ ){

					MachinegunBullet bullet = bullets[ counter ];

					if( bullet.IsActive == false )
						continue;

					if( bullet.IsHitGrand( View.Environment ) ){ 
						bullet.Finish();
						rifleBulletHitEffectManager.Start( bullet.X , this.View.Environment.GrandY , bullet.Rotate );
					}

				}

				ShotgunBullet[] shotgunBullets = shotgunBulletManager.Items;

				for( int counter = 0; counter < shotgunBullets.Length; counter++ ){

					ShotgunBullet bullet = shotgunBullets[ counter ];

					if( bullet.IsActive == false )
						continue;

					if( bullet.IsHitGrand( View.Environment ) ){ 
						bullet.Finish();
						rifleBulletHitEffectManager.Start( bullet.X ,this.View.Environment.GrandY , bullet.Rotate );
					}

				}

				RocketBullet[] rocketBullets = RocketBulletManager.Items;

				for( int counter = 0; counter < rocketBullets.Length; counter++ ){

					RocketBullet bullet = rocketBullets[ counter ];

					if( bullet.IsActive == false )
						continue;

					// Only rockets in Lost or Fire mode explode on the ground. Other modes pass
					// through this check.
					if( bullet.Mode == RocketBullet.RocketBulletMode.Lost || bullet.Mode == RocketBullet.RocketBulletMode.Fire ){

						if( bullet.IsHitGrand( View.Environment ) ){ 
							bullet.Explode();
						}

					}

				}

			}

			// Hit effects update after this frame's Start calls, so a new spark gets its first
			// update in the frame it appears.
			MachinegunBulletHitEffect[] machinegunBulletHitEffects = rifleBulletHitEffectManager.Items;

			for( int counter = 0; counter < machinegunBulletHitEffects.Length; counter++ ){

				Effect.Effect effect = machinegunBulletHitEffects[ counter ];

				effect.Update( frame , View.Environment );

			}

			smokeEffectManager.Update( frame , View.Environment );

			buttonManager.Update( frame );

			// Finished enemies are removed only after every bullet test, and from the end, so the
			// loops above never see a list that shrinks under them.
			for( int counter = Enemys.Count - 1; counter >= 0; counter-- ){ 

				Enemy.Enemy enemy = Enemys[ counter ];

				if( enemy.IsFinish ){ 
					enemy.Unload();
					Enemys.Remove( enemy );
				}

			}

			// Loose effects from CreateEffect are updated, then unloaded and dropped once they are
			// no longer active.
			for( int counter = effects.Count - 1; counter >= 0; counter-- ){ 

				Effect.Effect effect = effects[ counter ];

				effect.Update( frame , View.Environment );

				if( effect.IsActive == false ){

					effect.Unload();
					effects.Remove( effect );

				}

			}

			FireEffect[] fireEffects = fireEffectManager.Items;

			for( int counter = 0; counter < fireEffects.Length; counter++ ){

				Effect.Effect effect = fireEffects[ counter ];

				effect.Update( frame , View.Environment );

			}

			// The shield panel shows the area score, the current combo and how much of the combo
			// window is left.
			uiSheidlPanel.Update( frame , AreaScore , comboCount , comoboTimeCounter.Ratio );

		}

		/// <summary>
		/// Draws back to front into the container's chain renderer, which is cleared first. Each
		/// object's Draw fills a batch that is flushed by the matching ChainRender Draw call that
		/// follows it.
		/// </summary>
		public virtual void Draw( int frame , ScenePlay.Status status , int areaNumber ) {
			
			container.ChainRender.Clear();

			View.DrawBackView( frame );

			Player.DrawHubBack( frame );

			// First pass: only live enemies marked as back drawers. Their batches are flushed and
			// then cleared, so the front pass below starts those batches empty.
			foreach( var item in Enemys ){
				
				if( !item.IsBackDrawer || !item.IsAlive ) continue;

				item.Draw( frame , View.Environment );
			}

			// Enemy

			container.ChainRender.EnemySetBig.Draw();
			container.ChainRender.EnemySetBig.Clear();

			container.ChainRender.EnemySetLittle.Draw();
			container.ChainRender.EnemySetLittle.Clear();
			
			container.ChainRender.EnemySetBoss1.Draw();
			container.ChainRender.EnemySetBoss1.Clear();

			container.ChainRender.EnemySetBoss2.Draw();
			container.ChainRender.EnemySetBoss2.Clear();

			container.ChainRender.EnemySetBoss34.Draw();
			container.ChainRender.EnemySetBoss34.Clear();

			container.ChainRender.EnemySetBoss5Body.Draw();
			container.ChainRender.EnemySetBoss5Body.Clear();

			container.ChainRender.EnemySetBoss5Lazer.Draw();
			container.ChainRender.EnemySetBoss5Lazer.Clear();

			// The player and its bullets sit between the back enemies and the front enemies.
			Player.Draw( frame , View.Environment );

			machinegunBulletManager.Draw( frame );

			container.ChainRender.PlayerBulletMachinegun.Draw();

			shotgunBulletManager.Draw( frame );

			container.ChainRender.PlayerBulletShotgun.Draw();

			rifleBulletEffect.Draw( frame , View.Environment );

			// Second pass: live front enemies. Their batches are flushed together with the damage,
			// boss 6 and enemy bullet charge layers.
			foreach( var item in Enemys ){
				
				if( item.IsBackDrawer || !item.IsAlive ) continue;

				item.Draw( frame , View.Environment );
			}

			// Enemy

			container.ChainRender.EnemySetBig.Draw();
			container.ChainRender.EnemySetBigDamage.Draw();

			container.ChainRender.EnemySetLittle.Draw();
			container.ChainRender.EnemySetLittleDamage.Draw();

			container.ChainRender.EnemyCrystalBall.Draw();
			container.ChainRender.EnemyCrystalBallLight.Draw();
			
			container.ChainRender.EnemySetBoss1.Draw();
			container.ChainRender.EnemySetBoss1Damage.Draw();
			
			container.ChainRender.EnemySetBoss2.Draw();
			container.ChainRender.EnemySetBoss2Damage.Draw();

			container.ChainRender.EnemySetBoss34.Draw();
			container.ChainRender.EnemySetBoss34Damage.Draw();

			container.ChainRender.EnemySetBoss5Body.Draw();
			container.ChainRender.EnemySetBoss5Lazer.Draw();

			container.ChainRender.EnemySetBoss6Dummy.Draw();
			container.ChainRender.EnemySetBoss6Core.Draw();
			container.ChainRender.EnemySetBoss6Blink.Draw();
			container.ChainRender.EnemySetBoss6Body.Draw();
			container.ChainRender.EnemySetBoss6CoreLight.Draw();
			container.ChainRender.EnemySetBoss6LazerBomb.Draw();

			container.ChainRender.EnemyBulletEnergyCharge.Draw();

			container.ChainRender.WeaponMachingunFire.Draw();

			// Enemy bullets fill their batches, which are then flushed in the three calls below.
			foreach( var item in enemyBullets ){

				item.Draw( frame , 1 , 1 , 1 );
			}

			container.ChainRender.EnemyBulletEnergy.Draw();
			container.ChainRender.EnemyBulletVulcan.Draw();
			container.ChainRender.EnemyBulletLight.Draw();
			
			MachinegunBulletHitEffect[] rifleBulletHitEffects = rifleBulletHitEffectManager.Items;

			for( int counter = 0; counter < rifleBulletHitEffects.Length; counter++ ){
				
				Effect.Effect effect = rifleBulletHitEffects[ counter ];

				effect.Draw( frame , View.Environment );

			}
				


			FireEffect[] fireEffects = fireEffectManager.Items;

			for( int counter = 0; counter < fireEffects.Length; counter++ ){

				Effect.Effect effect = fireEffects[ counter ];

				effect.Draw( frame , View.Environment );

			}

			// Effects are flushed after the enemies and bullets, so they draw on top of them.
			container.ChainRender.EffectFire.Draw();

			smokeEffectManager.Draw( frame , View.Environment );

			container.ChainRender.Smoke.Draw();

			RocketBulletManager.Draw( frame );

			container.ChainRender.PlayerBulletRocket.Draw();
			container.ChainRender.PlayerBulletRocketFire.Draw();
			container.ChainRender.PlayerBulletRocketExplode.Draw();

			foreach( var item in effects ){
				
				item.Draw( frame , View.Environment );
			}

			container.ChainRender.EffectBreakExplode.Draw();
			container.ChainRender.EffectBreakExplodeLight.Draw();
			container.ChainRender.EffectBreakMiniExplode.Draw();
			container.ChainRender.EffectBreakMiniExplodeLight.Draw();
			container.ChainRender.EffectBreakSmoke.Draw();
			container.ChainRender.EffectEjectRifleBullet.Draw();
			container.ChainRender.EffectEjectLight.Draw();
			container.ChainRender.EffectEjectShotgunBullet.Draw();
			container.ChainRender.EffectRifleSplush.Draw();
			container.ChainRender.EffectBreakCrystalParts.Draw();
			container.ChainRender.EffectBreakBarrierParts.Draw();
			container.ChainRender.EffectBreakGrandParts.Draw();
			container.ChainRender.EffectBreakGreenParts.Draw();
			container.ChainRender.EffectBreakPurpleParts.Draw();

			// The fore view covers the world. The UI drawn after it stays on top.
			View.DrawForeView( frame );

			// In area 6, once the status is Clear or After, none of the UI is drawn. In every
			// other case the buttons, pad, hub, score pop-ups and shield panel are drawn.
			if(
				( status == ScenePlay.Status.Clear
				|| status == ScenePlay.Status.After )
			 && areaNumber == 6
			){


			}else{

				this.buttonManager.DrawBack( frame );
				this.buttonManager.Draw( frame );

				container.ChainRender.ButtonPlateNumber.Draw();
				container.ChainRender.ButtonPlateSelectCircle.Draw();
				container.ChainRender.ButtonPlateInside.Draw();
				container.ChainRender.ButtonPlateOutside.Draw();
				container.ChainRender.ButtonBulletMark.Draw();
				container.ChainRender.ButtonWeaponMark.Draw();
				container.ChainRender.ButtonPlateSelectLight.Draw();

				padControl.Draw();

				Player.DrawHub( frame);
				container.ChainRender.HubCursorSquare.Draw();

				scoreEffects.Draw( frame );
				container.ChainRender.EffectScore.Draw();

				uiSheidlPanel.Draw( frame );
				container.ChainRender.ButtonNumber.Draw();

			}

		}

		/// <summary>
		/// The Create methods only pass requests on to the manager or list that owns each object,
		/// which then updates and draws it in later frames.
		/// </summary>
		public void CreateMachineGunBullet( float x , float y , float rotate ){ 

			machinegunBulletManager.Start( x , y , rotate );

		}

		public void CreateShotgunBullet( float x , float y , float rotate ){ 

			shotgunBulletManager.Start( x , y , rotate );

		}

		public void CreateRocketBullet( float x , float y , float rotate ,  Enemy.Enemy target ){ 

			RocketBulletManager.Start( x , y , rotate , target );

		}

		public void CreateFireEffect( float x , float y , float rotate ){ 

			fireEffectManager.Start( x , y , rotate );

		}

		public void CreateSmokeAEffect( float x , float y , float rotate , bool isInfluenceStageSpeed ){ 
			smokeEffectManager.Start( x , y , rotate , isInfluenceStageSpeed );
		}

		public void CreateEffect( Effect.Effect effect ){ 
			
			effects.Add( effect );
		}

		/// <summary>
		/// Casts a hitscan shot in steps of 20 units along rotate, for at most 50 steps. The shot
		/// has a budget of 50 that is passed to each enemy in turn and comes back reduced. ex and
		/// ey keep the start point, because x and y move along the ray.
		/// </summary>
		public void RifleBulletHitCheck( float x , float y , float rotate , bool isBerserker  ){ 

			float ex = x;
			float ey = y;

			int areaHp = 50;

			int damageCount = 0;

			for( int counter = 0; counter < 50; counter++ ){

				foreach( var enemy in Enemys ){
					
					// Breaking here stops the remaining enemies at this point from being hit once
					// the budget is spent.
					areaHp = enemy.HitRifleBulletCheck( x , y , rotate , areaHp );

					if( areaHp <= 0 ){

						break;
					}
				}

				if( areaHp <= 0 ){

					break;
				}

				x += (float)Math.Cos( rotate ) * 20;
				y += (float)Math.Sin( rotate ) * 20;

				// Counts only the steps that finished with budget left. If the budget runs out on
				// step 7, damageCount is 7 and the trail is 140 long. If it never runs out, the
				// trail is 50 × 20 = 1000.
				damageCount++;

			}


			rifleBulletEffect.Start( ex , ey , rotate , damageCount * 20 , isBerserker );

		}

		/// <summary>
		/// A shock hit also calls the button manager's Damage. A plain hit only updates the shield
		/// panel.
		/// </summary>
		public void PlayerDamage( float hp , bool shock ){
			
			uiSheidlPanel.Damage( hp , shock );

			if( shock )
				this.buttonManager.Damage();
		}

		/// <summary>
		/// Restores the player and the panel together, so the panel matches the player's HP.
		/// </summary>
		public void PlayerHpRecover(){

			Player.HpRecover();

			uiSheidlPanel.HpRecover();

		}

		/// <summary>
		/// The buttons and the shield panel slide in together. PlayerControlOut reverses this.
		/// </summary>
		public void PlayerControlIn(){
			
			this.buttonManager.SetStatus( Button.Status.In );

			this.uiSheidlPanel.SetStatus( UiShieldPanel.Status.In );

		}

		public void PlayerControlOut(){
			this.buttonManager.SetStatus( Button.Status.Out );

			this.uiSheidlPanel.SetStatus( UiShieldPanel.Status.Out );

		}

		/// <summary>
		/// Berserker changes only the shield panel. Ending it returns the panel to Active.
		/// </summary>
		public void PlayerControlBerserkerStart(){

			this.uiSheidlPanel.SetStatus( UiShieldPanel.Status.Berserker );

		}

		public void PlayerControlBerserkerEnd(){

			this.uiSheidlPanel.SetStatus( UiShieldPanel.Status.Active );

		}

		/// <summary>
		/// The multiplier comes from the combo count before this score is added. One pop-up is
		/// spawned for each of enemy.ScoreCount, and each adds base × up, truncated. For example,
		/// Score_100 with ScoreCount 3 and up 1.5 adds 150 three times, for 450 in all. The pop-ups
		/// wait 0, 5 and 10 frames and rise 0, 10 and 20 units.
		/// </summary>
		public void AddScore( ScoreType score , Enemy.Enemy enemy ){

			float up = GameContainer.ConvertScoreUpRatioForCombo( this.comboCount );

			for( int counter = 0; counter < enemy.ScoreCount; counter++  ){

				int countWaitFrame = counter * 5;
				float x = enemy.X;
				float y = enemy.Y - ( counter * 10 );

				// Pop-ups after the first are scattered sideways, with a spread that grows with
				// their index.
				if( counter > 0 ){
					x += container.Random.Get( -10 , 10 ) * counter;
				}

				switch( score ){
					
				// None adds neither a pop-up nor points, but the combo still goes up below.
				case ScoreType.None:

					break;

				case ScoreType.Score_10:
					scoreEffects.Add( new EffectScore( container , 1  , x , y , countWaitFrame ) );
					AreaScore += (int)( 10 * up );
					break;

				case ScoreType.Score_50:
					scoreEffects.Add( new EffectScore( container , 2  , x , y , countWaitFrame ) );
					AreaScore += (int)( 50 * up );
					break;

				case ScoreType.Score_100:
					scoreEffects.Add( new EffectScore( container , 3  , x , y , countWaitFrame ) );
					AreaScore += (int)( 100 * up );
					break;

				case ScoreType.Score_250:
					scoreEffects.Add( new EffectScore( container , 4  , x , y , countWaitFrame ) );
					AreaScore += (int)( 250 * up );
					break;

				case ScoreType.Score_500:
					scoreEffects.Add( new EffectScore( container , 5  , x , y , countWaitFrame ) );
					AreaScore += (int)( 500 * up );
					break;

				case ScoreType.Score_1000:
					scoreEffects.Add( new EffectScore( container , 6  , x , y , countWaitFrame ) );
					AreaScore += (int)( 1000 * up );
					break;
				}
				
			}

			// The combo rises once per call, however many pop-ups were spawned, and even when
			// ScoreCount is 0.
			addCombo();

		}



		/// <summary>
		/// Each score restarts the 150-frame window, so a combo lasts as long as scores keep coming
		/// within 150 frames of each other.
		/// </summary>
		private void addCombo(){ 
			
			comboCount++;
			comoboTimeCounter.Start( 150 );
			
		}

		public void Reloaded(){ 
			buttonManager.Reloaded();
		}

		/// <summary>
		/// The pause button belongs to the shield panel, which decides whether the touch point hits
		/// it.
		/// </summary>
		public bool PauseCheck( IPointStatus point ){ 

			return uiSheidlPanel.PauseButtonCheck( point );

		}


	}

}
