/*
 * Runs a lock-on rocket weapon: while it is equipped, holding a touch or pad button sweeps a
 * targeting eye that collects up to six nearby lockable enemies, and releasing launches one rocket
 * per surviving lock through the stage listener. A private Status field drives the cycle None →
 * RockOn → CoolTime → None. Control or PadControl feed input into that cycle, UpdateEquip advances
 * the firing and eject animations, and UpdateAlways runs the cool-time counter even while the
 * weapon is carried. Equip and Carry switch the drawing path and clear all locks. The BulletCount
 * setter mirrors every ammo change onto the weapon button once SetWeaponButton has supplied one.
 */
using Irisium;
using IrisiumApp;
using IrisiumApp.Scene;
using IrisiumApp.Container;
using IrisiumApp.Enemy;
using IrisiumApp.Player;
using IrisiumApp.Player.Weapon.Hub;
using IrisiumApp.Player.Weapon.Button;
using IrisiumApp.Stage;

namespace IrisiumApp.Player.Weapon {

    /// <summary>
    /// The HUD eye and lock markers are drawn only through DrawHub and DrawHubBack, and Unload
    /// releases every image and HUD piece this weapon created.
    /// </summary>
    public class RocketLuncher : IWeapon {

        private GameContainer container;

        /// <summary>
        /// Sets the size of both rockOnEnemys and hubRocketLocks, so slot i of each array always
        /// refers to the same lock.
        /// </summary>
        private static readonly int rockOnMax = 6;
		
        private Image image;

        private Image fireImage;
        
        private bool IsEquip;

        private int bulletCount;
        
        private IWeaponButtonChange weaponButtonChange;

        private LimitCounter ejectAnimationLimit;
        
        private IWeapoinListener weaponListener;
        
        private IStageListener playerActionListener;
        
        private LimitCounter fireDelayLimit;
        
        /// <summary>
        /// Locked targets in the order they were acquired; a slot becomes null when its enemy dies
        /// or its rocket is launched.
        /// </summary>
        private IrisiumApp.Enemy.Enemy[] rockOnEnemys;
        
        /// <summary>
        /// Counts slots filled since the last LockOnStart, including slots later nulled by
        /// LockOnReleaseCheck, so a dead target still uses up one of the six places.
        /// </summary>
        private int rockOnCount;
        
        /// <summary>
        /// Paces target acquisition: SearchRockOn runs only when this counter has finished, and
        /// each run restarts it.
        /// </summary>
        private LimitCounter lockonDelayCounter;
        
        private HubRocketEye hudEye;
        
        private HubRocketLocked[] hubRocketLocks;
        
        private Status status;
        
        private EnemyCollection enemys;
        
        private float scale;
        
        /// <summary>
        /// Advanced only in UpdateAlways (and drained by BerserkerEnd); while it is unfinished
        /// LockOnStart refuses to enter RockOn.
        /// </summary>
        private LimitCounter coolTimeCounter;
        
        private LimitCounter carryAnimationCounter;
        
        private enum Status {
            None,
            RockOn,
            CoolTime,
        } 
           
        /// <summary>
        /// Setting the value also pushes it to the button, if one exists. Both thresholds are
        /// checked in order, so at 16 only AlarmBlink is set, while at 0 AlarmBlink is set and then
        /// overridden by ErrorBlink.
        /// </summary>
        public int BulletCount {
            get {
                return bulletCount;
            }
            private set {
                bulletCount = value;
                if (weaponButtonChange != null) {
                    weaponButtonChange.ChangeBulletCount(value);
                    if (bulletCount <= 16) {
                        weaponButtonChange.SetBulletNumberStatus(ButtonBulletNumber.Status.AlarmBlink);
                    }
                    if (bulletCount <= 0) {
                        weaponButtonChange.SetBulletNumberStatus(ButtonBulletNumber.Status.ErrorBlink);
                    }
                }
            }
        }

        public float Rotate {
            get {
                return image.Rotate;
            }
            set {
                image.Rotate = value;
            }
        }
        
