/*
 * Shows one area-selection panel: the area's image, with its best score, rank and name drawn at
 * fixed offsets, and an additive light while the panel is selected. The panel runs a Disable, In,
 * Active, Out cycle. SetStatus starts a 10-step counter and the child texts, and Update eases y
 * along that counter before moving on to Active or back to Disable. Draw sets the image's alpha
 * from the same counter. A panel ignores status changes and skips update and draw unless it is
 * area 1 or the area before it has a best score above zero.
 */
using System;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Scene.Text;

namespace IrisiumApp.Scene.AreaPanel
{
    public class AreaPanel
    {
        /// <summary>
        /// Resting y of every panel. In and Out move the panel 200 away from here, to 70 for even
        /// areas and to 470 for odd ones.
        /// </summary>
        private static readonly float ActiveY = 270;

        public enum Status
        {
            Disable,

            In,

            Active,

            Out,
        }

        GameContainer container;

        Image image;
        Image imageLight;

        float x;
        float y;

        Status status;

        /// <summary>
        /// Drives both the y easing in Update and the image alpha in Draw during In and Out.
        /// </summary>
        public LimitCounter statusCounter;

        float selectedCounter;
        /// <summary>
        /// Strength of the selection light, kept between 0 and 1. Draw turns it into the light's
        /// alpha, up to 150.
        /// </summary>
        float selectedLightRatio;

        bool _IsSelected;
        AreaSelectNumberManager bestScore;

        AreaSelectRank rank;

        AreaSelectName areaName;

        public bool IsSelected
        {
            get { return _IsSelected; }
            set { _IsSelected = value; }
        }

        public int AreaNumber
        {
            get;
            private set;
        }

        /// <summary>
        /// The hit area is the area image itself, so it follows that image's scale and centered
        /// hotspot.
        /// </summary>
        public ICollisionObject Collision
        {
            get
            {
                return image;
            }
        }
        
        /// <summary>
        /// Set only in the constructor, from the saved stage records.
        /// </summary>
        public bool IsEnable
        {
            get;
            private set;
        }

        public AreaPanel(GameContainer container, int areaNumber)
        {
            this.container = container;

            // Places panels 90 apart: area 1 sits at x 70 and area 6 at x 520.
            x = areaNumber * 90 - 20;
            y = 0;

            AreaNumber = areaNumber;

            // Picks the area's own image. Areas 1 to 6 each have a case.
            switch (areaNumber)
            {
                case 1:
                    image = new Image(this.container.Screen, this.container.Resouce.UiAreaSelectVarArea1, GetType().Name + "_image");
                    break;

                case 2:
                    image = new Image(this.container.Screen, this.container.Resouce.UiAreaSelectVarArea2, GetType().Name + "_image");
                    break;

                case 3:
                    image = new Image(this.container.Screen, this.container.Resouce.UiAreaSelectVarArea3, GetType().Name + "_image");
                    break;

                case 4:
                    image = new Image(this.container.Screen, this.container.Resouce.UiAreaSelectVarArea4, GetType().Name + "_image");
                    break;

                case 5:
                    image = new Image(this.container.Screen, this.container.Resouce.UiAreaSelectVarArea5, GetType().Name + "_image");
                    break;

                case 6:
                    image = new Image(this.container.Screen, this.container.Resouce.UiAreaSelectVarArea6, GetType().Name + "_image");
                    break;
            }

            image.Scale.X = 1.5f;
            image.Scale.Y = 1.5f;
            image.Hotspot.Center();

            imageLight = new Image(this.container.Screen, this.container.Resouce.UiAreaSelectSelectLight, GetType().Name + "_imageLight");
            imageLight.Scale.X = 1.5f;
            imageLight.Scale.Y = 1.5f;
            imageLight.Color.Red = 150;
            imageLight.Color.Green = 150;
            imageLight.Color.Blue = 255;
            imageLight.Hotspot.Center();
            // The additive blend, with a blue-tinted colour, brightens the panel under the light
            // instead of covering it.
            imageLight.BlendMode = BlendMode.Add;

            statusCounter = new LimitCounter();
            
            selectedCounter = 0;
            selectedLightRatio = 0;

            // Records are indexed by area number, the same index the previous-area check below
            // uses.
            bestScore = new AreaSelectNumberManager(this.container, (int) this.container.Recorder.stageRecord[areaNumber].BestScore);
            rank = new AreaSelectRank(this.container, (int)this.container.Recorder.stageRecord[areaNumber].RankIndex);
            areaName = new AreaSelectName(this.container, areaNumber);
            

            // Area 1 is always open. Each later area opens once the area before it has a best
            // score above zero; for example, area 3 needs stageRecord[2].BestScore > 0.
            if (areaNumber == 1)IsEnable = true;
            else
            {
                if (this.container.Recorder.stageRecord[areaNumber - 1].BestScore > 0) IsEnable = true;
                else IsEnable = false;
            }

            status = Status.Disable;
        }

