/*
 * Builds and holds the app's set of ImageChainRender objects: one for each kind of bullet, effect,
 * button part and enemy image, each exposed through a property that only this class can set. The
 * constructor only stores the screen and the resource manager. Load then creates every render from
 * the screen, one image from the resource manager, an integer chosen for that render and a label
 * string, and sets Add blending on some of them. Unload, Clear and Report each pass their own call
 * on to every render that Load created. Load must therefore run first: until it does, the
 * properties are null and those three methods throw NullReferenceException.
 */
using Irisium;
using IrisiumApp.Container;

namespace IrisiumApp
{
    /// <summary>
    /// このアプリ内で使うChainRender
    /// </summary>
    public class ChainRender
    {
        /// <summary>
        /// 画面
        /// </summary>
        private IScreen screen;

        /// <summary>
        /// リソース
        /// </summary>
        private ResouceManager resource;

        #region JBオブジェクト
        /// <summary>
        /// ライフル
        /// </summary>
        public ImageChainRender PlayerBulletMachinegun { get; private set; }
        /// <summary>
        /// ショットガン
        /// </summary>
        public ImageChainRender PlayerBulletShotgun { get; private set; }
        /// <summary>
        /// ロケット
        /// </summary>
        public ImageChainRender PlayerBulletRocket { get; private set; }
        /// <summary>
        /// ロケットの炎
        /// </summary>
        public ImageChainRender PlayerBulletRocketFire { get; private set; }
        /// <summary>
        /// ロケット爆発
        /// </summary>
        public ImageChainRender PlayerBulletRocketExplode { get; private set; }
        /// <summary>
        /// 煙
        /// </summary>
        public ImageChainRender Smoke { get; private set; }
        /// <summary>
        /// エネミー弾　オーブ
        /// </summary>
        public ImageChainRender EnemyBulletEnergy { get; private set; }
        /// <summary>
        /// エネミー弾　バルカン
        /// </summary>
        public ImageChainRender EnemyBulletVulcan { get; private set; }
        /// <summary>
        /// エネミー弾　ライト
        /// </summary>
        public ImageChainRender EnemyBulletLight { get; private set; }
        /// <summary>
        /// 炎
        /// </summary>
        public ImageChainRender EffectFire { get; private set; }
        /// <summary>
        /// ブレイクポイント爆発
        /// </summary>
        public ImageChainRender EffectBreakExplode { get; private set; }
        /// <summary>
        /// ブレイクポイント光
        /// </summary>
        public ImageChainRender EffectBreakExplodeLight { get; private set; }
        /// <summary>
        /// ブレイクポイント煙
        /// </summary>
        public ImageChainRender EffectBreakSmoke { get; private set; }
        /// <summary>
        /// ブレイクポイント小爆発
        /// </summary>
        public ImageChainRender EffectBreakMiniExplode { get; private set; }