        public float Scale {
            get {
                return scale;
            }
            set {
                // Keeps the stored value and both image axes equal; the arm radius in DrawEquip
                // and LockOnProcess is multiplied by this value.
                scale = value;
                image.Scale.X = value;
                image.Scale.Y = value;
            }
        }
        
        public float FirePointFormArmWidth {
            get {
                return 100.0f;
            }
        }
        
        public float FirePointFormArmHeight {
            get {
                return 2.0f;
            }
        }
        
        public RocketLuncher (
            GameContainer container,
            IWeapoinListener listener, 
            IStageListener playerActionListener,
            EnemyCollection enemys) {
            
            this.container = container;
            this.weaponListener = listener;
            this.playerActionListener = playerActionListener;

            // The weapon sprite sheet uses frame 0 for the ready pose and frame 1 for the recoil
            // and carried pose, as set in Equip, Carry and UpdateEquip.
            image = new Image (this.container.Screen, this.container.Resouce.WeaponRocket, GetType ().Name + "_image");
            image.Frame.Width = 128;
            image.Frame.Height = 64;
            image.Hotspot.X = 25.0f;
            image.Hotspot.Y = 35.0f;
            
            fireImage = new Image (this.container.Screen, this.container.Resouce.WeaponMachingunFire, GetType ().Name + "_fireImage");
            fireImage.Frame.Width = 128;
            fireImage.Frame.Height = 128;
            fireImage.Hotspot.X = 32.0f;
            fireImage.Hotspot.Y = 32.0f;
            fireImage.BlendMode = BlendMode.Normal;
            
            this.enemys = enemys;
            
            // Started when rockets are launched; its Ratio fades the muzzle flash alpha in
            // DrawEquip, and its finishing triggers the recoil pose.
            fireDelayLimit = new LimitCounter(1);
            
            ejectAnimationLimit = new LimitCounter(10);
            
            this.IsEquip = false;
            image.Frame.Index = 1;
            
            rockOnEnemys = new IrisiumApp.Enemy.Enemy[rockOnMax];

            rockOnCount = 0;
            
            status = Status.None;
            
            hudEye = new HubRocketEye (this.container);
            
            hubRocketLocks = new HubRocketLocked[rockOnMax];
            
            lockonDelayCounter = new LimitCounter ();
            
            // Creates one lock marker per slot up front, so locking a target only fades an
            // existing marker in.
            for (int i = 0; i < rockOnMax; i++) {
                rockOnEnemys[i] = null;
                hubRocketLocks[i] = new HubRocketLocked (this.container);
            }
            
            // Runs through the setter while weaponButtonChange is still null, so no button update
            // happens here; the starting count of 28 reaches the button only when BulletCount is
            // set again.
            BulletCount = 28;
            
            coolTimeCounter = new LimitCounter ();
            
            weaponButtonChange = null;
            
            carryAnimationCounter = new LimitCounter ();
        }

        public void SetWeaponButton (IWeaponButtonChange weaponButtonChange) {
            this.weaponButtonChange = weaponButtonChange;
        }
        
