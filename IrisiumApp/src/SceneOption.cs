/*
 * Options screen for music volume, sound volume, graphic level and game level, all bound to
 * container.Option.Data. Five label images and the controls fade by alphaRatio. alphaRatio is 1 -
 * statusCounter.Ratio during In, Ratio during Out, and 1 while Active. Touches while Active apply
 * each change to the option data, and for volumes to the audio, right away. The return button
 * calls Exit, which writes all four values, saves them and starts a 30-frame Out. When Out ends,
 * Update writes the volumes again and returns ChangeToMenu.
 */
using System;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Scene.Button;
using IrisiumApp.Scene.ManualPage;
using IrisiumApp.TitleObject;

namespace IrisiumApp
{
namespace Scene
{
    public class SceneOption : Scene
    {
        enum Status
        {
            None,
            In,
            Active,
            Out
        }

        /// <summary>
        /// Number of label rows; row 2 has no control beside it and is skipped in Draw.
        /// </summary>
        private const int ItemsCount = 5;

        private Status status;
        private LimitCounter statusCounter;
        private BlackScreen blackScreen;

        private Image[] items;
        private ToggleLevelButton levelToggleButton;
        private ToggleGraphicButton gaphicToggleButton;
        private ButtonReturnMenu returnMenuButton;
        private VolumeButton musicVolume;
        private VolumeButton soundVolume;

        private MainBackScreen backScreen;

        private ImagePoint imagePoint;

        public SceneOption(GameContainer container, MainBackScreen backScreen)
            : base(container)
        {
            blackScreen = new BlackScreen(this.container, 200, 60);

            this.backScreen = backScreen;

            items = new Image[ItemsCount];

            for (int i = 0; i < ItemsCount; i++)
            {
                // Each image name joins the class name and the row index, for example
                // SceneOption_Image_image_index3.
                items[i] = new Image(this.container.Screen, this.container.Resouce.UiSetting, this.GetType().Name + "_Image_image_index" + i.ToString());
                items[i].Frame.Width = 256;
                items[i].Frame.Height = 64;
                items[i].Frame.Index = i;
                items[i].DrawArea.X = 100;
                // Rows are 65 apart starting at 50. This gives Y 50, 115, 180, 245 and 310, which
                // match the control positions; row 2 at Y 180 has none.
                items[i].DrawArea.Y = 50 + 65 * i;
                items[i].Hotspot.Y = 32;
                // Labels start transparent; Update sets their alpha every frame.
                items[i].Color.Alpha = 0;
            }



            musicVolume = new VolumeButton(this.container, 600, 50,this.container.Option.Data.MusicVolumeLevel);
            soundVolume = new VolumeButton(this.container, 600, 115, this.container.Option.Data.SoudVolumeLevel);

            gaphicToggleButton = new ToggleGraphicButton(this.container,600,245,this.container.Option.Data.GraphicLevel);
            levelToggleButton = new ToggleLevelButton(this.container, 600, 310, this.container.Option.Data.GameLevel);
            
            statusCounter = new LimitCounter();
            // Centered horizontally at half the window draw width.
            returnMenuButton = new ButtonReturnMenu(this.container, container.Window.DrawArea.Width/2, 400);
            // SetStatus(In) starts returnMenuButton, so it must run after the button is created.
            SetStatus(Status.In);

            imagePoint = new ImagePoint();
        }

        public override void Unload()
        {
            musicVolume.Unload();
            soundVolume.Unload();
            levelToggleButton.Unload();
            gaphicToggleButton.Unload();
            returnMenuButton.Unload();
            blackScreen.Unload();

            for (int i = 0; i < ItemsCount; i++)
            {
                items[i].Unload();
            }
        }

        /// <summary>
        /// In and Out each start a 30-frame counter and tell the black screen and return button
        /// which way to move; Active only settles the black screen.
        /// </summary>
        private void SetStatus(Status status)
        {
            this.status = status;
            switch (this.status)
            {
                case Status.In:
                    statusCounter.Start(30);
                    blackScreen.SetStatus(BlackScreen.Status.In);
                    returnMenuButton.Start();
                    break;
                case Status.Active:
                    blackScreen.SetStatus(BlackScreen.Status.Active);
                    break;
                case Status.Out:
                    statusCounter.Start(30);
                    blackScreen.SetStatus(BlackScreen.Status.Out);
                    returnMenuButton.End();
                    break;
            }
        }