        /// <summary>
        /// ブレイクポイント小爆発の光
        /// </summary>
        public ImageChainRender EffectBreakMiniExplodeLight { get; private set; }
        /// <summary>
        /// 銃弾の薬莢
        /// </summary>
        public ImageChainRender EffectEjectRifleBullet { get; private set; }
        /// <summary>
        /// マズルフラッシュ
        /// </summary>
        public ImageChainRender EffectEjectLight { get; private set; }
        /// <summary>
        /// ショトガンの薬莢
        /// </summary>
        public ImageChainRender EffectEjectShotgunBullet { get; private set; }
        /// <summary>
        /// けむり
        /// </summary>
        public ImageChainRender EffectRifleSplush { get; private set; }
        /// <summary>
        /// 結晶のかけら
        /// </summary>
        public ImageChainRender EffectBreakCrystalParts { get; private set; }
        /// <summary>
        /// バリア
        /// </summary>
        public ImageChainRender EffectBreakBarrierParts { get; private set; }
        /// <summary>
        /// 白いエフェクト
        /// </summary>
        public ImageChainRender EffectBreakGrandParts { get; private set; }
        /// <summary>
        /// 緑エフェクト
        /// </summary>
        public ImageChainRender EffectBreakGreenParts { get; private set; }
        /// <summary>
        /// 紫エフェクト
        /// </summary>
        public ImageChainRender EffectBreakPurpleParts { get; private set; }
        /// <summary>
        /// ボタン板
        /// </summary>
        public ImageChainRender ButtonPlateInside { get; private set; }
        /// <summary>
        /// ボタン板
        /// </summary>
        public ImageChainRender ButtonPlateOutside { get; private set; }
        /// <summary>
        /// ボタン数字
        /// </summary>
        public ImageChainRender ButtonPlateNumber { get; private set; }
        /// <summary>
        /// ボタン丸光
        /// </summary>
        public ImageChainRender ButtonPlateSelectCircle { get; private set; }
        /// <summary>
        /// ボタン光
        /// </summary>
        public ImageChainRender ButtonPlateSelectLight { get; private set; }
        /// <summary>
        /// ボタン文字
        /// </summary>
        public ImageChainRender ButtonBulletMark { get; private set; }
        /// <summary>
        /// ボタン文字
        /// </summary>
        public ImageChainRender ButtonWeaponMark { get; private set; }
        /// <summary>
        /// ボタン数字
        /// </summary>
        public ImageChainRender ButtonNumber { get; private set; }
        /// <summary>
        /// スコア
        /// </summary>
        public ImageChainRender EffectScore { get; private set; }
        /// <summary>
        /// エネミー小型
        /// </summary>
        public ImageChainRender EnemySetLittle { get; private set; }
        /// <summary>
        /// エネミー小型 親
        /// </summary>
        public ImageChainRender EnemySetLittleDamage { get; private set; }
        /// <summary>
        /// エネミー大型
        /// </summary>
        public ImageChainRender EnemySetBig { get; private set; }
        /// <summary>
        /// エネミー大型　親
        /// </summary>
        public ImageChainRender EnemySetBigDamage { get; private set; }
        /// <summary>
        /// ボス1
        /// </summary>
        public ImageChainRender EnemySetBoss1 { get; private set; }
        /// <summary>
        /// ボス1　ダメージ親
        /// </summary>
        public ImageChainRender EnemySetBoss1Damage { get; private set; }
        /// <summary>
        /// ボス2　
        /// </summary>
        public ImageChainRender EnemySetBoss2 { get; private set; }
        /// <summary>
        /// ボス2　ダメージ親
        /// </summary>
        public ImageChainRender EnemySetBoss2Damage { get; private set; }
        /// <summary>
        /// ボス3・4　
        /// </summary>
        public ImageChainRender EnemySetBoss34 { get; private set; }
        /// <summary>
        /// ボス3・4　ダメージ親
        /// </summary>
        public ImageChainRender EnemySetBoss34Damage { get; private set; }
        /// <summary>
        /// ボス5のボディ
        /// </summary>
        public ImageChainRender EnemySetBoss5Body { get; private set; }
        /// <summary>
        /// ボス5のレーザー
        /// </summary>
        public ImageChainRender EnemySetBoss5Lazer { get; private set; }
        /// <summary>
        /// ボス6ボディ
        /// </summary>
        public ImageChainRender EnemySetBoss6Body { get; private set; }
        /// <summary>
        /// ボス6ダメージ親
        /// </summary>
        public ImageChainRender EnemySetBoss6Dummy { get; private set; }
        /// <summary>
        /// ボス6瞬きのエフェクト
        /// </summary>
        public ImageChainRender EnemySetBoss6Blink { get; private set; }
        /// <summary>
        /// ボス6のコア
        /// </summary>
        public ImageChainRender EnemySetBoss6Core { get; private set; }
        /// <summary>
        /// ボス6のコア光
        /// </summary>
        public ImageChainRender EnemySetBoss6CoreLight { get; private set; }
        /// <summary>
        /// ボス6レーザー
        /// </summary>
        public ImageChainRender EnemySetBoss6LazerBomb { get; private set; }
        /// <summary>
        /// エネミー遠距離クリスタル
        /// </summary>
        public ImageChainRender EnemyCrystalBall { get; private set; }
        /// <summary>
        /// エネミー遠距離クリスタル光
        /// </summary>
        public ImageChainRender EnemyCrystalBallLight { get; private set; }
        /// <summary>
        /// ハブ画面カーソル
        /// </summary>
        public ImageChainRender HubCursorSquare { get; private set; }
        /// <summary>
        /// エネミー遠距離弾チャージ
        /// </summary>
        public ImageChainRender EnemyBulletEnergyCharge { get; private set; }
        /// <summary>
        /// 弾エフェクト(マシンガン)
        /// </summary>
        public ImageChainRender WeaponMachingunFire { get; private set; }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ChainRender(IScreen screen, ResouceManager resource)
        {
            // The screen is only used later, when Load passes it to each render; the constructor
            // itself creates no renders.
            this.screen = screen;
            // The resource manager supplies the image for each render in Load, so it is kept in a
            // field until Load runs.
            this.resource = resource;
        }