        /// <summary>
        /// Draws nothing when carried. The tint is fixed at 255/150/150 during berserker mode,
        /// otherwise it scales 120 (BrownDown) or 255 by the stage light, e.g. a RedLight.Value of
        /// 0.5 gives (int)127.5 = 127.
        /// </summary>
        public void DrawEquip (float x, float y, PlayerState state, StageEnvironment environment, float berserkerRatio) {
            if (!this.IsEquip) return;
            if (berserkerRatio > 0.0f) {
                image.Color.Red = 255;
                image.Color.Green = 150;
                image.Color.Blue = 150;
            } else {
                if (state == PlayerState.BrownDown) {
                    image.Color.Red = (int)(120.0f * environment.RedLight.Value);
                    image.Color.Green = (int)(120.0f * environment.GreenLight.Value);
                    image.Color.Blue = (int)(120.0f * environment.BlueLight.Value);
                } else {
                    image.Color.Red = (int)(255.0f * environment.RedLight.Value);
                    image.Color.Green = (int)(255.0f * environment.GreenLight.Value);
                    image.Color.Blue = (int)(255.0f * environment.BlueLight.Value);
                }
            }
            
            image.Draw (x, y);
            
            float arm_x = 100.0f;
            float arm_y = 2.0f;
            // Converts the fixed arm offset (100, 2) into a polar offset: Atan2(100, 2) is about
            // 1.551 rad, minus π/2 gives about -0.02 rad, and the length is about 100.02 times
            // scale; adding Rotate turns it with the weapon.
            float arm_a = (float)(Math.Atan2 (arm_x, arm_y) - Math.PI / 2.0);
            float arm_rad = (float)Math.Sqrt (arm_x * arm_x + arm_y * arm_y) * scale;
            
            fireImage.Rotate = Rotate;
            // The flash is opaque just after firing and fades as the fire delay counter advances,
            // depending on how Ratio moves.
            fireImage.Color.Alpha = (int)(fireDelayLimit.Ratio * 255.0f);
            fireImage.Draw (x + (float)Math.Cos (arm_a + Rotate) * arm_rad, y + (float)Math.Sin (arm_a + Rotate) * arm_rad);
        }

        /// <summary>
        /// Runs whether or not the weapon is equipped, so a cool time started while equipped keeps
        /// counting after switching to another weapon. The button returns to Active only outside
        /// berserker mode and only with ammo left.
        /// </summary>
        public void UpdateAlways (int frame, float berserkerRatio) {
            
            if (!coolTimeCounter.IsFinish) {
                coolTimeCounter.Update ();
                if (coolTimeCounter.IsFinish) {
                    hudEye.IsRedAlarm = false;
                    if (berserkerRatio == 0.0f && BulletCount > 0) {
                        weaponButtonChange.SetStatus (Button.Button.Status.Active);
                    }
                }
            } 
                    
            if (!carryAnimationCounter.IsFinish) carryAnimationCounter.Update ();
        }
        
        /// <summary>
        /// Order inside this method matters: the fire delay finishing starts the eject animation,
        /// which later restores frame 0 and the idle left hand.
        /// </summary>
        public void UpdateEquip (int frame, float armPointX, float armPointY, float berserkerRatio) {
            
            lockonDelayCounter.Update ();
            hudEye.Update ();

            for (int i = 0; i < rockOnMax; i++) {
                hubRocketLocks[i].Update (frame);
            }
            
            if (!fireDelayLimit.IsFinish) {
                fireDelayLimit.Update ();
                if (fireDelayLimit.IsFinish) {
                    image.Frame.Index = 1;
                    weaponListener.ChangeLeftHnadIndex (1);
                    ejectAnimationLimit.Start ();
                    // A smaller recoil shake than the launch shake in LockOnProcess, played as the
                    // fire delay ends.
                    weaponListener.Shock (container.Random.Get (8, 10), container.Random.Get (3, 8), container.Random.Get (10, 20) / 100.0f);
                }
            }
            
            // CoolTime leaves to None only with ammo left; at zero bullets the status stays in
            // CoolTime until Reload raises the count, or until Equip resets the status.
            if (status == Status.CoolTime && coolTimeCounter.IsFinish && BulletCount > 0) {
                status = Status.None;
                hudEye.IsRedAlarm = false;
            }    
            
            if (!ejectAnimationLimit.IsFinish) {
                ejectAnimationLimit.Update ();
                if (ejectAnimationLimit.IsFinish) {
                    weaponListener.ChangeLeftHnadIndex (0);
                    image.Frame.Index = 0;
                }
            }
        }
        