        public override SceneResult Update(int frame)
        {
            statusCounter.Update();
            // Stays 0 for None, so labels and controls are invisible in that state.
            float alphaRatio = 0;
            backScreen.Update(frame);
            blackScreen.Update(frame);

            switch (status)
            {
                case Status.In:
                    alphaRatio = 1-statusCounter.Ratio;
                    if (statusCounter.IsFinish)
                        SetStatus(Status.Active);
                    break;
                case Status.Active:
                    alphaRatio = 1;
                    break;
                case Status.Out:
                    alphaRatio = statusCounter.Ratio;
                    if (statusCounter.IsFinish)
                    {
                        container.Option.Data.MusicVolumeLevel = musicVolume.Value;
                        container.Option.Data.SoudVolumeLevel = soundVolume.Value;

                        return SceneResult.ChangeToMenu;
                    }
                    break;
            }

            for (int i = 0; i < ItemsCount; i++)
            {
                // The ratio is scaled to a byte-range alpha; for example, 0.5 gives (int)127.5 =
                // 127.
                items[i].Color.Alpha = (int)(255 * alphaRatio);
            }

            if (status == Status.Active)
            {
                // The loop variable shadows the status field, so this loop cannot test the scene
                // state by that name.
                foreach (PointStatus status in container.Screen.TouchPanel.Points)
                {
                    container.Window.ConvertScreenPointToImagePoint(status, imagePoint);
                    // The else-if chain handles at most one control per touch point.
                    if (musicVolume.PushCheck(imagePoint))
                    {
                        container.Option.Data.MusicVolumeLevel = this.musicVolume.Value;
                        // Music volume is applied to the BGM at once, not only when the screen is
                        // left.
                        container.Bgm.SetMaxValue(musicVolume.Value);
                        container.Resouce.SoundUiPush.Play();
                    }
                    else if (soundVolume.PushCheck(imagePoint))
                    {
                        container.Option.Data.SoudVolumeLevel = soundVolume.Value;
                        container.Resouce.SetSoundVolume(soundVolume.Value);
                        container.Resouce.SoundUiPush.Play();
                    }
                    else if (levelToggleButton.PushCheck(imagePoint))
                    {
                        container.Option.Data.GameLevel = levelToggleButton.Value;
                        container.Resouce.SoundUiPush.Play();
                    }
                    else if (gaphicToggleButton.PushCheck(imagePoint))
                    {
                        container.Option.Data.GraphicLevel = gaphicToggleButton.Value;
                        container.Resouce.SoundUiPush.Play();
                    }
                    else if (returnMenuButton.PushCheck(imagePoint))
                    {
                        Exit();
                    }
                }
            }

            // Controls are updated after touch handling with the same alphaRatio, so they fade
            // together with the labels.
            this.musicVolume.Update(frame, alphaRatio);
            this.soundVolume.Update(frame, alphaRatio);
            this.levelToggleButton.Update(frame, alphaRatio);
            this.gaphicToggleButton.Update(frame, alphaRatio);
            this.returnMenuButton.Update(frame);

            return SceneResult.Continue;
        }

        /// <summary>
        /// Copies every control value into the option data and saves it before the fade-out starts,
        /// so the settings persist even though the screen is still animating.
        /// </summary>
        private void Exit()
        {
            container.Option.Data.MusicVolumeLevel = musicVolume.Value;
            container.Option.Data.SoudVolumeLevel = soundVolume.Value;
            container.Option.Data.GraphicLevel = gaphicToggleButton.Value;
            container.Option.Data.GameLevel = levelToggleButton.Value;
            container.Option.Save();
            SetStatus(Status.Out);
        }

        public override void Draw(int frame)
        {
            backScreen.Draw(frame);
            blackScreen.Draw(frame);
            for (int i = 0; i < ItemsCount; i++)
            {
                // Row 2 has no control beside it, so its label is never drawn.
                if (i != 2)
                {
                    items[i].Draw();
                }
            }
            levelToggleButton.Draw(frame);
            gaphicToggleButton.Draw(frame);
            musicVolume.Draw(frame);
            soundVolume.Draw(frame);
            returnMenuButton.Draw(frame);
        }

        public override void Deactive()
        {
        }


    }
}
}