        /// <summary>
        /// ロードする
        /// </summary>
        public void Load() 
        {
            // Each render takes the shared screen, one image from the resource manager, a fixed
            // integer and a label. A BlendMode assignment right after a construction affects only
            // the render just created. Renders with no such line keep whatever blend mode
            // ImageChainRender starts with.
            PlayerBulletMachinegun = new ImageChainRender(screen, resource.WeaponMachinegunBullet, 30, "Chain_PlayerWeaponMachinegun");
            // Apart from the constructor arguments, setting BlendMode is the only per-render
            // setting Load makes.
            PlayerBulletMachinegun.BlendMode = BlendMode.Add;
            PlayerBulletShotgun = new ImageChainRender(screen, resource.WeaponMachinegunBullet, 30, "Chain_PlayerWeaponShotgun");
            PlayerBulletShotgun.BlendMode = BlendMode.Add;
            // The rocket render gets 12, where the machine gun and shotgun renders above get 30.
            PlayerBulletRocket = new ImageChainRender(screen, resource.WeaponRocketBullet, 12, "Chain_PlayerWeaponRocket");
            PlayerBulletRocket.BlendMode = BlendMode.Add;
            // The rocket fire render is built from the same EffectBreakExplodeLight image as the
            // EffectBreakExplodeLight render further down, so replacing that image in the resource
            // manager changes both renders.
            PlayerBulletRocketFire = new ImageChainRender(screen, resource.EffectBreakExplodeLight, 30, "Chain_PlayerWeaponRocketFire");
            PlayerBulletRocketFire.BlendMode = BlendMode.Add;
            PlayerBulletRocketExplode = new ImageChainRender(screen, resource.WeaponRocketExplorde, 30, "Chain_PlayerWeaponRocketExplode");
            PlayerBulletRocketExplode.BlendMode = BlendMode.Add;
            // Smoke gets 120, the largest integer passed anywhere in Load, and keeps the default
            // blend mode.
            Smoke = new ImageChainRender(screen, resource.EffectSmoke, 120, "Chain_Smoke");
            // 弾
            EnemyBulletEnergy = new ImageChainRender(screen, resource.EnemyBulletEnergy, 50, "Chain_EnemyBulletEnergy");
            // Of the three enemy bullet renders, only the light one is switched to Add; the energy
            // and vulcan renders keep the default.
            EnemyBulletVulcan = new ImageChainRender(screen, resource.EnemyBulletVulcan, 50, "Chain_EnemyBulletVulcan");
            // EnemyBulletLight draws the resource manager's EnemyBulletEnergyLight image, not an
            // image named after the property.
            EnemyBulletLight = new ImageChainRender(screen, resource.EnemyBulletEnergyLight, 100, "Chain_EnemyBulletLight");
            EnemyBulletLight.BlendMode = BlendMode.Add;
            // 破壊
            EffectFire = new ImageChainRender(screen, resource.EffectFire, 100, "Chain_EffectFire");
            EffectFire.BlendMode = BlendMode.Add;
            // In this group EffectBreakSmoke is the only render left at the default blend mode.
            // The fire, explode, explode light, mini explode and mini explode light renders are
            // all set to Add.
            EffectBreakExplode = new ImageChainRender(screen, resource.EffectBreakExplode, 30, "Chain_EffectBreakExplode");
            EffectBreakExplode.BlendMode = BlendMode.Add;
            EffectBreakExplodeLight = new ImageChainRender(screen, resource.EffectBreakExplodeLight, 30, "Chain_EffectBreakExplodeLight");
            EffectBreakExplodeLight.BlendMode = BlendMode.Add;
            EffectBreakSmoke = new ImageChainRender(screen, resource.EffectBreakSmoke, 60, "Chain_EEffectBreakSmoke");
            EffectBreakMiniExplode = new ImageChainRender(screen, resource.EffectBreakMiniExplode, 30, "Chain_EffectBreakMiniExplode");
            EffectBreakMiniExplode.BlendMode = BlendMode.Add;
            EffectBreakMiniExplodeLight = new ImageChainRender(screen, resource.EffectBreakMiniExplodeLight, 30, "Chain_EffectBreakMiniExplodeLight");
            EffectBreakMiniExplodeLight.BlendMode = BlendMode.Add;
            
            // In the eject group, the light and splush renders are set to Add, while both shell
            // renders keep the default. The shotgun shell render gets 10, the rifle shell and
            // light renders get 60, and the splush render gets 30.
            EffectEjectRifleBullet = new ImageChainRender(screen, resource.EffectEjectRifleBullet, 60, "Chain_EffectEjectRifleBullet");
            EffectEjectLight = new ImageChainRender(screen, resource.EffectEjectLight, 60, "Chain_EffectEjectLight");
            EffectEjectLight.BlendMode = BlendMode.Add;
            EffectEjectShotgunBullet = new ImageChainRender(screen, resource.EffectEjectShotgunBullet, 10, "Chain_EffectEjectShotgunBullet");
            EffectRifleSplush = new ImageChainRender(screen, resource.EffectRifleSplush, 30, "Chain_EffectRifleSplush");
            EffectRifleSplush.BlendMode = BlendMode.Add;
            // エフェクト(デブリ)
            EffectBreakCrystalParts = new ImageChainRender(screen, resource.EffectBreakCrystalParts, 30, "Chain_EffectBreakCrystalParts");
            // Only the crystal and barrier debris renders are set to Add; the grand, green and
            // purple debris renders keep the default. All five get 30.
            EffectBreakCrystalParts.BlendMode = BlendMode.Add;
            EffectBreakBarrierParts = new ImageChainRender(screen, resource.EffectBreakBarrierParts, 30, "Chain_EffectBreakBarrierParts");
            EffectBreakBarrierParts.BlendMode = BlendMode.Add;
            EffectBreakGrandParts = new ImageChainRender(screen, resource.EffectBreakGrandParts, 30, "Chain_EffectBreakGrandParts");
            EffectBreakGreenParts = new ImageChainRender(screen, resource.EffectBreakGreenParts, 30, "Chain_EffectBreakGreenParts");
            EffectBreakPurpleParts = new ImageChainRender(screen, resource.EffectBreakPurpleParts, 30, "Chain_BreakPartsPurpleEffect");
            // ゲーム画面ボタン演出
            ButtonPlateInside = new ImageChainRender(screen, resource.ButtonPlateInside, 5, "Chain_ButtonPlateInside");
            // The plate and mark renders of the button group all get 5, while ButtonNumber and
            // EffectScore below get 50. Only the select circle and select light renders are set to
            // Add.
            ButtonPlateOutside = new ImageChainRender(screen, resource.ButtonPlateOutside, 5, "Chain_ButtonPlateOutside");
            ButtonPlateNumber = new ImageChainRender(screen, resource.ButtonPlateNumber, 5, "Chain_ButtonPlateNumber");
            ButtonPlateSelectCircle = new ImageChainRender(screen, resource.ButtonPlateSelectCircle, 5, "Chain_ButtonPlateSelectCircle");
            ButtonPlateSelectCircle.BlendMode = BlendMode.Add;
            ButtonPlateSelectLight = new ImageChainRender(screen, resource.ButtonPlateSelectLight, 5, "Chain_ButtonPlateSelectLight");
            ButtonPlateSelectLight.BlendMode = BlendMode.Add;
            ButtonBulletMark = new ImageChainRender(screen, resource.ButtonBulletMark, 5, "Chain_ButtonBulletMark");
            ButtonWeaponMark = new ImageChainRender(screen, resource.ButtonWeaponMark, 5, "Chain_ButtonWeaponMark");
            // ButtonNumber and ButtonPlateNumber are separate renders, built from the separate
            // ButtonNumber and ButtonPlateNumber images in the resource manager.
            ButtonNumber = new ImageChainRender(screen, resource.ButtonNumber, 50, "Chain_ButtonNumber");
            EffectScore = new ImageChainRender(screen, resource.EffectScore, 50, "Chain_EffectScore");

            //小型敵機体
            EnemySetLittle = new ImageChainRender(screen, resource.EnemySetLittle, 100, "Chain_EnemySetLittle");
            // Each enemy render is paired with a Damage render built from its own image and given
            // the same integer as its pair: 100 for the little set, 30 for the big set, and 20 for
            // each of the boss 1, boss 2 and boss 3/4 pairs.
            EnemySetLittleDamage = new ImageChainRender(screen, resource.EnemySetLittleDamage, 100, "Chain_EnemySetLittleDamage");
            EnemySetBig = new ImageChainRender(screen, resource.EnemySetBig, 30, "Chain_EnemySetBig");
            EnemySetBigDamage = new ImageChainRender(screen, resource.EnemySetBigDamage, 30, "Chain_EnemySetBigDamage");
            EnemySetBoss1 = new ImageChainRender(screen, resource.EnemySetBoss1, 20, "Chain_EnemySetBoss1");
            EnemySetBoss1Damage = new ImageChainRender(screen, resource.EnemySetBoss1Damage, 20, "Chain_EnemySetBoss1Damage");
            EnemySetBoss2 = new ImageChainRender(screen, resource.EnemySetBoss2, 20, "Chain_EnemySetBoss2");
            EnemySetBoss2Damage = new ImageChainRender(screen, resource.EnemySetBoss2Damage, 20, "Chain_EnemySetBoss2Damage");
            EnemySetBoss34 = new ImageChainRender(screen, resource.EnemySetBoss34, 20, "Chain_EnemySetBoss34");
            EnemySetBoss34Damage = new ImageChainRender(screen, resource.EnemySetBoss34Damage, 20, "Chain_EnemySetBoss34Damage");
            // The boss 5 renders take their images from the EnemyB05 resources and get 20. No
            // Damage render is built for them here.
            EnemySetBoss5Body = new ImageChainRender(screen, resource.EnemyB05Body, 20, "Chain_EnemyB05Body");
            EnemySetBoss5Lazer = new ImageChainRender(screen, resource.EnemyB05Lazer, 20, "Chain_EnemyB05Lazer");
            // Body, Blink and Dummy all draw the EnemyB06Body image. They differ in their integers
            // (10, 50 and 10) and in Blink being set to Add. Each is still a separate render and
            // needs its own Unload, Clear and Report call.
            EnemySetBoss6Body = new ImageChainRender(screen, resource.EnemyB06Body, 10, "Chain_EnemySetBoss6Body");
            EnemySetBoss6Blink = new ImageChainRender(screen, resource.EnemyB06Body, 50, "Chain_EnemySetBoss6Blink");
            EnemySetBoss6Blink.BlendMode = BlendMode.Add;
            EnemySetBoss6Dummy = new ImageChainRender(screen, resource.EnemyB06Body, 10, "Chain_EnemySetBoss6Dummy");
            // The core, core light and lazer bomb renders each take their own image. Among the
            // boss 6 renders, only Blink, CoreLight and LazerBomb are set to Add.
            EnemySetBoss6Core = new ImageChainRender(screen, resource.EnemyB06Core, 10, "Chain_EnemySetBoss6Dummy");
            EnemySetBoss6CoreLight = new ImageChainRender(screen, resource.EnemyB06CoreLight, 10, "Chain_EnemySetBoss6Dummy");
            EnemySetBoss6CoreLight.BlendMode = BlendMode.Add;
            EnemySetBoss6LazerBomb = new ImageChainRender(screen, resource.EnemyBulletLazerBomb, 10, "Chain_EnemySetBoss6Dummy");
            EnemySetBoss6LazerBomb.BlendMode = BlendMode.Add;

            // Both crystal ball renders are set to Add and get 10. The light render takes the
            // StageCrystalLight image from the resource manager.
            EnemyCrystalBall = new ImageChainRender(screen, resource.EnemyCrystalBall, 10, "Chain_EnemyCrystalBall");
            EnemyCrystalBall.BlendMode = BlendMode.Add;
            EnemyCrystalBallLight = new ImageChainRender(screen, resource.StageCrystalLight, 10, "Chain_EnemyCrystalBallLight");
            EnemyCrystalBallLight.BlendMode = BlendMode.Add;

            // The hub cursor render is built alongside the in-game renders, so it is created,
            // cleared and unloaded together with them.
            HubCursorSquare = new ImageChainRender(screen, resource.HubCursorSquare, 30, "Chain_HubCursorSquare");
            HubCursorSquare.BlendMode = BlendMode.Add;

            // The charge render is set to Add, while the machine gun fire render after it keeps
            // the default blend mode.
            EnemyBulletEnergyCharge = new ImageChainRender(screen, resource.EnemyBulletEnergyCharge, 30, "Chain_EnemyBulletEnergyCharge");
            EnemyBulletEnergyCharge.BlendMode = BlendMode.Add;
            // Unload, Clear and Report each list their renders by hand. A render added to Load
            // therefore also needs a matching call in all three methods.
            WeaponMachingunFire = new ImageChainRender(screen, resource.WeaponMachingunFire, 30, "Chain_WeaponMachingunFire");
        }