        /// <summary>
        /// Locks at most one new enemy per call; with the delay counter restarted at 4 (or 1 in
        /// berserker mode), locks build up one per interval while the input is held.
        /// </summary>
        private void SearchRockOn (float x, float y) {
            
            // Caps the locks at the smaller of six and the remaining ammo, e.g. with 4 bullets at
            // most 4 enemies can be locked.
            if (rockOnCount == rockOnMax || rockOnCount >= BulletCount) return;
            
            foreach (IrisiumApp.Enemy.Enemy enemy in enemys) {
                
                if (!enemy.IsAlive || !enemy.IsCanMissileLock) continue;
                
                bool isContinue = false;
                // Only the first rockOnCount slots can hold targets, so the duplicate scan stops
                // there; nulled slots never match a live enemy.
                for (int i = 0; i < rockOnCount; i++) {
                    if (rockOnEnemys[i] == enemy) {
                        isContinue = true;
                        break;
                    }
                }
                if (isContinue) continue;
                
                float x_dist = enemy.X - x;
                float y_dist = enemy.Y - y;
                float dist = (float)Math.Sqrt (x_dist * x_dist + y_dist * y_dist);
                
                // The limit is a strict 150-unit radius around the aim point: an enemy offset by
                // (90, 120) is exactly 150 away and is skipped.
                if (dist < 150.0f &&  rockOnCount < rockOnMax) {
                    hubRocketLocks[rockOnCount].FadeIn (enemy);
                    rockOnEnemys[rockOnCount] = enemy;
                    rockOnCount ++;
                    container.Vibrate (30);
                    container.Resouce.SoundLock.Play ();
                    return;
                }
                
            }
        }
        
        /// <summary>
        /// The aim point always moves the eye, but the lock sequence starts only when the cool time
        /// has finished; otherwise status stays None.
        /// </summary>
        private void LockOnStart (float controlX, float controlY, float berserkerRatio) {
            hudEye.SetTarget (controlX, controlY);
            if (coolTimeCounter.IsFinish) {
                status = Status.RockOn;
                rockOnCount = 0;
                for (int i = 0; i < rockOnMax; i++) {
                    rockOnEnemys[i] = null;
                }
                if (berserkerRatio == 0.0f) {
                    // This is a longer first delay than the 4-frame or 1-frame spacing used
                    // between later searches.
                    lockonDelayCounter.Start (10);
                } else {
                    lockonDelayCounter.Start (3);
                }
                container.Resouce.SoundLockBoot.Play ();
            }
        }
        
        /// <summary>
        /// With no locks acquired the weapon returns to None without any cool time or ammo cost. If
        /// locks were acquired but every target has since died, the fire effects and cool time
        /// still run with no rocket launched.
        /// </summary>
        private void LockOnProcess (float controlX, float controlY, float armPointX, float armPointY, float berserkerRatio) {
            
            if (rockOnCount == 0) {
                status = Status.None;
                return;
            }
            
            fireDelayLimit.Start ();
            weaponListener.Shock (container.Random.Get (10, 20), container.Random.Get (5, 10), container.Random.Get (20, 40) / 100.0f);
            container.Resouce.SoundRocketFire.Play ();
            container.Resouce.SoundRocketFireAfter.Play ();
            
            float arm_x = 100.0f;
            // The launch point uses an arm offset of (100, 3), giving about -0.03 rad and about
            // 100.04 times scale, which differs slightly from the (100, 2) flash position in
            // DrawEquip.
            float arm_y = 3.0f;
            float arm_a = (float)(Math.Atan2 (arm_x, arm_y) - Math.PI / 2.0);
            float arm_rad = (float)Math.Sqrt (arm_x * arm_x + arm_y * arm_y) * scale;
            
            // Nulled slots, from dead targets, launch nothing and cost no ammo; each launched
            // rocket spends exactly one bullet.
            for (int i = 0; i < rockOnCount; i++) {
                IrisiumApp.Enemy.Enemy target = rockOnEnemys[i];
                if (target != null) {
                    rockOnEnemys[i] = null;
                    playerActionListener.CreateRocketBullet (armPointX + (float)Math.Cos (arm_a  + Rotate) * arm_rad, armPointY + (float)Math.Sin (arm_a + Rotate) * arm_rad, Rotate, target);
                    BulletCount -= 1;
                    weaponButtonChange.SetBulletNumberStatus (ButtonBulletNumber.Status.FadeIn);
                    if (BulletCount <= 0 && berserkerRatio == 0.0f) {
                        weaponButtonChange.SetStatus (Button.Button.Status.Alarm);
                    }
                    hubRocketLocks[i].FadeOut ();
                }
            }  
            
            status = Status.CoolTime;
            
            if (berserkerRatio == 0.0f) {
                // The cool time is 90 normally and 50 in berserker mode; it counts down only in
                // UpdateAlways.
                coolTimeCounter.Start (90);
            } else {
                coolTimeCounter.Start (50);
            }
            hudEye.IsRedAlarm = true;
            if (berserkerRatio == 0.0f) weaponButtonChange.SetStatus (Button.Button.Status.Alarm);
        }
        
