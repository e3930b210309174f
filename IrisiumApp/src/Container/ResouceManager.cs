/*
 * Builds and holds the game's image and sound assets, exposing each one as a public member that
 * other code reads by name. The constructor creates step loaders for the gameplay, UI, stage and
 * manual images and registers them with a StepLoadManager. LoadUpdate drives that manager, and
 * once it reports Finish, LoadUpdate starts a one-off background thread that creates every sound.
 * InitalLoad separately creates the title-screen images as plain file resources outside the step
 * manager. LoadFinished turns true only after both the step manager and the sound thread are done,
 * and the sound members exist only from then on.
 */
using Irisium;
namespace IrisiumApp.Container
{
    /// <summary>
    /// One instance owns every asset reference here; callers read the members. All the properties
    /// have private setters, so only this class assigns them. The public fields declared first are
    /// the exception and can be reassigned from outside. The Japanese or English variant of each
    /// image that carries text is picked from the language given to the constructor, and nothing in
    /// this class picks them again afterwards.
    /// </summary>
    public class ResouceManager
    {
        /// <summary>
        /// Receives the ImageFileStepLoader objects registered at the end of the constructor. Its
        /// Update, Finish and LoadedRation members are how LoadUpdate, LoadFinished and
        /// LoadedRation report image progress. It is created from the same screen as the loaders,
        /// before any of them is added.
        /// </summary>
        private StepLoadManager stepLoadManager;
        /// <summary>
        /// These effect loaders are public fields rather than properties, so any caller can
        /// overwrite them. They are assigned in the constructor like the properties and registered
        /// with stepLoadManager alongside them, so replacing one from outside after construction
        /// leaves the manager holding the original object.
        /// </summary>
        public ImageFileStepLoader EffectEjectRifleBullet;
        public ImageFileStepLoader EffectEjectShotgunBullet;
        public ImageFileStepLoader EffectScore;
        /// <summary>
        /// Unlike the loaders around it, this is a plain ImageFileResource that only InitalLoad
        /// assigns. It stays null until InitalLoad runs and is never handed to stepLoadManager, so
        /// it plays no part in LoadFinished or LoadedRation.
        /// </summary>
        public ImageFileResource EffectBlackScreen;
        public ImageFileStepLoader EffectLastFlush;
        public ImageFileStepLoader EffectLastFlushBall;
        public ImageFileStepLoader EffectLostWeapon;
        public ImageFileStepLoader EffectEndingText;
        public ImageFileStepLoader EffectEjectLight;
        public ImageFileStepLoader EffectRifleLight;
        public ImageFileStepLoader EffectRifleSplush;
        public ImageFileStepLoader EffectBerserker;
        /// <summary>
        /// The screen given to the constructor. The step manager, every image loader, every file
        /// resource and every sound are built with it, and its Log receives the lettered debug
        /// markers.
        /// </summary>
        IScreen screen;
        /// <summary>
        /// Language fixed at construction and read again by InitalLoad. Each branch on it tests
        /// only for Language.Japanese, so any other value selects the English asset files.
        /// </summary>
        Language language;
        /// <summary>
        /// Assigned in the constructor; the private setters mean no other class can replace these
        /// loaders, so the objects registered with stepLoadManager stay the ones callers read.
        /// </summary>
        public ImageFileStepLoader Player { get; private set; }
        public ImageFileStepLoader PlayerVernierUnit { get; private set; }
        public ImageFileStepLoader PlayerVernierBack { get; private set; }
        public ImageFileStepLoader PlayerVernierHigh { get; private set; }
        public ImageFileStepLoader PlayerLeftHand { get; private set; }
        public ImageFileStepLoader PlayerRightHand { get; private set; }
        public ImageFileStepLoader WeaponMachingun { get; private set; }
        public ImageFileStepLoader WeaponRifle { get; private set; }
        public ImageFileStepLoader WeaponRocket { get; private set; }
        public ImageFileStepLoader WeaponLuncherWing { get; private set; }
        public ImageFileStepLoader WeaponShotgun { get; private set; }
        public ImageFileStepLoader UiSheildPanel { get; private set; }
        public ImageFileStepLoader UiSheildBar { get; private set; }
        public ImageFileStepLoader UiPauseButton { get; private set; }
        public ImageFileStepLoader UiPauseButtonStirng { get; private set; }
        public ImageFileStepLoader UiText { get; private set; }
        public ImageFileStepLoader UiTextButton { get; private set; }
        public ImageFileStepLoader UiResultText { get; private set; }
        public ImageFileStepLoader UiResultNumber { get; private set; }
        public ImageFileStepLoader UiButtonCircle { get; private set; }
        public ImageFileStepLoader UiComboRatio { get; private set; }
        public ImageFileStepLoader UiRank { get; private set; }
        public ImageFileStepLoader UiSetting { get; private set; }
        public ImageFileStepLoader UiSettingPart { get; private set; }
        public ImageFileStepLoader UiSettingGraphic { get; private set; }
        public ImageFileStepLoader UiSettingLevel { get; private set; }
        public ImageFileStepLoader UiSettingToggle { get; private set; }
        public ImageFileStepLoader UiAreaSelectVarArea1 { get; private set; }
        public ImageFileStepLoader UiAreaSelectVarArea2 { get; private set; }
        public ImageFileStepLoader UiAreaSelectVarArea3 { get; private set; }
        public ImageFileStepLoader UiAreaSelectVarArea4 { get; private set; }
        public ImageFileStepLoader UiAreaSelectVarArea5 { get; private set; }
        public ImageFileStepLoader UiAreaSelectVarArea6 { get; private set; }
        public ImageFileStepLoader UiAreaSelectSelectLight { get; private set; }
        public ImageFileStepLoader UiAreaSelectAreaName { get; private set; }
        public ImageFileStepLoader ButtonNumber { get; private set; }
        public ImageFileStepLoader ButtonPlateOutside { get; private set; }
        public ImageFileStepLoader ButtonPlateInside { get; private set; }
        public ImageFileStepLoader ButtonPlateNumber { get; private set; }
        public ImageFileStepLoader ButtonPlateSelectCircle { get; private set; }
        public ImageFileStepLoader ButtonPlateSelectLight { get; private set; }
        public ImageFileStepLoader ButtonBulletMark { get; private set; }
        public ImageFileStepLoader ButtonWeaponMark { get; private set; }
        public ImageFileStepLoader ButtonWeaponMessage { get; private set; }
        public ImageFileStepLoader ButtonChangeCircle { get; private set; }
        public ImageFileStepLoader ButtonChangeCircleLight { get; private set; }
        public ImageFileStepLoader WeaponMachingunFire { get; private set; }
        public ImageFileStepLoader WeaponMachinegunBullet { get; private set; }
        public ImageFileStepLoader WeaponShotgunFire { get; private set; }
        public ImageFileStepLoader WeaponRifleBullet { get; private set; }
        public ImageFileStepLoader WeaponRocketBullet { get; private set; }
        public ImageFileStepLoader WeaponRocketExplorde { get; private set; }
        public ImageFileStepLoader WeaponRocketSmoke { get; private set; }
        public ImageFileStepLoader Shield { get; private set; }
        public ImageFileStepLoader ShieldLight { get; private set; }
        public ImageFileStepLoader EnemyHpLife    { get; private set; }
        public ImageFileStepLoader EnemyHpDamage    { get; private set; }
        public ImageFileStepLoader EnemyB05Body    { get; private set; }
        public ImageFileStepLoader EnemyB05Lazer    { get; private set; }
        public ImageFileStepLoader EnemyB06Body    { get; private set; }
        public ImageFileStepLoader EnemyB06Core    { get; private set; }
        public ImageFileStepLoader EnemyB06CoreLight    { get; private set; }
        public ImageFileStepLoader EnemyB06Hole    { get; private set; }
        public ImageFileStepLoader EnemyB06Cutter    { get; private set; }
        public ImageFileStepLoader EnemyCrystalBall    { get; private set; }
        public ImageFileStepLoader EnemyDarkBall    { get; private set; }
        public ImageFileStepLoader EnemyMeteorite    { get; private set; }
        public ImageFileStepLoader EnemyBarrier  { get; private set; }
        public ImageFileStepLoader EnemyBarrierThunder1  { get; private set; }
        public ImageFileStepLoader EnemyBarrierThunder2  { get; private set; }
        public ImageFileStepLoader EnemyStation  { get; private set; }
        public ImageFileStepLoader EnemyBulletEnergy  { get; private set; }
        public ImageFileStepLoader EnemyBulletEnergyLight  { get; private set; }
        public ImageFileStepLoader EnemyBulletEnergyCharge  { get; private set; }
        public ImageFileStepLoader EnemyBulletVulcan  { get; private set; }
        public ImageFileStepLoader EnemyBulletVulcanFire  { get; private set; }
        public ImageFileStepLoader EnemyBulletVulcanBreak  { get; private set; }
        public ImageFileStepLoader EnemyBulletEnergyRifle  { get; private set; }
        public ImageFileStepLoader EnemyBulletLazerBomb  { get; private set; }
        public ImageFileStepLoader EnemySetLittle  { get; private set; }
        public ImageFileStepLoader EnemySetLittleDamage  { get; private set; }
        public ImageFileStepLoader EnemySetBig  { get; private set; }
        public ImageFileStepLoader EnemySetBigDamage  { get; private set; }
        public ImageFileStepLoader EnemySetBoss1  { get; private set; }
        public ImageFileStepLoader EnemySetBoss1Damage  { get; private set; }
        public ImageFileStepLoader EnemySetBoss2  { get; private set; }
        public ImageFileStepLoader EnemySetBoss2Damage  { get; private set; }
        public ImageFileStepLoader EnemySetBoss34  { get; private set; }
        public ImageFileStepLoader EnemySetBoss34Damage  { get; private set; }
        public ImageFileStepLoader EnemySetBoss5  { get; private set; }
        public ImageFileStepLoader EnemySetBoss5Damage  { get; private set; }
        public ImageFileStepLoader EnemySetBoss6  { get; private set; }
        public ImageFileStepLoader EnemySetBoss6Damage  { get; private set; }
        public ImageFileStepLoader HubBack  { get; private set; }
        public ImageFileStepLoader HubSniperCenter  { get; private set; }
        public ImageFileStepLoader HubSniperHorizontal  { get; private set; }
        public ImageFileStepLoader HubSniperVertical  { get; private set; }
        public ImageFileStepLoader HubSniperHorizontalLight  { get; private set; }
        public ImageFileStepLoader HubSniperVerticalLight  { get; private set; }
        public ImageFileStepLoader HubSniperLocksite  { get; private set; }
        public ImageFileStepLoader HubSniperLocksiteLight  { get; private set; }
        public ImageFileStepLoader HubSniperBack  { get; private set; }
        public ImageFileStepLoader HubMachinegunLocksite  { get; private set; }
        public ImageFileStepLoader HubMachinegunLocksiteLight  { get; private set; }
        public ImageFileStepLoader HubRocketInside  { get; private set; }
        public ImageFileStepLoader HubRocketInsideLight  { get; private set; }
        public ImageFileStepLoader HubRocketOutside  { get; private set; }
        public ImageFileStepLoader HubRocketOutsideLight  { get; private set; }
        public ImageFileStepLoader HubRocketLocked  { get; private set; }
        public ImageFileStepLoader HubCursorCross  { get; private set; }
        public ImageFileStepLoader HubCursorSquare  { get; private set; }
        public ImageFileStepLoader EffectFire  { get; private set; }
        public ImageFileStepLoader EffectMachinegunBulletHit  { get; private set; }
        public ImageFileStepLoader EffectSmoke  { get; private set; }
        public ImageFileStepLoader EffectBreakGreenParts  { get; private set; }
        public ImageFileStepLoader EffectBreakPurpleParts  { get; private set; }
        public ImageFileStepLoader EffectBreakCrystalParts  { get; private set; }
        public ImageFileStepLoader EffectBreakGrandParts  { get; private set; }
        public ImageFileStepLoader EffectBreakBarrierParts  { get; private set; }
        public ImageFileStepLoader EffectBreakExplode  { get; private set; }
        public ImageFileStepLoader EffectBreakExplodeLight  { get; private set; }
        public ImageFileStepLoader EffectBreakMiniExplode  { get; private set; }
        public ImageFileStepLoader EffectBreakMiniExplodeLight  { get; private set; }
        public ImageFileStepLoader EffectBreakSmoke  { get; private set; }
        public ImageFileStepLoader EffectBreakWhiteLight  { get; private set; }
        public ImageFileStepLoader StageSky  { get; private set; }
        public ImageFileStepLoader StageSea  { get; private set; }
        public ImageFileStepLoader StageCloud01  { get; private set; }
        public ImageFileStepLoader StageCloud02  { get; private set; }
        public ImageFileStepLoader StageCloud03  { get; private set; }
        public ImageFileStepLoader StageHighwayWallFront  { get; private set; }
        public ImageFileStepLoader StageHighwayWallBack  { get; private set; }
        public ImageFileStepLoader StageHighwayLight  { get; private set; }
        public ImageFileStepLoader StageHighwayYellowLight  { get; private set; }
        public ImageFileStepLoader StageMoon  { get; private set; }
        public ImageFileStepLoader StageMoonLight  { get; private set; }
        public ImageFileStepLoader StageCaveBack  { get; private set; }
        public ImageFileStepLoader StageCaveOutShadow  { get; private set; }
        public ImageFileStepLoader StageCrystalFront1  { get; private set; }
        public ImageFileStepLoader StageCrystalBack1  { get; private set; }
        public ImageFileStepLoader StageCrystalLight  { get; private set; }
        public ImageFileStepLoader StageCaveFloor  { get; private set; }
        public ImageFileStepLoader StageLiftFront  { get; private set; }
        public ImageFileStepLoader StageLiftBack  { get; private set; }
        public ImageFileStepLoader StageLiftStand  { get; private set; }
        /// <summary>
        /// StageEarth and StageEarthLight are ImageFileResource objects assigned only by
        /// InitalLoad, not by the constructor, so they are null on a freshly built instance and are
        /// not tracked by stepLoadManager even though their files sit in the stage folder.
        /// </summary>
        public ImageFileResource StageEarth  { get; private set; }
        public ImageFileResource StageEarthLight  { get; private set; }
        public ImageFileStepLoader StageWhiteOut  { get; private set; }
        public ImageFileStepLoader StagePlayerDown  { get; private set; }
        /// <summary>
        /// The title-screen, now-loading and progress-bar images are all ImageFileResource members
        /// filled in by InitalLoad. Their creation does not depend on LoadUpdate or on
        /// stepLoadManager progress, and they stay null until InitalLoad is called.
        /// </summary>
        public ImageFileResource TitleLogo  { get; private set; }
        public ImageFileResource TitleLogoLight  { get; private set; }
        public ImageFileResource TitleUnicorn  { get; private set; }
        public ImageFileResource TitleLeftDoor  { get; private set; }
        public ImageFileResource TitleRightDoor  { get; private set; }
        public ImageFileResource TitleSpaceBack  { get; private set; }
         public ImageFileResource TitleMenuText  { get; private set; }
        public ImageFileResource TitleNowloading { get; private set; }
        public ImageFileResource TitleNowloadingLight { get; private set; }
        public ImageFileResource LoadProgressBar { get; private set; }
        public ImageFileStepLoader ManualFirst  { get; private set; }
        public ImageFileStepLoader ManualPage1  { get; private set; }
        public ImageFileStepLoader ManualPage2  { get; private set; }
        public ImageFileStepLoader ManualPage3  { get; private set; }
        public ImageFileStepLoader ManualPage4  { get; private set; }
        public ImageFileStepLoader ManualPage5  { get; private set; }
        public ImageFileStepLoader ManualLast  { get; private set; }
         /// <summary>
         /// Sound members stay null until SoundLoad runs on the background thread that LoadUpdate
         /// starts. Anything that touches them, SetSoundVolume included, has to wait until
         /// LoadFinished is true, or it dereferences null and throws NullReferenceException.
         /// </summary>
         public  Sound SoundUiPush { get; private set; }
         /// <summary>
         /// Members typed SoundChain are built in SoundLoad with an extra integer argument, while
         /// Sound members wrap a single file resource and nothing more. Both kinds expose a Volume
         /// that SetSoundVolume writes.
         /// </summary>
         public SoundChain SoundWeaponMachingunFire { get; private set; }
         public Sound SoundRifleFire { get; private set; }
         public Sound SoundRifleFireAfter { get; private set; }
         public Sound SoundShotgunFire { get; private set; }
         public Sound SoundLock { get; private set; }
         public Sound SoundLockBoot { get; private set; }
         public Sound SoundRocketFire { get; private set; }
         public Sound SoundRocketFireAfter { get; private set; }
         public Sound SoundZoom { get; private set; }
         public SoundChain SoundHitbullet01 { get; private set; }
         public SoundChain SoundHitbullet02 { get; private set; }
         public SoundChain SoundHitbullet03 { get; private set; }
         public SoundChain SoundHitbulletAmmor { get; private set; }
         public SoundChain SoundHitRocket { get; private set; }
         public Sound SoundReloadRifle { get; private set; }
         public Sound SoundReloadShotgun { get; private set; }
         public Sound SoundCanonFire { get; private set; }
         public Sound SoundFlickEnemyBullet { get; private set; }
         public SoundChain SoundExplosion { get; private set; }
         public SoundChain SoundEnegyFire { get; private set; }
         public SoundChain SoundEnegyLazerFire { get; private set; }
         public SoundChain SoundEnegyLazerBreak { get; private set; }
         public SoundChain SoundVulcanFire { get; private set; }
        public SoundChain SoundAntiMissileFire { get; private set; }
        public Sound SoundBerserkerStart { get; private set; }
        public Sound SoundBerserkerEnd { get; private set; }
        public Sound SoundShild { get; private set; }
        public Sound SoundResultItem { get; private set; }
        public Sound SoundChangeWeapon { get; private set; }
        /// <summary>
        /// True only when both halves are done: the sound thread has set isSoundLoadFinished and
        /// stepLoadManager reports Finish. The sound thread is started only after Finish, so the
        /// sound flag is the last condition to turn true.
        /// </summary>
        public bool LoadFinished { get { return isSoundLoadFinished && stepLoadManager.Finish; } }
        /// <summary>
        /// Null means the sound thread has not been started. LoadUpdate checks this, and nothing
        /// resets it to null once it is assigned, so the thread is created at most once per
        /// instance.
        /// </summary>
        System.Threading.Thread soundLoadThread;
        /// <summary>
        /// Written by the background sound thread as the final step of SoundLoad and read by
        /// LoadFinished on whichever thread polls it.
        /// </summary>
        bool isSoundLoadFinished = false;
        /// <summary>
        /// Builds the step-loaded image loaders and registers them with stepLoadManager, but
        /// creates no sounds and no title images. Callers then drive image and sound loading
        /// through LoadUpdate and call InitalLoad for the title assets on their own.
        /// </summary>
        public ResouceManager(IScreen screen, Language language)
        {
            this.screen = screen;
            this.language = language;
            // Reset together with soundLoadThread so each new instance starts in the
            // nothing-loaded state that LoadFinished and LoadUpdate expect: no sound thread, no
            // sounds.
            isSoundLoadFinished = false;
            // The manager has to exist before the Add calls at the end of this constructor;
            // building it first with the same screen keeps every registration valid.
            stepLoadManager = new StepLoadManager(screen);
            soundLoadThread = null;
            // Single-letter debug markers are written to the screen log between groups of loader
            // construction, so a log that stops after a given letter shows which group was being
            // built. InitalLoad writes its own markers starting again from A, so the two sequences
            // can only be told apart by their order in the log.
            screen.Log.Debug("A");
            // Only loader objects are created here. When the image data is actually read is up to
            // ImageFileStepLoader and to the stepLoadManager that LoadUpdate drives. Each path is
            // a full absolute literal under the same resource root.
            Player = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/player.png");

            PlayerVernierUnit = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/Vernier_unit.png");
            PlayerVernierBack = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/Vernier_Back.png");
            PlayerVernierHigh = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/Vernier_high.png");

            PlayerLeftHand = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/left_hand.png");
            PlayerRightHand = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/right_hand.png");
            screen.Log.Debug("B");
            // Weapon body images come from the weapon folder. The fire images in the next group
            // sit directly under the resource root, so each path has to be edited on its own;
            // there is no shared folder prefix.
            WeaponMachingun = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/machinegun.png");
            WeaponShotgun = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/shotgun.png");
            WeaponRifle = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/rifle.png");
            WeaponRocket = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/rocket.png");
            WeaponLuncherWing = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/luncher.png");
            screen.Log.Debug("C");
            WeaponMachingunFire = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/machinegun_fire.png");
            WeaponShotgunFire = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/shotgun_fire.png");

            // The rifle and rocket bullet images come from weapon/, while the machinegun bullet
            // comes from the resource root.
            WeaponRifleBullet = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/rifle_bullet.png");
            WeaponMachinegunBullet = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/machingun_bullet.png");

            WeaponRocketBullet = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/rocket_bullet.png");
            WeaponRocketExplorde = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/explode.png");
            WeaponRocketSmoke = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/rocket_smoke.png");
            screen.Log.Debug("D");
            Shield = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/Effect/shield.png");
            ShieldLight = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/Effect/shield_light.png");
            screen.Log.Debug("E");
            // Overlay pieces for each weapon's aiming view, all from weapon/hub. Each Light
            // variant is its own file and its own loader, so adding or removing one means touching
            // both the construction line here and its Add call below.
            HubBack = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/hub/hub_back.png");
            HubSniperCenter = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/hub/sniper_center.png");
            HubSniperHorizontal = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/hub/sniper_horizontal.png");
            HubSniperVertical = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/hub/sniper_vertical.png");
            HubSniperHorizontalLight = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/hub/sniper_horizontal_light.png");
            HubSniperVerticalLight = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/hub/sniper_vertical_light.png");
            HubSniperLocksite = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/hub/sniper_locksite.png");
            HubSniperLocksiteLight = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/hub/sniper_locksite_light.png");
            HubSniperBack = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/hub/sniper_back.png");
            HubMachinegunLocksite = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/hub/machinegun_locksite.png");
            HubMachinegunLocksiteLight = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/hub/machinegun_locksite_light.png");
            HubRocketInside = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/hub/rocket_eye_inside.png");
            HubRocketInsideLight = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/hub/rocket_eye_inside_light.png");
            HubRocketOutside = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/hub/rocket_eye_outside.png");
            HubRocketOutsideLight = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/hub/rocket_eye_outside_light.png");
            HubRocketLocked= new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/hub/rocket_locked.png");
            HubCursorCross = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/hub/cursor_cross.png");
            HubCursorSquare = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/hub/cursor_square.png");
            screen.Log.Debug("F");
            // The enemy projectile images are loaded from the weapon folder, next to the player's
            // weapon images, not from the enemy folder.
            EnemyBulletEnergy = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/energy.png");
            EnemyBulletEnergyLight = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/energy_light.png");
            EnemyBulletEnergyCharge = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/energy_charge.png");
            EnemyBulletVulcan = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/Vulcan.png");
            EnemyBulletVulcanFire = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/Vulcan_fire.png");
            EnemyBulletVulcanBreak = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/Vulcan_break.png");
            EnemyBulletEnergyRifle = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/energy_rifle.png");
            EnemyBulletLazerBomb = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/lazer_bomb.png");
            screen.Log.Debug("G");
            // The shield life panel and bar are separate images, each with its own loader, both
            // from ui/.
            UiSheildPanel = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/shield_life_panel.png");
            UiSheildBar = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/shield_life_bar.png");
            screen.Log.Debug("H");
            UiPauseButton = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/pause_button.png");
            UiPauseButtonStirng = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/pause_button_string.png");
            screen.Log.Debug("I");
            // Images that carry text are chosen here by language: the _jp files for
            // Language.Japanese and the _en files for anything else. The same four properties are
            // set on both paths, so the registration below and any later reader do not need to
            // know which one was picked.
            if (this.language == Language.Japanese)
            {
                UiText = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/ui_text_jp.png");
                UiResultText = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/ui_result_text_jp.png");
                UiTextButton = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/ui_text_button_jp.png");
                UiSetting = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/ui_setting_jp.png");
            }
            else
            {
                // Fallback branch: any language other than Japanese lands here, not only English.
                UiText = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/ui_text_en.png");
                UiResultText = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/ui_result_text_en.png");
                UiTextButton = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/ui_text_button_en.png");
                UiSetting = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/ui_setting_en.png");
            }
            screen.Log.Debug("J");
            // These settings-screen images have no language variant, so both branches above share
            // them.
            UiSettingGraphic = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/ui_setting_graphic.png");
            UiSettingLevel = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/ui_setting_level.png");
            UiSettingToggle = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/ui_setting_toggle.png");
            screen.Log.Debug("K");
            // Result digits, button circle, combo ratio and rank images are language-neutral and
            // built the same way whatever the language.
            UiResultNumber = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/result_number.png");
            UiButtonCircle = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/button_circle.png");
            UiComboRatio = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/combo_ratio.png");
            UiRank = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/rank.png");
            screen.Log.Debug("L");
            UiSettingPart = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/ui_setting_parts.png");
            // Six area-select bar images, one loader per area, numbered 1 to 6 in both the
            // property names and the file names. The selection light and the area-name sheet are
            // separate loaders.
            UiAreaSelectVarArea1 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/area_select_bar_area1.png");
            UiAreaSelectVarArea2 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/area_select_bar_area2.png");
            UiAreaSelectVarArea3 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/area_select_bar_area3.png");
            UiAreaSelectVarArea4 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/area_select_bar_area4.png");
            UiAreaSelectVarArea5 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/area_select_bar_area5.png");
            UiAreaSelectVarArea6 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/area_select_bar_area6.png");
            UiAreaSelectSelectLight = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/area_select_bar_select_light.png");
            UiAreaSelectAreaName = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/ui/AreaSelect_AreaName.png");

            screen.Log.Debug("N");
            // Weapon button images from weapon/button. ButtonNumber reads bullet_number.png, and
            // ButtonPlateSelectLight reads button_plate_selecting_light.png, so property and file
            // names do not line up word for word.
            ButtonNumber = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/button/bullet_number.png");
            ButtonPlateInside = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/button/button_plate_inside.png");
            ButtonPlateOutside = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/button/button_plate_outside.png");
            ButtonPlateNumber = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/button/button_plate_number.png");
            ButtonPlateSelectCircle = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/button/button_plate_select_circle.png");
            ButtonPlateSelectLight = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/button/button_plate_selecting_light.png");
            ButtonBulletMark = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/button/button_bullet_mark.png");
            ButtonWeaponMark = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/button/button_weapon_mark.png");
            ButtonWeaponMessage = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/button/weapon_message.png");
            ButtonChangeCircle= new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/button/weapon_change_circle.png");
              ButtonChangeCircleLight = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/button/weapon_change_circle_light.png");
              screen.Log.Debug("M");
              // Enemy health bar images: a life layer and a damage layer, loaded as two loaders.
              EnemyHpLife = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/hp_life.png");
              EnemyHpDamage = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/hp_damage.png");
              screen.Log.Debug("O");
              screen.Log.Debug("P");
              screen.Log.Debug("Q");
              screen.Log.Debug("R");
              screen.Log.Debug("S");
              screen.Log.Debug("T");
              screen.Log.Debug("U");
              // Enemy body and part images from enemy/. The B05 and B06 prefixes come from the
              // file names.
              EnemyB05Body = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/B05_Body.png");
              EnemyB05Lazer = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/B05_Lazer.png");
              EnemyB06Body = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/B06_Body.png");
              EnemyB06Core = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/B06_core.png");
              EnemyB06CoreLight = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/B06_CoreLight.png");
              EnemyB06Hole = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/B06_Hole.png");
              EnemyB06Cutter = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/B06_cutter.png");
              EnemyCrystalBall = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/crystal_ball.png");
              EnemyDarkBall = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/DarkBall.png");
              EnemyMeteorite = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/meteorite.png");
              EnemyBarrier = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/enemy_barrier.png");
              EnemyBarrierThunder1 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/enemy_barrier_Thunder1.png");
              EnemyBarrierThunder2 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/enemy_barrier_Thunder2.png");
              EnemyStation = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/station.png");
              // Each enemy set has a normal image and a _damage image, built as separate loaders.
              EnemySetLittle = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/enemy_set_little.png");
              EnemySetLittleDamage = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/enemy_set_little_damage.png");
              EnemySetBig = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/enemy_set_big.png");
              EnemySetBigDamage = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/enemy_set_big_damage.png");
              EnemySetBoss1 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/enemy_set_boss1.png");
              EnemySetBoss1Damage = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/enemy_set_boss1_damage.png");
              EnemySetBoss2 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/enemy_set_boss2.png");
              EnemySetBoss2Damage = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/enemy_set_boss2_damage.png");
              EnemySetBoss34 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/enemy_set_boss34.png");
              EnemySetBoss34Damage = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/enemy_set_boss34_damage.png");
              EnemySetBoss5 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/enemy_set_boss1.png");
              EnemySetBoss5Damage = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/enemy_set_boss1_damage.png");
              EnemySetBoss6 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/enemy_set_boss1.png");
              EnemySetBoss6Damage = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/enemy/enemy_set_boss1_damage.png");
              // EffectMachinegunBulletHit is an effect by property name but reads its file from
              // weapon/, not effect/.
              EffectMachinegunBulletHit = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/machingun_bullet_hit.png");
              EffectFire = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/fire.png");
              EffectSmoke = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/smoke.png");
              EffectBreakGreenParts = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/green_parts.png");
              EffectBreakPurpleParts = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/purple_parts.png");
              EffectBreakCrystalParts = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/crystal_parts.png");
              EffectBreakGrandParts = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/grand_parts.png");
              EffectBreakBarrierParts = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/barrier_parts.png");
              EffectBreakExplode = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/break_explode.png");
              EffectBreakExplodeLight = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/break_explode_Light.png");
              EffectBreakMiniExplode = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/break_mini_explode.png");
              EffectBreakMiniExplodeLight = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/break_mini_explode_Light.png");
              EffectBreakSmoke = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/break_smoke.png");
              EffectBreakWhiteLight = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/break_white_light.png");
              // The two eject images and several of the effect images after them assign the public
              // fields declared at the top of the class rather than properties.
              EffectEjectRifleBullet = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/eject_rifle_bullet.png");
              EffectEjectShotgunBullet = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/weapon/eject_shotgun_bullet.png");
              EffectLastFlush = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/last_flush.png");
              EffectLastFlushBall = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/last_flush_ball.png");
              EffectScore = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/score.png");
              EffectLostWeapon = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/lost_weapon.png");
              // The Japanese ending text uses the unsuffixed ending_text.png, while every other
              // language gets ending_text_en.png. Unlike the ui and manual files, there is no _jp
              // suffix on the Japanese one.
              if (this.language == Language.Japanese)
              {
                  EffectEndingText = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/ending_text.png");
              }
              else
              {
                  EffectEndingText = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/ending_text_en.png");
              }
              // Eject light, rifle light, rifle hit splash and berserker effect images have no
              // language variant.
              EffectEjectLight = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/eject_light.png");
              EffectRifleLight = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/rifle_light.png");
              EffectRifleSplush = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/rifle_hit_splush.png");
              EffectBerserker = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/effect/Berserker_Effect.png");
              // Seven manual pages per language: first, 1 to 5, and last. Both branches set the
              // same seven properties, so their registration below works whatever the language.
              if (this.language == Language.Japanese)
              {
                  ManualFirst = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/manual/manual_00_jp.png");
                  ManualPage1 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/manual/manual_01_jp.png");
                  ManualPage2 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/manual/manual_02_jp.png");
                  ManualPage3 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/manual/manual_03_jp.png");
                  ManualPage4 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/manual/manual_04_jp.png");
                  ManualPage5 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/manual/manual_05_jp.png");
                  ManualLast = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/manual/manual_last_jp.png");
              }
              else
              {
                  ManualFirst = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/manual/manual_00_en.png");
                  ManualPage1 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/manual/manual_01_en.png");
                  ManualPage2 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/manual/manual_02_en.png");
                  ManualPage3 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/manual/manual_03_en.png");
                  ManualPage4 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/manual/manual_04_en.png");
                  ManualPage5 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/manual/manual_05_en.png");
                  ManualLast = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/manual/manual_last_en.png");              }
              screen.Log.Debug("V");
            // Stage backdrop layers from stage/, covering sky, sea, clouds, highway, moon, cave,
            // crystal and lift scenes, plus the whiteout and player-down images. Only StageSky
            // carries a stage number in its file name.
            StageSky = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/stage/stage01_sky.png");
            StageSea = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/stage/sea.png");
            StageCloud01 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/stage/cloud01.png");
            StageCloud02 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/stage/cloud02.png");
            StageCloud03 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/stage/cloud03.png");
            StageHighwayWallFront = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/stage/highway_wall.png");
            StageHighwayWallBack = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/stage/highway_wall_back.png");
            StageHighwayLight = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/stage/highway_light.png");
            StageHighwayYellowLight = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/stage/yellow_light.png");
            StageMoon = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/stage/moon.png");
            StageMoonLight = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/stage/moon_light.png");
            StageCaveBack = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/stage/cave_back.png");
            StageCaveOutShadow = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/stage/cave_out_shadow.png");
            StageCaveFloor = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/stage/cave_floor.png");
            StageCrystalBack1 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/stage/crystal_back1.png");
            StageCrystalFront1 = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/stage/crystal_front1.png");
            StageCrystalLight = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/stage/crystal_light.png");
            StageLiftFront = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/stage/lift_front.png");
            StageLiftBack = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/stage/lift_back.png");
            StageLiftStand = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/stage/lift_stand.png");
            StageWhiteOut = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/stage/whiteout.png");
            StagePlayerDown = new ImageFileStepLoader(this.screen, "/Application/Resource/UnicornSavior/stage/player_down.png");

            // Registration is separate from construction. stepLoadManager only knows the loaders
            // passed to Add, so a new image needs both a construction line above and an Add line
            // here before LoadUpdate and LoadedRation take it into account.
            stepLoadManager.Add(Player);
            stepLoadManager.Add(PlayerVernierUnit);
            stepLoadManager.Add(PlayerVernierBack);
            stepLoadManager.Add(PlayerVernierHigh);
            stepLoadManager.Add(PlayerLeftHand);
            stepLoadManager.Add(PlayerRightHand);
            stepLoadManager.Add(WeaponMachingun);
            stepLoadManager.Add(WeaponRifle);
            stepLoadManager.Add(WeaponRocket);
            stepLoadManager.Add(WeaponLuncherWing);
            stepLoadManager.Add(WeaponShotgun);
            stepLoadManager.Add(UiSheildPanel);
            stepLoadManager.Add(UiSheildBar);
            stepLoadManager.Add(UiPauseButton);
            stepLoadManager.Add(UiPauseButtonStirng);
            // UiText and the other language-dependent loaders are registered the same way
            // whichever language branch created them.
            stepLoadManager.Add(UiText);
            stepLoadManager.Add(UiTextButton);
            stepLoadManager.Add(UiResultText);
            stepLoadManager.Add(UiResultNumber);
            stepLoadManager.Add(UiButtonCircle);
            stepLoadManager.Add(UiComboRatio);
            stepLoadManager.Add(UiRank);
            stepLoadManager.Add(UiSetting);
            stepLoadManager.Add(UiSettingPart);
            stepLoadManager.Add(UiSettingGraphic);
            stepLoadManager.Add(UiSettingLevel);
            stepLoadManager.Add(UiSettingToggle);
            stepLoadManager.Add(UiAreaSelectVarArea1);
            stepLoadManager.Add(UiAreaSelectVarArea2);
            stepLoadManager.Add(UiAreaSelectVarArea3);
            stepLoadManager.Add(UiAreaSelectVarArea4);
            stepLoadManager.Add(UiAreaSelectVarArea5);
            stepLoadManager.Add(UiAreaSelectVarArea6);
            stepLoadManager.Add(UiAreaSelectSelectLight);
            stepLoadManager.Add(UiAreaSelectAreaName);
            stepLoadManager.Add(ButtonNumber);
            stepLoadManager.Add(ButtonPlateOutside);
            stepLoadManager.Add(ButtonPlateInside);
            stepLoadManager.Add(ButtonPlateNumber);
            stepLoadManager.Add(ButtonPlateSelectCircle);
            stepLoadManager.Add(ButtonPlateSelectLight);
            stepLoadManager.Add(ButtonBulletMark);
            stepLoadManager.Add(ButtonWeaponMark);
            stepLoadManager.Add(ButtonWeaponMessage);
            stepLoadManager.Add(ButtonChangeCircle);
            stepLoadManager.Add(ButtonChangeCircleLight);
            stepLoadManager.Add(WeaponMachingunFire);
            stepLoadManager.Add(WeaponMachinegunBullet);
            stepLoadManager.Add(WeaponShotgunFire);
            stepLoadManager.Add(WeaponRifleBullet);
            stepLoadManager.Add(WeaponRocketBullet);
            stepLoadManager.Add(WeaponRocketExplorde);
            stepLoadManager.Add(WeaponRocketSmoke);
            stepLoadManager.Add(Shield);
            stepLoadManager.Add(ShieldLight);
            stepLoadManager.Add(EnemyHpLife);
            stepLoadManager.Add(EnemyHpDamage);
            stepLoadManager.Add(EnemyB05Body);
            stepLoadManager.Add(EnemyB05Lazer);
            stepLoadManager.Add(EnemyB06Body);
            stepLoadManager.Add(EnemyB06Core);
            stepLoadManager.Add(EnemyB06CoreLight);
            stepLoadManager.Add(EnemyB06Hole);
            stepLoadManager.Add(EnemyB06Cutter);
            stepLoadManager.Add(EnemyCrystalBall);
            stepLoadManager.Add(EnemyDarkBall);
            stepLoadManager.Add(EnemyMeteorite);
            stepLoadManager.Add(EnemyBarrier);
            stepLoadManager.Add(EnemyBarrierThunder1);
            stepLoadManager.Add(EnemyBarrierThunder2);
            stepLoadManager.Add(EnemyStation);
            stepLoadManager.Add(EnemyBulletEnergy);
            stepLoadManager.Add(EnemyBulletEnergyLight);
            stepLoadManager.Add(EnemyBulletEnergyCharge);
            stepLoadManager.Add(EnemyBulletVulcan);
            stepLoadManager.Add(EnemyBulletVulcanFire);
            stepLoadManager.Add(EnemyBulletVulcanBreak);
            stepLoadManager.Add(EnemyBulletEnergyRifle);
            stepLoadManager.Add(EnemyBulletLazerBomb);
            stepLoadManager.Add(EnemySetLittle);
            stepLoadManager.Add(EnemySetLittleDamage);
            stepLoadManager.Add(EnemySetBig);
            stepLoadManager.Add(EnemySetBigDamage);
            // The Boss1, Boss2 and Boss34 sets are registered here in normal and damage pairs,
            // matching the order they were built in.
            stepLoadManager.Add(EnemySetBoss1);
            stepLoadManager.Add(EnemySetBoss1Damage);
            stepLoadManager.Add(EnemySetBoss2);
            stepLoadManager.Add(EnemySetBoss2Damage);
            stepLoadManager.Add(EnemySetBoss34);
            stepLoadManager.Add(EnemySetBoss34Damage);
            stepLoadManager.Add(HubBack);
            stepLoadManager.Add(HubSniperCenter);
            stepLoadManager.Add(HubSniperHorizontal);
            stepLoadManager.Add(HubSniperVertical);
            stepLoadManager.Add(HubSniperHorizontalLight);
            stepLoadManager.Add(HubSniperVerticalLight);
            stepLoadManager.Add(HubSniperLocksite);
            stepLoadManager.Add(HubSniperLocksiteLight);
            stepLoadManager.Add(HubSniperBack);
            stepLoadManager.Add(HubMachinegunLocksite);
            stepLoadManager.Add(HubMachinegunLocksiteLight);
            stepLoadManager.Add(HubRocketInside);
            stepLoadManager.Add(HubRocketInsideLight);
            stepLoadManager.Add(HubRocketOutside);
            stepLoadManager.Add(HubRocketOutsideLight);
            stepLoadManager.Add(HubRocketLocked);
            stepLoadManager.Add(HubCursorCross);
            stepLoadManager.Add(HubCursorSquare);
            stepLoadManager.Add(EffectFire);
            stepLoadManager.Add(EffectMachinegunBulletHit);
            stepLoadManager.Add(EffectSmoke);
            stepLoadManager.Add(EffectBreakGreenParts);
            stepLoadManager.Add(EffectBreakPurpleParts);
            stepLoadManager.Add(EffectBreakCrystalParts);
            stepLoadManager.Add(EffectBreakGrandParts);
            stepLoadManager.Add(EffectBreakBarrierParts);
            stepLoadManager.Add(EffectBreakExplode);
            stepLoadManager.Add(EffectBreakExplodeLight);
            stepLoadManager.Add(EffectBreakMiniExplode);
            stepLoadManager.Add(EffectBreakMiniExplodeLight);
            stepLoadManager.Add(EffectBreakSmoke);
            stepLoadManager.Add(EffectBreakWhiteLight);
            stepLoadManager.Add(EffectEjectRifleBullet);
            stepLoadManager.Add(EffectEjectShotgunBullet);
            stepLoadManager.Add(EffectScore);
            stepLoadManager.Add(EffectLastFlush);
            stepLoadManager.Add(EffectLastFlushBall);
            stepLoadManager.Add(EffectLostWeapon);
            // EffectEndingText holds whichever language file the constructor picked.
            stepLoadManager.Add(EffectEndingText);
            stepLoadManager.Add(EffectEjectLight);
            stepLoadManager.Add(EffectRifleLight);
            stepLoadManager.Add(EffectRifleSplush);
            stepLoadManager.Add(EffectBerserker);
            stepLoadManager.Add(StageSky);
            stepLoadManager.Add(StageSea);
            stepLoadManager.Add(StageCloud01);
            stepLoadManager.Add(StageCloud02);
            stepLoadManager.Add(StageCloud03);
            stepLoadManager.Add(StageHighwayWallFront);
            stepLoadManager.Add(StageHighwayWallBack);
            stepLoadManager.Add(StageHighwayLight);
            stepLoadManager.Add(StageHighwayYellowLight);
            stepLoadManager.Add(StageMoon);
            stepLoadManager.Add(StageMoonLight);
            stepLoadManager.Add(StageCaveBack);
            stepLoadManager.Add(StageCaveOutShadow);
            stepLoadManager.Add(StageCrystalFront1);
            stepLoadManager.Add(StageCrystalBack1);
            stepLoadManager.Add(StageCrystalLight);
            stepLoadManager.Add(StageCaveFloor);
            stepLoadManager.Add(StageLiftFront);
            stepLoadManager.Add(StageLiftBack);
            stepLoadManager.Add(StageLiftStand);
            stepLoadManager.Add(StageWhiteOut);
            stepLoadManager.Add(StagePlayerDown);
            stepLoadManager.Add(ManualFirst);
            stepLoadManager.Add(ManualPage1); 
             stepLoadManager.Add(ManualPage2); 
             stepLoadManager.Add(ManualPage3); 
             stepLoadManager.Add(ManualPage4); 
             stepLoadManager.Add(ManualPage5); 
             stepLoadManager.Add(ManualLast); 
        }
        /// <summary>
        /// Creates the title, loading-screen, earth and black-screen images as ImageFileResource
        /// objects, outside the step manager. Neither the constructor nor LoadUpdate calls it, so
        /// the caller decides when these exist; until then those members are null. A second call
        /// replaces each member with a new resource.
        /// </summary>
        public void InitalLoad()
        {

            screen.Log.Debug("A");
            // Title logo, its light overlay and the unicorn logo.
            TitleLogo = new ImageFileResource(this.screen, "/Application/Resource/UnicornSavior/stage/title/title_base.png");
            TitleLogoLight = new ImageFileResource(this.screen, "/Application/Resource/UnicornSavior/stage/title/title_light.png");
            TitleUnicorn = new ImageFileResource(this.screen, "/Application/Resource/UnicornSavior/stage/title/unicorn_logo.png");
            screen.Log.Debug("B");
            // Now-loading text, its light layer and the progress bar are built here as well, so
            // they do not wait on stepLoadManager or on LoadUpdate.
            TitleNowloading = new ImageFileResource(this.screen, "/Application/Resource/UnicornSavior/stage/title/nowloading.png");
            TitleNowloadingLight = new ImageFileResource(this.screen, "/Application/Resource/UnicornSavior/stage/title/nowloading_light.png");
            LoadProgressBar = new ImageFileResource(this.screen, "/Application/Resource/UnicornSavior/stage/title/load_progress_bar.png");
            TitleLeftDoor = new ImageFileResource(this.screen, "/Application/Resource/UnicornSavior/stage/title/left_door.png");
            TitleRightDoor = new ImageFileResource(this.screen, "/Application/Resource/UnicornSavior/stage/title/right_door.png");
            screen.Log.Debug("C");
            // The earth images live in the stage folder but are created here with the title set,
            // not in the constructor.
            StageEarth = new ImageFileResource(this.screen, "/Application/Resource/UnicornSavior/stage/earth.png");
            StageEarthLight = new ImageFileResource(this.screen, "/Application/Resource/UnicornSavior/stage/earth_light.png");
            TitleSpaceBack = new ImageFileResource(this.screen, "/Application/Resource/UnicornSavior/stage/title/space_back.png");
            screen.Log.Debug("D");
            // Same language rule as the constructor: Japanese gets menu_text_jp.png, every other
            // language gets menu_text_en.png.
            if (this.language == Language.Japanese)
                TitleMenuText = new ImageFileResource(this.screen, "/Application/Resource/UnicornSavior/stage/title/menu_text_jp.png");
            else
                TitleMenuText = new ImageFileResource(this.screen, "/Application/Resource/UnicornSavior/stage/title/menu_text_en.png");
            screen.Log.Debug("E");
            // Assigns the public EffectBlackScreen field, the only field, as opposed to a
            // property, that InitalLoad sets.
            EffectBlackScreen = new ImageFileResource(this.screen, "/Application/Resource/UnicornSavior/effect/black_screen.png");
            screen.Log.Debug("F");
        }
        /// <summary>
        /// Runs on the thread LoadUpdate creates, not on the caller's thread. It builds each Sound
        /// or SoundChain from a SoundFileResource and raises isSoundLoadFinished last. If any
        /// constructor before that throws, the flag is never set.
        /// </summary>
        private void SoundLoad()
        {
            // Each SoundFileResource receives, as its last argument, a string equal to the name of
            // the property it ends up in.
            SoundUiPush = new Sound(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/ui_push.wav", "SoundUiPush"));
            // SoundChain members take an extra integer after the resource: 10 for machinegun fire
            // and the bullet hits; 5 for rocket hits, laser break and explosion; 3 for the energy,
            // energy laser, vulcan and anti-missile fire sounds.
            SoundWeaponMachingunFire = new SoundChain(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/machingun_fire.wav", "SoundWeaponMachingunFire"), 10);
            SoundShotgunFire = new Sound(this.screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/shotgun_fire_sound.wav", "SoundShotgunFire"));
            SoundRifleFire = new Sound(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/rifle_fire.wav", "SoundRifleFire"));
            SoundRifleFireAfter = new Sound(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/weapon/rifle_fire_after.wav", "SoundRifleFireAfter"));
            SoundLock = new Sound(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/weapon/lock.wav", "SoundLock"));
            SoundLockBoot = new Sound(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/weapon/lock_boot.wav", "SoundLockBoot"));
            SoundZoom = new Sound(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/weapon/zoom.wav", "SoundZoom"));
            SoundRocketFire = new Sound(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/weapon/rocket_fire.wav", "SoundRocketFire"));
            SoundRocketFireAfter = new Sound(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/weapon/rocket_fire.wav", "SoundRocketFireAfter"));
            SoundHitbullet01 = new SoundChain(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/weapon/hit_bullet_1.wav", "SoundHitbullet01"), 10);
            SoundHitbullet02 = new SoundChain(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/weapon/hit_bullet_2.wav", "SoundHitbullet02"), 10);
            SoundHitbullet03 = new SoundChain(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/weapon/hit_bullet_3.wav", "SoundHitbullet03"), 10);
            SoundHitbulletAmmor = new SoundChain(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/weapon/hit_bullet_ammor.wav", "SoundHitbulletAmmor"), 10);
            SoundHitRocket = new SoundChain(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/weapon/hit_rocket2.wav", "SoundHitRocket"), 5);
            SoundEnegyFire = new SoundChain(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/weapon/enegy_fire.wav", "SoundEnegyFire"), 3);
            SoundEnegyLazerFire = new SoundChain(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/weapon/enegy_lazer_fire.wav", "SoundEnegyLazerFire"), 3);
            SoundEnegyLazerBreak = new SoundChain(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/weapon/energy_charge_break.wav", "SoundEnegyLazerBreak"), 5);
            SoundVulcanFire = new SoundChain(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/weapon/Vulcan_fire_sound.wav", "SoundVulcanFire"), 3);
            SoundAntiMissileFire = new SoundChain(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/weapon/anti_missile_fire.wav", "SoundAntiMissileFire"), 3);
            SoundReloadRifle = new Sound(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/weapon/rifle_reload.wav", "SoundReloadRifle"));
            SoundReloadShotgun = new Sound(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/weapon/shotgun_reload.wav", "SoundReloadShotgun"));
            SoundCanonFire = new Sound(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/weapon/canon_fire.wav", "SoundCanonFire"));
            SoundFlickEnemyBullet = new Sound(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/weapon/flick_enemy_bullet.wav", "SoundFlickEnemyBullet"));
            SoundExplosion = new SoundChain(screen, new SoundFileResource(this.screen, "/Application/Resource/UnicornSavior/explosion.wav", "SoundExplosion"), 5);
            // The remaining sounds pass the screen field directly instead of this.screen.
            // SoundLoad has no parameter of that name, so both refer to the same field.
            SoundBerserkerStart = new Sound(screen, new SoundFileResource(screen, "/Application/Resource/UnicornSavior/Berserker_start.wav", "SoundBerserkerStart"));
            SoundBerserkerEnd = new Sound(screen, new SoundFileResource(screen, "/Application/Resource/UnicornSavior/Berserker_end.wav", "SoundBerserkerEnd"));
            SoundShild = new Sound(screen, new SoundFileResource(screen, "/Application/Resource/UnicornSavior/shild.wav", "SoundShild"));
            SoundResultItem = new Sound(screen, new SoundFileResource(screen, "/Application/Resource/UnicornSavior/result_item.wav", "SoundResultItem"));
            SoundChangeWeapon = new Sound(screen, new SoundFileResource(screen, "/Application/Resource/UnicornSavior/change_weapon.wav", "SoundChangeWeapon"));
            // Set after the last sound assignment, so it marks the end of the whole list rather
            // than any single sound.
            isSoundLoadFinished = true;
        }
        /// <summary>
        /// Maps a level on the options scale to a Volume and applies it to every sound member. Each
        /// member is set one by one, so a sound added to SoundLoad also needs a line here. It
        /// requires SoundLoad to have finished, because any unassigned member is null.
        /// </summary>
        public void SetSoundVolume(int volumeLevel)
        {
            // The cast happens before the division so the ratio keeps its fraction; with integer
            // division every level below VolumeLevelMax would give 0. A level equal to
            // VolumeLevelMax gives 1.0, half of it gives 0.5, and 0 gives 0. Levels outside 0 to
            // VolumeLevelMax are not clamped here.
            float vol = (float)volumeLevel / OptionManager.VolumeLevelMax;
            // Halving caps the result at 0.5 for a level at VolumeLevelMax: full 1.0 becomes 0.5,
            // and a half-level 0.5 becomes 0.25.
            vol = vol / 2;
            // Sound and SoundChain members all receive the same value; no sound gets its own
            // scaling.
            SoundUiPush.Volume = vol;
            SoundWeaponMachingunFire.Volume = vol;
            SoundRifleFire.Volume = vol;
            SoundRifleFireAfter.Volume = vol;
            SoundShotgunFire.Volume = vol;
            SoundLock.Volume = vol;
            SoundLockBoot.Volume = vol;
            SoundRocketFire.Volume = vol;
            SoundRocketFireAfter.Volume = vol;
            SoundZoom.Volume = vol;
            SoundHitbullet01.Volume = vol;
            SoundHitbullet02.Volume = vol;
            SoundHitbullet03.Volume = vol;
            SoundHitbulletAmmor.Volume = vol;
            SoundHitRocket.Volume = vol;
            SoundReloadRifle.Volume = vol;
            SoundReloadShotgun.Volume = vol;
            SoundCanonFire.Volume = vol;
            SoundFlickEnemyBullet.Volume = vol;
            SoundExplosion.Volume = vol;
            SoundEnegyFire.Volume = vol;
            SoundEnegyLazerFire.Volume = vol;
            SoundEnegyLazerBreak.Volume = vol;
            SoundVulcanFire.Volume = vol;
            SoundAntiMissileFire.Volume = vol;
            SoundBerserkerStart.Volume = vol;
            SoundBerserkerEnd.Volume = vol;
            SoundShild.Volume = vol;
            SoundResultItem.Volume = vol;
            SoundChangeWeapon.Volume = vol;
        }
        /// <summary>
        /// Passes stepLoadManager's progress straight through, so it covers only the registered
        /// image loaders. Sound loading and InitalLoad's title images add nothing to it, which
        /// means it can show images complete while LoadFinished is still false.
        /// </summary>
        public float LoadedRation { get { return stepLoadManager.LoadedRation; } }
        /// <summary>
        /// Each call advances image loading by one stepLoadManager.Update, and the call that first
        /// sees images finished starts the sound thread. Callers keep calling it until LoadFinished
        /// is true. Later calls still call Update but start no new thread.
        /// </summary>
        public void LoadUpdate()
        {
            stepLoadManager.Update();
            // The null check makes the start happen once: after the thread is assigned, later
            // calls skip this block even if Finish is still true.
            if (stepLoadManager.Finish && soundLoadThread == null)
            {
                // Starting the thread here rather than in the constructor keeps sound creation off
                // the caller's thread and after the last image step. SoundLoad then runs while the
                // caller's loop goes on calling LoadUpdate and polling LoadFinished.
                soundLoadThread = new System.Threading.Thread(SoundLoad);
                soundLoadThread.Start();
            }
        }
    }
}