        /// <summary>
        /// アンロードする
        /// </summary>
        public void Unload() 
        {
            // Calls Unload on each render created in Load, in the same order Load builds them. The
            // properties are not reset, so they still refer to the unloaded renders until Load
            // assigns new ones. If this runs before Load, the first property is null and the call
            // throws NullReferenceException.
            PlayerBulletMachinegun.Unload();
            PlayerBulletShotgun.Unload();
            PlayerBulletRocket.Unload();
            PlayerBulletRocketFire.Unload();
            PlayerBulletRocketExplode.Unload();
            Smoke.Unload();
            EnemyBulletEnergy.Unload();
            EnemyBulletVulcan.Unload();
            EnemyBulletLight.Unload();
            // The fire and break effect renders come after the player and enemy bullet renders,
            // matching their order in Load.
            EffectFire.Unload();
            EffectBreakExplode.Unload();
            EffectBreakExplodeLight.Unload();
            EffectBreakSmoke.Unload();
            EffectBreakMiniExplode.Unload();
            EffectBreakMiniExplodeLight.Unload();
            EffectEjectRifleBullet.Unload();
            EffectEjectLight.Unload();
            EffectEjectShotgunBullet.Unload();
            EffectRifleSplush.Unload();
            EffectBreakCrystalParts.Unload();
            EffectBreakBarrierParts.Unload();
            EffectBreakGrandParts.Unload();
            EffectBreakGreenParts.Unload();
            EffectBreakPurpleParts.Unload();
            ButtonPlateInside.Unload();
            ButtonPlateOutside.Unload();
            ButtonPlateNumber.Unload();
            ButtonPlateSelectCircle.Unload();
            ButtonPlateSelectLight.Unload();
            ButtonBulletMark.Unload();
            ButtonWeaponMark.Unload();
            ButtonNumber.Unload();
            EffectScore.Unload();
            //小型敵機体
            EnemySetLittle.Unload();
            // The enemy renders are unloaded in the same pairs in which Load builds them: each
            // body render is followed by its Damage render.
            EnemySetLittleDamage.Unload();
            EnemySetBig.Unload();
            EnemySetBigDamage.Unload();
            EnemySetBoss1.Unload();
            EnemySetBoss1Damage.Unload();
            EnemySetBoss2.Unload();
            EnemySetBoss2Damage.Unload();
            EnemySetBoss34.Unload();
            EnemySetBoss34Damage.Unload();
            EnemySetBoss5Body.Unload();
            EnemySetBoss5Lazer.Unload();
            // Each of the three renders built from the EnemyB06Body image is unloaded separately.
            // What that does to the shared image depends on ImageChainRender.
            EnemySetBoss6Body.Unload();
            EnemySetBoss6Blink.Unload();
            EnemySetBoss6Dummy.Unload();
            EnemySetBoss6Core.Unload();
            EnemySetBoss6CoreLight.Unload();
            EnemySetBoss6LazerBomb.Unload();
            //遠距離設置型エネミー
            EnemyCrystalBall.Unload();
            EnemyCrystalBallLight.Unload();

            // The last three calls cover the renders Load builds after the enemy group: the hub
            // cursor, the enemy charge and the machine gun fire.
            HubCursorSquare.Unload();
            EnemyBulletEnergyCharge.Unload();
            WeaponMachingunFire.Unload();
        }