        /// <summary>
        /// Clears dead targets in place without compacting or lowering rockOnCount, so slot indexes
        /// stay aligned with their HUD markers.
        /// </summary>
        private void LockOnReleaseCheck () {
            for (int i = 0; i < rockOnCount; i++) {
                IrisiumApp.Enemy.Enemy ee = rockOnEnemys[i];
                if (ee != null && !ee.IsAlive) {
                    rockOnEnemys[i] = null;
                    hubRocketLocks[i].FadeOut ();
                }
            }
        }
        
        /// <summary>
        /// Touch path of the state machine: Down starts locking, holding acquires targets around
        /// the touch point, and Up or Released fires.
        /// </summary>
        public void Control (IPointStatus point, float armPointX, float armPointY, float berserkerRatio) {
            
            if (!IsEquip) return;
            
            switch (status) {
                case Status.None:
                    if (point.Status == PointControlStatus.Down) {
                        LockOnStart (point.X, point.Y, berserkerRatio);
                    }
                    break;
                case Status.RockOn:
                    // Runs every input frame in RockOn, so a target that dies before release drops
                    // its marker and is skipped at launch.
                    LockOnReleaseCheck ();
                    // Released fires like Up, so a lost touch still launches the locks
                    // already taken.
                    if (point.Status == PointControlStatus.Up || point.Status == PointControlStatus.Released) {
                        LockOnProcess (point.X, point.Y, armPointX, armPointY, berserkerRatio);
                    } else {
                        if (lockonDelayCounter.IsFinish) {
                            SearchRockOn (point.X, point.Y);
                            if (berserkerRatio == 0.0f) {
                                lockonDelayCounter.Start (4);
                            } else {
                                lockonDelayCounter.Start (1);
                            }
                        }
                        hudEye.SetTarget (point.X, point.Y);
                    }
                    break;
                case Status.CoolTime:
                    hudEye.SetTarget (point.X, point.Y);
                    break;
            }
            
            if (point.Status == PointControlStatus.Down) {
                hudEye.FadeIn ();
            }
            // Only Up fades the eye here; a Released status fires the locks but leaves the eye
            // visible.
            if (point.Status == PointControlStatus.Up) {
                hudEye.FadeOut ();
            }
        }
        
        /// <summary>
        /// Pad version of Control: the pad position aims the eye, and either Button1 or Button2
        /// acts as the trigger, so holding one while releasing the other still fires on that
        /// release.
        /// </summary>
        public void PadControl (PadControl pad, float armPointX, float armPointY, float berserkerRatio) {
            
            ButtonStatus A = container.Screen.Buttons.Get (ButtonType.Button2);
            ButtonStatus B = container.Screen.Buttons.Get (ButtonType.Button1);
            
            // Both button states are fetched before this check, but they are used only when
            // equipped.
            if (!IsEquip) return;
            
            switch (status) {
                case Status.None:
                    if (A.IsDown || B.IsDown) {
                        LockOnStart (pad.X, pad.Y, berserkerRatio);
                    }
                    break;
                case Status.RockOn:
                    LockOnReleaseCheck ();
                    if (A.IsUp || B.IsUp) {
                        LockOnProcess (pad.X, pad.Y, armPointX, armPointY, berserkerRatio);
                    } else {
                        if (lockonDelayCounter.IsFinish) {
                            SearchRockOn (pad.X, pad.Y);
                            if (berserkerRatio == 0.0f) {
                                lockonDelayCounter.Start (4);
                            } else {
                                lockonDelayCounter.Start (1);
                            }
                        }
                        hudEye.SetTarget (pad.X, pad.Y);
                    }
                    break;
                case Status.CoolTime:
                    hudEye.SetTarget (pad.X, pad.Y);
                    break;
            }                
            
            if (A.IsDown || B.IsDown) {
                hudEye.FadeIn ();
            }
            if (A.IsUp || B.IsUp) {
                hudEye.FadeOut ();
            }
        }
        