        public void Unload()
        {
            image.Unload();
            imageLight.Unload();
            bestScore.Unload();
            rank.Unload();
            areaName.Unload();
        }

        /// <summary>
        /// Changes are ignored on a disabled panel, and a selected panel refuses Out so it stays on
        /// screen.
        /// </summary>
        public void SetStatus(Status status)
        {
            if (!IsEnable) return;

            if (IsSelected && status == Status.Out) return;

            this.status = status;
            switch (status)
            {
                case Status.Disable:
                    break;

                case Status.In:
                    // The start position matches Ratio 1 in Update's easing: 70 for even areas,
                    // 470 for odd ones.
                    if (AreaNumber % 2 == 0) y = ActiveY - 200;
                    else y = ActiveY + 200;

                    statusCounter.Start(10);
                    bestScore.Start();
                    rank.Start();
                    areaName.Start();

                    break;

                case Status.Active:
                    y = ActiveY;
                    break;

                case Status.Out:
                    y = ActiveY;
                    // Out starts from the resting y, reuses the 10-step counter and plays the
                    // children's end effects.
                    statusCounter.Start(10);
                    bestScore.End();
                    rank.End();
                    areaName.End();
                    break;
            }
        }

        /// <summary>
        /// Advances the counter and the children on every call, then eases y by status and moves
        /// the selection light.
        /// </summary>
        public void Update(int frame)
        {
            if (!IsEnable) return;

            statusCounter.Update();
            float ratio = 0;

            bestScore.Update(frame);
            rank.Update(frame);
            areaName.Update(frame);

            switch (status)
            {
                case Status.Disable:
                    break;

                case Status.In:
                    // The sin² easing gives an offset of 200 at Ratio 1, 100 at Ratio 0.5 and 0 at
                    // Ratio 0, which is the resting y.
                    ratio = (float) Irisium.Math.Pow(Irisium.Math.Sin(statusCounter.Ratio * Irisium.Math.PI / 2), 2);

                    if (AreaNumber % 2 == 0) y = ActiveY - 200 * ratio;
                    else y = ActiveY + 200 * ratio;

                    if (statusCounter.IsFinish)
                    {
                        // Goes through SetStatus so that y snaps exactly to ActiveY.
                        SetStatus(Status.Active);
                    }

                    break;

                case Status.Active:
                    break;

                case Status.Out:
                    // The cos² curve mirrors In: Ratio 1 puts the panel at rest, and Ratio 0 puts
                    // it 200 away.
                    ratio = (float) Irisium.Math.Pow(Irisium.Math.Cos(statusCounter.Ratio * Irisium.Math.PI / 2), 2);

                    if (AreaNumber % 2 == 0) y = ActiveY - 200 * ratio;
                    else y = ActiveY + 200 * ratio;

                    if (statusCounter.IsFinish)
                    {
                        // Set directly rather than through SetStatus, so the IsEnable and
                        // IsSelected guards there do not apply.
                        status = Status.Disable;
                    }
                    break;
            }

            if (IsSelected)
            {
                selectedCounter += 0.1f;
                // The light rises by 0.1 per update and falls by 0.05, so it reaches full strength
                // in 10 updates and fades out in 20. The clamps keep it inside 0 to 1.
                if (selectedLightRatio < 1)
                {
                    selectedLightRatio += 0.1f;
                    if (selectedLightRatio > 1) selectedLightRatio = 1;
                }
            }
            else
            {
                if (selectedLightRatio > 0)
                {
                    selectedLightRatio -= 0.05f;
                    if (selectedLightRatio < 0) selectedLightRatio = 0;
                }
            }
        }

        public void Draw(int frame)
        {
            // Disabled panels, and panels in Disable status, draw nothing at all, not even a
            // fading light.
            if (!IsEnable) return;

            switch (status)
            {
                case Status.Disable:
                    return;

                case Status.In:
                    // At Ratio 0.5 the alpha is 255 - 127 = 128. Ratio 0 gives the full 255 that
                    // Active uses.
                    image.Color.Alpha = 255 - (int)(255 * statusCounter.Ratio);
                    break;

                case Status.Active:
                    image.Color.Alpha = 255;
                    break;

                case Status.Out:
                    // Out uses the opposite alpha curve: Ratio 1 is fully opaque and Ratio 0 is
                    // fully transparent.
                    image.Color.Alpha = (int)(255 * statusCounter.Ratio);
                    break;
            }


            image.Draw(x, y);
            // Children are placed relative to the panel's current x and y, so they move with it
            // during In and Out.
            bestScore.Draw(frame, x - 7, y + 80);
            rank.Draw(frame, x + 10, y + 140);
            areaName.Draw(frame, x + 15, y - 100);

            
            if (selectedLightRatio > 0)
            {
                // Full light gives an alpha of 150. The light is drawn after the image and the
                // children, so it lies on top of them.
                imageLight.Color.Alpha = (int)(150 * selectedLightRatio);
                imageLight.Draw(x, y);
            }
        }
    }
}