        /// <summary>
        /// クリアする
        /// </summary>
        public void Clear()
        {
            // Calls Clear on each render. Unlike Unload, this is a separate call from unloading,
            // and the properties keep the same render objects. It still relies on Load having run,
            // because a property that is still null throws here.
            PlayerBulletMachinegun.Clear();
            PlayerBulletShotgun.Clear();
            PlayerBulletRocket.Clear();
            // The rocket fire render is cleared separately from EffectBreakExplodeLight, even
            // though both draw the same image.
            PlayerBulletRocketFire.Clear();
            PlayerBulletRocketExplode.Clear();
            Smoke.Clear();
            EnemyBulletEnergy.Clear();
            EnemyBulletVulcan.Clear();
            EnemyBulletLight.Clear();
            EffectFire.Clear();
            EffectBreakExplode.Clear();
            EffectBreakExplodeLight.Clear();
            EffectBreakSmoke.Clear();
            EffectBreakMiniExplode.Clear();
            EffectBreakMiniExplodeLight.Clear();
            EffectEjectRifleBullet.Clear();
            EffectEjectLight.Clear();
            EffectEjectShotgunBullet.Clear();
            EffectRifleSplush.Clear();
            EffectBreakCrystalParts.Clear();
            EffectBreakBarrierParts.Clear();
            EffectBreakGrandParts.Clear();
            EffectBreakGreenParts.Clear();
            EffectBreakPurpleParts.Clear();
            ButtonPlateInside.Clear();
            ButtonPlateOutside.Clear();
            ButtonPlateNumber.Clear();
            ButtonPlateSelectCircle.Clear();
            ButtonPlateSelectLight.Clear();
            ButtonBulletMark.Clear();
            ButtonWeaponMark.Clear();
            ButtonNumber.Clear();
            EffectScore.Clear();
            // The enemy renders are cleared in the same call as the bullet, effect and button
            // renders, so a single Clear reaches every group at once.
            EnemySetLittle.Clear();
            EnemySetLittleDamage.Clear();
            EnemySetBig.Clear();
            EnemySetBigDamage.Clear();
            EnemySetBoss1.Clear();
            EnemySetBoss1Damage.Clear();
            EnemySetBoss2.Clear();
            EnemySetBoss2Damage.Clear();
            EnemySetBoss34.Clear();
            EnemySetBoss34Damage.Clear();
            EnemySetBoss5Body.Clear();
            EnemySetBoss5Lazer.Clear();
            EnemySetBoss6Body.Clear();
            EnemySetBoss6Dummy.Clear();
            EnemySetBoss6Blink.Clear();
            EnemySetBoss6Core.Clear();
            EnemySetBoss6CoreLight.Clear();
            EnemySetBoss6LazerBomb.Clear();
            EnemyCrystalBall.Clear();
            EnemyCrystalBallLight.Clear();
            // HubCursorSquare is cleared here as well, so every Clear call also reaches the hub
            // cursor render along with the game renders.
            HubCursorSquare.Clear();
            EnemyBulletEnergyCharge.Clear();
            WeaponMachingunFire.Clear();
        }

