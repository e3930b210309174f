/*
 * Settings controls that each keep a Value, change it on touch, and fade their parts toward a
 * target opacity. A caller passes each pointer to PushCheck, calls Update(frame, baseAlpha) and
 * then Draw(frame) every frame, and calls Unload when done. PushCheck changes Value only when
 * CollisionCheck.Renge passes for an option other than the current one, and returns whether it
 * did. Update moves each part's alpha ratio by 0.08 toward 1.0 or 0.3, depending on Value, and
 * writes 255 × ratio × baseAlpha into the image. The images start at alpha 0, so nothing shows
 * before the first Update.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;

using Irisium;
using IrisiumApp.Container;

namespace IrisiumApp.Scene.Button
{
    /// <summary>
    /// オン・オフのトグルボタン
    /// </summary>
    public class ToggleButton
    {
        /// <summary>
        /// Two-option switch. Value true selects the left (on) image and false the right (off)
        /// image.
        /// </summary>
        GameContainer container;
        Image imageOn;
        Image imageOff;

        private readonly float centerX;
        private readonly float centerY;

        private readonly float onX;
        private readonly float onY;
        private readonly float offX;
        private readonly float offY;

        //アルファの推移を決める
        private float onAlphaRatio, offAlphaRatio;
        /// <summary>
        /// Target ratios: the selected side eases to 1.0 and the other to 0.3.
        /// </summary>
        private readonly float SelectedAlpha = 1.0f;
        private readonly float UnSelectedAlpha = 0.3f;

        //選択状態、オンなら真
        public bool Value { get; private set; }

        /// <summary>
        /// startValue is stored as given. Both images begin at alpha 0, so the control stays
        /// invisible until the first Update writes alpha from the ratios.
        /// </summary>
        public ToggleButton(GameContainer container, float centerX, float centerY, bool startValue)
        {
            this.container = container;

            this.Value = startValue;

            // Both images are 128 by 64 cells from UiSettingToggle, on at index 0 and off at index
            // 1, centred by a 64,32 hotspot.
            imageOn = new Image(this.container.Screen, this.container.Resouce.UiSettingToggle, this.GetType().Name + "_imageOn");
            imageOn.Frame.Width = 128;
            imageOn.Frame.Height = 64;
            imageOn.Frame.Index = 0;
            imageOn.Hotspot.X = 64;
            imageOn.Hotspot.Y = 32;
            imageOn.Color.Alpha = 0;

            imageOff = new Image(this.container.Screen, this.container.Resouce.UiSettingToggle, this.GetType().Name + "_imageOff");
            imageOff.Frame.Width = 128;
            imageOff.Frame.Height = 64;
            imageOff.Frame.Index = 1;
            imageOff.Hotspot.X = 64;
            imageOff.Hotspot.Y = 32;
            imageOff.Color.Alpha = 0;

            // Both ratios start at (1.0 + 0.3) / 2 = 0.65 whatever startValue is, so the first
            // Updates fade from that midpoint instead of jumping to the final look.
            onAlphaRatio = (SelectedAlpha + UnSelectedAlpha) / 2.0f;
            offAlphaRatio = (SelectedAlpha + UnSelectedAlpha) / 2.0f;

            this.centerX = centerX;
            this.centerY = centerY;

            // The options sit 200 apart on one row. With centerX 480, on is drawn at 380 and off
            // at 580, and PushCheck tests these same points.
            this.onX = this.centerX - 100.0f;
            this.offX = this.centerX + 100.0f;
            this.onY = this.centerY;
            this.offY = this.centerY;
        }

        /// <summary>
        /// メモリ開放
        /// </summary>
        public void Unload()
        {
            // Releases both images created in the constructor.
            imageOn.Unload();
            imageOff.Unload();
        }

        /// <summary>
        /// パネルが押されたことを確認する
        /// </summary>
        public bool PushCheck(IPointStatus point)
        {
            // Only PointControlStatus.Push is handled. Any other status returns false and leaves
            // Value alone.
            if (point.Status == PointControlStatus.Push)
            {
                // Only the side that is not selected is tested, so touching the active side does
                // nothing and returns false.
                if (Value == false)
                {
                    if (CollisionCheck.Renge(point.X, point.Y, onX, onY, 50))
                    {
                        Value = true;
                        // Returning at once matters. Without it, Value is now true, so the next
                        // block would test the off point in the same call and could flip it
                        // straight back.
                        return true;
                    }
                }
                if (Value == true)
                {
                    if (CollisionCheck.Renge(point.X, point.Y, offX, offY, 50))
                    {
                        Value = false;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        public void Update(int frame, float baseAlpha)
        {
            //アルファの推移を決める
            if (Value == true)
            {
                // Each Update steps by 0.08 and clamps. From 0.65 the selected side goes 0.73,
                // 0.81, 0.89, 0.97 and reaches 1.0 on the fifth call. The other side goes 0.57,
                // 0.49, 0.41, 0.33 and is clamped to 0.3 on the fifth call.
                if (onAlphaRatio < SelectedAlpha)
                {
                    onAlphaRatio+=0.08f;
                    if (onAlphaRatio > SelectedAlpha)
                        onAlphaRatio = SelectedAlpha;
                }
                if (offAlphaRatio > UnSelectedAlpha)
                {
                    offAlphaRatio-=0.08f;
                    if (offAlphaRatio < UnSelectedAlpha)
                        offAlphaRatio = UnSelectedAlpha;
                }
            }
            else
            {
                if (offAlphaRatio < SelectedAlpha)
                {
                    offAlphaRatio+=0.08f;
                    if (offAlphaRatio > SelectedAlpha)
                        offAlphaRatio = SelectedAlpha;
                }
                if (onAlphaRatio > UnSelectedAlpha)
                {
                    onAlphaRatio-=0.08f;
                    if (onAlphaRatio < UnSelectedAlpha)
                        onAlphaRatio = UnSelectedAlpha;
                }
            }

            // baseAlpha scales the whole control. Ratio 0.3 with baseAlpha 1 gives (int)76.5 = 76;
            // ratio 1.0 with baseAlpha 0.5 gives (int)127.5 = 127.
            imageOn.Color.Alpha = (int)(255 * onAlphaRatio * baseAlpha);
            imageOff.Color.Alpha = (int)(255 * offAlphaRatio * baseAlpha);
        }

        public void Draw(int frame)
        {
            // Draw uses the alphas written by the last Update, so Update has to run first for the
            // control to show.
            imageOn.Draw(onX, onY);
            imageOff.Draw(offX, offY);
        }
    }

    /// <summary>
    /// グラフィックオプトのトグルボタン
    /// </summary>
    public class ToggleGraphicButton
    {
        /// <summary>
        /// Three-way selector. Value 0, 1 and 2 pick the left, middle and right image.
        /// </summary>
        GameContainer container;
        Image imageLow;
        Image imageNormal;
        Image imageHight;

        private readonly float centerX;
        private readonly float centerY;

        private readonly float xLow;
        private readonly float xNormal;
        private readonly float xHigh;
        private readonly float yLow;
        private readonly float yNormal;
        private readonly float yHigh;

        //アルファの推移を決める
        private float lowAlphaRatio, normalAlphaRatio, highAlphaRatio;
        private readonly float SelectedAlpha = 1.0f;
        private readonly float UnSelectedAlpha = 0.3f;

        //選択状態、低なら０　標準なら１、高なら２
        public int Value { get; private set; }

        /// <summary>
        /// startValue is not range-checked. A Value outside 0 to 2 matches no branch in Update, so
        /// every ratio stays put until a touch sets a valid Value.
        /// </summary>
        public ToggleGraphicButton(GameContainer container, float centerX, float centerY, int startValue)
        {
            this.container = container;

            this.Value = startValue;

            // Frames 0, 1 and 2 of UiSettingGraphic, one for each Value, with the same 128 by 64
            // cell and centred hotspot as ToggleButton.
            imageLow = new Image(this.container.Screen, this.container.Resouce.UiSettingGraphic, this.GetType().Name + "_imageOn");
            imageLow.Frame.Width = 128;
            imageLow.Frame.Height = 64;
            imageLow.Frame.Index = 0;
            imageLow.Hotspot.X = 64;
            imageLow.Hotspot.Y = 32;
            imageLow.Color.Alpha = 0;

            imageNormal = new Image(this.container.Screen, this.container.Resouce.UiSettingGraphic, this.GetType().Name + "_imageOff");
            imageNormal.Frame.Width = 128;
            imageNormal.Frame.Height = 64;
            imageNormal.Frame.Index = 1;
            imageNormal.Hotspot.X = 64;
            imageNormal.Hotspot.Y = 32;
            imageNormal.Color.Alpha = 0;

            imageHight = new Image(this.container.Screen, this.container.Resouce.UiSettingGraphic, this.GetType().Name + "_imageHigh");
            imageHight.Frame.Width = 128;
            imageHight.Frame.Height = 64;
            imageHight.Frame.Index = 2;
            imageHight.Hotspot.X = 64;
            imageHight.Hotspot.Y = 32;
            imageHight.Color.Alpha = 0;


            // All three ratios start at the 0.65 midpoint, as in ToggleButton.
            lowAlphaRatio = (SelectedAlpha + UnSelectedAlpha) / 2.0f;
            normalAlphaRatio = (SelectedAlpha + UnSelectedAlpha) / 2.0f;
            highAlphaRatio = (SelectedAlpha + UnSelectedAlpha) / 2.0f;

            this.centerX = centerX;
            this.centerY = centerY;

            // The options are 150 apart. With centerX 480 they land at 330, 480 and 630.
            this.xLow = this.centerX - 150.0f;
            this.xNormal = this.centerX;
            this.xHigh = this.centerX + 150.0f;
            this.yLow = this.centerY;
            this.yNormal = this.centerY;
            this.yHigh = this.centerY;
        }

        /// <summary>
        /// メモリ開放
        /// </summary>
        public void Unload()
        {
            imageLow.Unload();
            imageNormal.Unload();
            imageHight.Unload();
        }

        /// <summary>
        /// パネルが押されたことを確認する
        /// </summary>
        public bool PushCheck(IPointStatus point)
        {
            // Unlike ToggleButton, this reacts to PointControlStatus.Up, so the selection changes
            // when the touch is released.
            if (point.Status == PointControlStatus.Up)
            {
                // Options are tested left to right, skipping the current one. The first one that
                // passes sets Value and returns, so a single call changes Value at most once.
                if (Value != 0)
                {
                    if (CollisionCheck.Renge(point.X, point.Y, xLow, yLow, 60))
                    {
                        Value = 0;
                        return true;
                    }
                }
                if (Value != 1)
                {
                    if (CollisionCheck.Renge(point.X, point.Y, xNormal, yNormal, 60))
                    {
                        Value = 1;
                        return true;
                    }
                }
                if (Value != 2)
                {
                    if (CollisionCheck.Renge(point.X, point.Y, xHigh, yHigh, 60))
                    {
                        Value = 2;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        public void Update(int frame, float baseAlpha)
        {
            //アルファの推移を決める
            if (Value == 0)
            {
                // Same 0.08 step and clamping as ToggleButton: the chosen option climbs to 1.0 and
                // the other two fall to 0.3, each reaching its target within five calls from 0.65.
                if (lowAlphaRatio < SelectedAlpha)
                {
                    lowAlphaRatio += 0.08f;
                    if (lowAlphaRatio > SelectedAlpha)
                        lowAlphaRatio = SelectedAlpha;
                }
                if (normalAlphaRatio > UnSelectedAlpha)
                {
                    normalAlphaRatio -= 0.08f;
                    if (normalAlphaRatio < UnSelectedAlpha)
                        normalAlphaRatio = UnSelectedAlpha;
                }
                if (highAlphaRatio > UnSelectedAlpha)
                {
                    highAlphaRatio -= 0.08f;
                    if (highAlphaRatio < UnSelectedAlpha)
                        highAlphaRatio = UnSelectedAlpha;
                }
            }
            else if (Value == 1)
            {
                if (normalAlphaRatio < SelectedAlpha)
                {
                    normalAlphaRatio += 0.08f;
                    if (normalAlphaRatio > SelectedAlpha)
                        normalAlphaRatio = SelectedAlpha;
                }
                if (lowAlphaRatio > UnSelectedAlpha)
                {
                    lowAlphaRatio -= 0.08f;
                    if (lowAlphaRatio < UnSelectedAlpha)
                        lowAlphaRatio = UnSelectedAlpha;
                }
                if (highAlphaRatio > UnSelectedAlpha)
                {
                    highAlphaRatio -= 0.08f;
                    if (highAlphaRatio < UnSelectedAlpha)
                        highAlphaRatio = UnSelectedAlpha;
                }
            }
            else if (Value == 2)
            {
                if (lowAlphaRatio > UnSelectedAlpha)
                {
                    lowAlphaRatio -= 0.08f;
                    if (lowAlphaRatio < UnSelectedAlpha)
                        lowAlphaRatio = UnSelectedAlpha;
                }
                if (normalAlphaRatio > UnSelectedAlpha)
                {
                    normalAlphaRatio -= 0.08f;
                    if (normalAlphaRatio < UnSelectedAlpha)
                        normalAlphaRatio = UnSelectedAlpha;
                }
                if (highAlphaRatio < SelectedAlpha)
                {
                    highAlphaRatio += 0.08f;
                    if (highAlphaRatio > SelectedAlpha)
                        highAlphaRatio = SelectedAlpha;
                }
            }

            // All three alphas are written on every call, even when Value is out of range and the
            // ratios did not move.
            imageLow.Color.Alpha = (int)(255 * lowAlphaRatio * baseAlpha);
            imageNormal.Color.Alpha = (int)(255 * normalAlphaRatio * baseAlpha);
            imageHight.Color.Alpha = (int)(255 * highAlphaRatio * baseAlpha);
        }

        public void Draw(int frame)
        {
            imageLow.Draw(xLow, yLow);
            imageNormal.Draw(xNormal, yNormal);
            imageHight.Draw(xHigh, yHigh);
        }
    }

    /// <summary>
    /// レベルのオン・オフのトグルボタン
    /// </summary>
    public class ToggleLevelButton
    {
        /// <summary>
        /// Same two-option layout as ToggleButton but with an int Value, where 0 selects the left
        /// (on) image and 1 the right (off) image.
        /// </summary>
        GameContainer container;
        Image imageOn;
        Image imageOff;

        private readonly float centerX;
        private readonly float centerY;

        private readonly float onX;
        private readonly float onY;
        private readonly float offX;
        private readonly float offY;

        //アルファの推移を決める
        private float onAlphaRatio, offAlphaRatio;
        private readonly float SelectedAlpha = 1.0f;
        private readonly float UnSelectedAlpha = 0.3f;

        //選択状態、オンなら０、オフなら１
        public int Value { get; private set; }

        public ToggleLevelButton(GameContainer container, float centerX, float centerY, int startValue)
        {
            this.container = container;

            this.Value = startValue;

            // The images come from UiSettingLevel, frame 0 for on and frame 1 for off. Their
            // points sit 100 either side of the centre, as in ToggleButton.
            imageOn = new Image(this.container.Screen, this.container.Resouce.UiSettingLevel, this.GetType().Name + "_imageOn");
            imageOn.Frame.Width = 128;
            imageOn.Frame.Height = 64;
            imageOn.Frame.Index = 0;
            imageOn.Hotspot.X = 64;
            imageOn.Hotspot.Y = 32;
            imageOn.Color.Alpha = 0;

            imageOff = new Image(this.container.Screen, this.container.Resouce.UiSettingLevel, this.GetType().Name + "_imageOff");
            imageOff.Frame.Width = 128;
            imageOff.Frame.Height = 64;
            imageOff.Frame.Index = 1;
            imageOff.Hotspot.X = 64;
            imageOff.Hotspot.Y = 32;
            imageOff.Color.Alpha = 0;

            onAlphaRatio = (SelectedAlpha + UnSelectedAlpha) / 2.0f;
            offAlphaRatio = (SelectedAlpha + UnSelectedAlpha) / 2.0f;

            this.centerX = centerX;
            this.centerY = centerY;

            this.onX = this.centerX - 100.0f;
            this.offX = this.centerX + 100.0f;
            this.onY = this.centerY;
            this.offY = this.centerY;
        }

        /// <summary>
        /// メモリ開放
        /// </summary>
        public void Unload()
        {
            imageOn.Unload();
            imageOff.Unload();
        }

        /// <summary>
        /// パネルが押されたことを確認する
        /// </summary>
        public bool PushCheck(IPointStatus point)
        {
            // Reacts to Push like ToggleButton but passes 60 to CollisionCheck.Renge instead of
            // 50. Each branch returns at once, so Value changes at most once per call.
            if (point.Status == PointControlStatus.Push)
            {
                if (Value != 0)
                {
                    if (CollisionCheck.Renge(point.X, point.Y, onX, onY, 60))
                    {
                        Value = 0;
                        return true;
                    }
                }
                if (Value != 1)
                {
                    if (CollisionCheck.Renge(point.X, point.Y, offX, offY, 60))
                    {
                        Value = 1;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        public void Update(int frame, float baseAlpha)
        {
            //アルファの推移を決める
            if (Value == 0)
            {
                // Value 0 fades on up and off down, and Value 1 does the reverse. Any other value
                // matches neither branch and leaves both ratios frozen.
                if (onAlphaRatio < SelectedAlpha)
                {
                    onAlphaRatio += 0.08f;
                    if (onAlphaRatio > SelectedAlpha)
                        onAlphaRatio = SelectedAlpha;
                }
                if (offAlphaRatio > UnSelectedAlpha)
                {
                    offAlphaRatio -= 0.08f;
                    if (offAlphaRatio < UnSelectedAlpha)
                        offAlphaRatio = UnSelectedAlpha;
                }
            }
            else if(Value == 1)
            {
                if (offAlphaRatio < SelectedAlpha)
                {
                    offAlphaRatio += 0.08f;
                    if (offAlphaRatio > SelectedAlpha)
                        offAlphaRatio = SelectedAlpha;
                }
                if (onAlphaRatio > UnSelectedAlpha)
                {
                    onAlphaRatio -= 0.08f;
                    if (onAlphaRatio < UnSelectedAlpha)
                        onAlphaRatio = UnSelectedAlpha;
                }
            }

            imageOn.Color.Alpha = (int)(255 * onAlphaRatio * baseAlpha);
            imageOff.Color.Alpha = (int)(255 * offAlphaRatio * baseAlpha);
        }

        public void Draw(int frame)
        {
            imageOn.Draw(onX, onY);
            imageOff.Draw(offX, offY);
        }
    }

    /// <summary>
    /// ボリュームの調整ボタン
    /// </summary>
    public class VolumeButton
    {
        /// <summary>
        /// Volume stepper. The left arrow lowers Value and the right arrow raises it, and a row of
        /// bars shows the level.
        /// </summary>
        GameContainer container;
        Image imageLeft;
        Image imageRight;
        Image[] imageVolume;

        private readonly float centerX;
        private readonly float centerY;

        private readonly float leftX;
        private readonly float leftY;
        private readonly float rightX;
        private readonly float rightY;

        //アルファの推移を決める
        private float leftAlphaRatio, rightAlphaRatio;
        private readonly float SelectedAlpha = 1.0f;
        private readonly float UnSelectedAlpha = 0.3f;

        //現在のボリューム、０から最大値まで
        public int Value { get; private set; }

        //ボリュームの最大値
        private readonly int VolumeMax = 5;

        public VolumeButton(GameContainer container, float centerX, float centerY, int startValue)
        {
            this.container = container;

            this.Value = startValue;

            // The arrows are frames 2 (left) and 3 (right) of UiSettingPart, and their fades
            // follow the same ratios as the toggles.
            imageLeft = new Image(this.container.Screen, this.container.Resouce.UiSettingPart, this.GetType().Name + "_imageOn");
            imageLeft.Frame.Width = 128;
            imageLeft.Frame.Height = 64;
            imageLeft.Frame.Index = 2;
            imageLeft.Hotspot.X = 64;
            imageLeft.Hotspot.Y = 32;
            imageLeft.Color.Alpha = 0;

            imageRight = new Image(this.container.Screen, this.container.Resouce.UiSettingPart, this.GetType().Name + "_imageOff");
            imageRight.Frame.Width = 128;
            imageRight.Frame.Height = 64;
            imageRight.Frame.Index = 3;
            imageRight.Hotspot.X = 64;
            imageRight.Hotspot.Y = 32;
            imageRight.Color.Alpha = 0;

            // One bar per step. With VolumeMax at 5 there are five bars, Value ranges from 0 to 5,
            // and Value 5 fills all of them.
            imageVolume = new Image[VolumeMax];
            for (int i = 0; i < VolumeMax; i++)
            {
                imageVolume[i] = new Image(this.container.Screen, this.container.Resouce.UiSettingPart, this.GetType().Name + "_imageVolume_"+i.ToString());
                imageVolume[i].Frame.Width = 128;
                imageVolume[i].Frame.Height = 64;
                imageVolume[i].Hotspot.X = 64;
                imageVolume[i].Hotspot.Y = 32;
                imageVolume[i].Scale.Y = 0.5f;
                // centerX + 100 + 30i - 115 reduces to centerX - 15 + 30i. The bars sit at -15,
                // 15, 45, 75 and 105 from the centre and 5 below it, squashed to half height by
                // Scale.Y.
                imageVolume[i].DrawArea.X = centerX + 100.0f + 30*i-115;
                imageVolume[i].DrawArea.Y = centerY+5;
                imageVolume[i].Color.Alpha = 0;
                // Bar i shows frame 4 when i < Value and frame 5 otherwise. With Value 3, bars 0
                // to 2 are frame 4 and bars 3 and 4 are frame 5. Update recomputes this on every
                // call.
                if (this.Value <= i)
                    imageVolume[i].Frame.Index = 5;
                else
                    imageVolume[i].Frame.Index = 4;
            }

            leftAlphaRatio = (SelectedAlpha + UnSelectedAlpha) / 2.0f;
            rightAlphaRatio = (SelectedAlpha + UnSelectedAlpha) / 2.0f;

            this.centerX = centerX;
            this.centerY = centerY;

            // The arrows are not symmetric about the centre: the left one is at -130 and the right
            // one at +120, around the bar row that spans -15 to 105.
            this.leftX = this.centerX - 130.0f;
            this.rightX = this.centerX + 120.0f;
            this.leftY = this.centerY;
            this.rightY = this.centerY;
        }

        /// <summary>
        /// メモリ開放
        /// </summary>
        public void Unload()
        {
            imageLeft.Unload();
            imageRight.Unload();
            // Releases both arrows and every bar.
            for (int i = 0; i < VolumeMax; i++)
            {
                imageVolume[i].Unload();
            }
        }

        /// <summary>
        /// パネルが押されたことを確認する
        /// </summary>
        public bool PushCheck(IPointStatus point)
        {
            // Reacts to Up. Each hit moves Value by one and returns. The Value > 0 and Value <
            // VolumeMax guards keep Value within 0 to 5, provided startValue was already in that
            // range.
            if (point.Status == PointControlStatus.Up)
            {
                if (Value > 0)
                {
                    if (CollisionCheck.Renge(point.X, point.Y, leftX, leftY, 40))
                    {
                        this.Value -= 1;
                        return true;
                    }
                }
                if (Value < VolumeMax)
                {
                    if (CollisionCheck.Renge(point.X, point.Y, rightX, rightY, 40))
                    {
                        this.Value += 1;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        public void Update(int frame, float baseAlpha)
        {
            //アルファの推移を決める
            if (Value == 0)
            {
                // The left arrow dims to 0.3 only at Value 0, and the right arrow only at
                // VolumeMax, so each arrow shows whether it can still step. Both use the same 0.08
                // easing.
                if (leftAlphaRatio > UnSelectedAlpha)
                {
                    leftAlphaRatio -= 0.08f;
                    if (leftAlphaRatio < UnSelectedAlpha)
                        leftAlphaRatio = UnSelectedAlpha;
                }
            }
            else
            {
                if (leftAlphaRatio < SelectedAlpha)
                {
                    leftAlphaRatio += 0.08f;
                    if (leftAlphaRatio > SelectedAlpha)
                        leftAlphaRatio = SelectedAlpha;
                }
            }
            if (Value == VolumeMax)
            {
                if (rightAlphaRatio > UnSelectedAlpha)
                {
                    rightAlphaRatio -= 0.08f;
                    if (rightAlphaRatio < UnSelectedAlpha)
                        rightAlphaRatio = UnSelectedAlpha;
                }
            }
            else
            {
                if (rightAlphaRatio < SelectedAlpha)
                {
                    rightAlphaRatio += 0.08f;
                    if (rightAlphaRatio > SelectedAlpha)
                        rightAlphaRatio = SelectedAlpha;
                }
            }
            imageLeft.Color.Alpha = (int)(255 * leftAlphaRatio * baseAlpha);
            imageRight.Color.Alpha = (int)(255 * rightAlphaRatio * baseAlpha);

            // Bars are not eased. Filled bars get 255 * baseAlpha and empty bars 100 * baseAlpha
            // (for example 50 at baseAlpha 0.5). Frames are reset here too, so a Value change
            // shows after the next Update.
            for (int i = 0; i < VolumeMax; i++)
            {
                if (this.Value > i)
                {
                    imageVolume[i].Frame.Index = 4;
                    imageVolume[i].Color.Alpha = (int)(255 * baseAlpha);
                }
                else{
                    imageVolume[i].Frame.Index = 5;
                    imageVolume[i].Color.Alpha = (int)(100 * baseAlpha);
                }
            }

        }

        public void Draw(int frame)
        {
            imageLeft.Draw(leftX, leftY);
            imageRight.Draw(rightX, rightY);
            // Bars draw at their stored DrawArea, while the arrows pass their positions
            // explicitly.
            for (int i = 0; i < VolumeMax; i++)
                imageVolume[i].Draw();
        }
    }
}