        /// <summary>
        /// Draws only while carried, with a dimmer 180 tint than the 255 used when equipped. The
        /// carry animation Ratio blends in an extra rotation of up to 1 rad plus a shift of 10
        /// right and 20 up (20 and 40 in BrownDown).
        /// </summary>
        public void DraweCarry (float x, float y, PlayerState state, StageEnvironment environment, float berserkerRatio) {
            
            if (IsEquip) return;
            
            if (berserkerRatio > 0.0f) {
                image.Color.Red = 255;
                image.Color.Green = 150;
                image.Color.Blue = 150;
            } else {
                if (state == PlayerState.BrownDown) {
                    image.Color.Red = (int)(120.0f * environment.RedLight.Value);
                    image.Color.Green = (int)(120.0f * environment.GreenLight.Value);
                    image.Color.Blue = (int)(120.0f * environment.BlueLight.Value);
                } else {
                    image.Color.Red = (int)(180.0f * environment.RedLight.Value);
                    image.Color.Green = (int)(180.0f * environment.GreenLight.Value);
                    image.Color.Blue = (int)(180.0f * environment.BlueLight.Value);
                }
            }
            
            switch (state) {
                case PlayerState.Stand:
                    // The base angle is -π/2, about -1.571 rad, giving a vertical pose for
                    // standing.
                    image.Rotate = (float)Math.PI / -2.0f + carryAnimationCounter.Ratio * 1.0f;
                    image.DrawArea.X = x - 0.0f * Scale + carryAnimationCounter.Ratio * 10.0f;
                    image.DrawArea.Y = y + 40.0f * Scale + carryAnimationCounter.Ratio * -20.0f;
                    image.Draw();
                    break;
                case PlayerState.Fly:
                    image.Rotate = (float)Math.PI / -2.3f + carryAnimationCounter.Ratio * 1.0f;
                    image.DrawArea.X = x - 15.0f * Scale + carryAnimationCounter.Ratio * 10.0f;
                    image.DrawArea.Y = y + 35.0f * Scale + carryAnimationCounter.Ratio * -20.0f;
                    image.Draw();
                    break;
                case PlayerState.SlowDown:
                    image.Rotate = (float)Math.PI / -2.3f + carryAnimationCounter.Ratio * 1.0f;
                    image.DrawArea.X = x - 10.0f * Scale + carryAnimationCounter.Ratio * 10.0f;
                    image.DrawArea.Y = y + 35.0f * Scale + carryAnimationCounter.Ratio * -20.0f;
                    image.Draw();
                    break;
                case PlayerState.LastSceneDown:
                case PlayerState.FlyToGrand:
                    // These two states share the same -π/2.3 pose, about -1.366 rad, which matches
                    // SlowDown apart from being listed separately.
                    image.Rotate = (float)Math.PI / -2.3f + carryAnimationCounter.Ratio * 1.0f;
                    image.DrawArea.X = x - 10.0f * Scale + carryAnimationCounter.Ratio * 10.0f;
                    image.DrawArea.Y = y + 35.0f * Scale + carryAnimationCounter.Ratio * -20.0f;
                    image.Draw();
                    break;
                case PlayerState.LiftStandUp:
                    image.Rotate = (float)Math.PI / -2.0f + carryAnimationCounter.Ratio * 1.0f;
                    image.DrawArea.X = x - 0.0f * Scale + carryAnimationCounter.Ratio * 10.0f;
                    image.DrawArea.Y = y + 40.0f * Scale + carryAnimationCounter.Ratio * -20.0f;
                    image.Draw();
                    break;
                case PlayerState.BrownDown:
                    // The base angle is -π - 0.3, about -3.442 rad. The lowercase scale field
                    // gives the same value as the Scale property used by the other cases.
                    image.Rotate = (float)-Math.PI / (1.0f) - 0.3f + carryAnimationCounter.Ratio * 1.0f;
                    image.DrawArea.X = x + 25.0f - 10.0f * scale + carryAnimationCounter.Ratio * 20.0f;
                    image.DrawArea.Y = y - 40.0f + 35.0f * scale - carryAnimationCounter.Ratio * 40.0f;
                    image.Draw();
                    break;
            }            
        }
        