        /// <summary>
        /// レポート
        /// </summary>
        public void Report()
        {
            // Calls Report on each render, in the same order as Unload, so the renders are reached
            // in the order Load built them.
            PlayerBulletMachinegun.Report();
            PlayerBulletShotgun.Report();
            PlayerBulletRocket.Report();
            PlayerBulletRocketFire.Report();
            PlayerBulletRocketExplode.Report();
            Smoke.Report();
            EnemyBulletEnergy.Report();
            EnemyBulletVulcan.Report();
            EnemyBulletLight.Report();
            EffectFire.Report();
            EffectBreakExplode.Report();
            EffectBreakExplodeLight.Report();
            EffectBreakSmoke.Report();
            EffectBreakMiniExplode.Report();
            EffectBreakMiniExplodeLight.Report();
            EffectEjectRifleBullet.Report();
            EffectEjectLight.Report();
            EffectEjectShotgunBullet.Report();
            EffectRifleSplush.Report();
            EffectBreakCrystalParts.Report();
            EffectBreakBarrierParts.Report();
            EffectBreakGrandParts.Report();
            EffectBreakGreenParts.Report();
            EffectBreakPurpleParts.Report();
            ButtonPlateInside.Report();
            ButtonPlateOutside.Report();
            ButtonPlateNumber.Report();
            ButtonPlateSelectCircle.Report();
            ButtonPlateSelectLight.Report();
            ButtonBulletMark.Report();
            ButtonWeaponMark.Report();
            ButtonNumber.Report();
            EffectScore.Report();
            // Like Clear, Report needs Load to have run first, because every call here goes
            // through a property that is null until then.
            EnemySetLittle.Report();
            EnemySetLittleDamage.Report();
            EnemySetBig.Report();
            EnemySetBigDamage.Report();
            EnemySetBoss1.Report();
            EnemySetBoss1Damage.Report();
            EnemySetBoss2.Report();
            EnemySetBoss2Damage.Report();
            EnemySetBoss34.Report();
            EnemySetBoss34Damage.Report();
            EnemySetBoss5Body.Report();
            EnemySetBoss5Lazer.Report();
            // The boss 6 renders that share one image are still reported one by one, since each is
            // a separate ImageChainRender with its own label.
            EnemySetBoss6Body.Report();
            EnemySetBoss6Blink.Report();
            EnemySetBoss6Dummy.Report();
            EnemySetBoss6Core.Report();
            EnemySetBoss6CoreLight.Report();
            EnemySetBoss6LazerBomb.Report();
            EnemyCrystalBall.Report();
            EnemyCrystalBallLight.Report();
            // These last three calls match the final renders Load builds and close the list. A
            // render added in Load would be left out of Report unless a call is added here too.
            HubCursorSquare.Report();
            EnemyBulletEnergyCharge.Report();
            WeaponMachingunFire.Report();
        }
    }
}