        /// <summary>
        /// Resets the status to None even in the middle of a cool time; LockOnStart still refuses
        /// to lock until coolTimeCounter finishes. The button and eye alarm reflect whether the
        /// cool time is over and ammo remains, with button changes skipped in berserker mode.
        /// </summary>
        public void Equip (float berserkerRatio) {
            this.IsEquip = true;
            image.Frame.Index = 0;
            status = Status.None;
            if (coolTimeCounter.IsFinish && BulletCount > 0) {
                hudEye.IsRedAlarm = false;
                if (berserkerRatio == 0.0f) weaponButtonChange.SetStatus (Button.Button.Status.Active);
            } else {
                hudEye.IsRedAlarm = true;
                if (berserkerRatio == 0.0f) weaponButtonChange.SetStatus (Button.Button.Status.Alarm);
            }

            for (int i = 0; i < rockOnMax; i++) {
                hubRocketLocks[i].Disible ();
                rockOnEnemys[i] = null;
            }
            rockOnCount = 0;
        }

        /// <summary>
        /// Clears every lock and hides the HUD, so switching away in RockOn drops the targets
        /// without firing; the cool time keeps running through UpdateAlways.
        /// </summary>
        public void Carry (float berserkerRatio) {
            this.IsEquip = false;
            image.Frame.Index = 1;
            carryAnimationCounter.Start (3);
            rockOnCount = 0;
            hudEye.Disible ();
            for (int i = 0; i < rockOnMax; i++) {
                hubRocketLocks[i].Disible ();
                rockOnEnemys[i] = null;
            }
        }
        
        public void DrawHub (int frame) {
            for (int i = 0; i < rockOnMax; i++) {
                hubRocketLocks[i].Draw ();
            }
            hudEye.Draw ();
        }
        
        public void DrawHubBack (int frame) {
            hudEye.DrawBack ();
        }
        
        public void Unload () {
            image.Unload ();
            fireImage.Unload ();
            hudEye.Unload ();
            for (int i = 0; i < rockOnMax; i++) {
                hubRocketLocks[i].Unload ();
            }
        }
        
        /// <summary>
        /// Changes only the ammo and the eye alarm; the button status and the weapon's state are
        /// left to UpdateAlways, UpdateEquip or Equip.
        /// </summary>
        public void Reload (int bulletCount) {
            BulletCount = bulletCount;
            hudEye.IsRedAlarm = false;
        }
        
        public void BerserkerStart () {
            weaponButtonChange.SetStatus (Button.Button.Status.Berserker);
        }
        /// <summary>
        /// Forces any remaining cool time to finish at once by calling Update until the counter
        /// reports finished, then sets the button from the ammo count alone, since berserker mode
        /// has ended.
        /// </summary>
        public void BerserkerEnd () {
            while (!coolTimeCounter.IsFinish) {
                coolTimeCounter.Update ();
            }
            if ((BulletCount == 0)) weaponButtonChange.SetStatus (Button.Button.Status.Alarm); else weaponButtonChange.SetStatus (Button.Button.Status.Active);
        }
    }
}
