/*
 * Shows one manual page image at a time and animates it in from the top, left or right, or out.
 * Each animation runs over a LimitCounter started at 5, after which the page rests as Active or is
 * hidden as Disable. TopIn, LeftIn and RightIn take a page index from 0 to 6, set the phase and
 * load that page. Out fades away the page already loaded. Update has to run each frame before
 * Draw, because Update advances the counter and computes the offset and alpha that Draw applies.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;

using Irisium;
using IrisiumApp.Container;

namespace IrisiumApp.Scene.ManualPage
{
    public class ManualPage
    {
        private GameContainer container;
        private Image image;

        /// <summary>
        /// Current phase. While it is Disable, Update and Draw return at once.
        /// </summary>
        private Status status;

        /// <summary>
        /// Times each transition. TopIn, LeftIn, RightIn and Out start it at 5; Active does not.
        /// </summary>
        private LimitCounter statusCounter;

        private float positionX, positionY;
        private int alpha;

        public ManualPage(GameContainer container)
        {
            this.container = container;
            this.positionX = 0;
            this.positionY = 0;
            this.alpha = 0;
            this.statusCounter = new LimitCounter();

            // Starts hidden with no image loaded, so an In call is needed before anything shows.
            this.SetStatus(Status.Disable);
        }

        public void Unload()
        {
            // image stays null until the first page is loaded.
            if (this.image != null)
            {
                this.image.Unload();
            }
        }

        /// <summary>
        /// 各ページの情報
        /// </summary>
        private void LoadPage(int pageNumber)
        {
            // The previous page is released before the next one is created, so at most one page
            // image is held at a time.
            if(this.image != null)
                this.image.Unload();

            ImageResource imageRsc=null;
            // Indexes 0 to 6 map to ManualFirst, ManualPage1 to ManualPage5, and ManualLast. Any
            // other number leaves imageRsc null, and it is passed to Image unchanged.
            switch (pageNumber)
            {
                case 0:
                    imageRsc = this.container.Resouce.ManualFirst;
                break;
                case 1:
                    imageRsc = this.container.Resouce.ManualPage1;
                    break;
                case 2:
                    imageRsc = this.container.Resouce.ManualPage2;
                    break;
                case 3:
                    imageRsc = this.container.Resouce.ManualPage3;
                    break;
                case 4:
                    imageRsc = this.container.Resouce.ManualPage4;
                    break;
                case 5:
                    imageRsc = this.container.Resouce.ManualPage5;
                    break;
                case 6:
                    imageRsc = this.container.Resouce.ManualLast;
                    break;

            }
            this.image = new Image(this.container.Screen, imageRsc, this.GetType().Name + "_image");
            // The hotspot is centred and the page is scaled 1.2 with additive blending. Draw puts
            // the centre at half the window width and at y 200, plus the current offset.
            this.image.Hotspot.Center();
            this.image.Scale.X = 1.2f;
            this.image.Scale.Y = 1.2f;
            this.image.BlendMode = BlendMode.Add;
        }

        /// <summary>
        /// Sets the start values for the new phase. The moving phases also restart the counter;
        /// Active only fixes the rest pose at offset (0, 0) with alpha 255.
        /// </summary>
        private void SetStatus(Status status)
        {
            this.status = status;
            switch (this.status)
            {
                case Status.TopIn:
                    this.positionY = 0;
                    this.positionX = 0;
                    this.alpha = 0;
                    this.statusCounter.Start(5);
                break;
                case Status.Out:
                    this.positionY = 0;
                    this.positionX = 0;
                    this.alpha = 255;
                    this.statusCounter.Start(5);
                    break;
                case Status.LeftIn:
                    this.positionY = 0;
                    this.positionX = 500;
                    this.alpha = 0;
                    this.statusCounter.Start(5);
                    break;
                case Status.RightIn:
                    this.positionY = 0;
                    this.positionX = 500;
                    this.alpha = 0;
                    this.statusCounter.Start(5);
                    break;
                case Status.Active:
                    this.positionY = 0;
                    this.positionX = 0;
                    this.alpha = 255;
                    break;
            }
        }

        public void LeftIn(int pageIndex)
        {
            // The phase is set before the page loads. Out loads nothing, so the page already shown
            // keeps being drawn as it fades.
            this.SetStatus(Status.LeftIn);
            this.LoadPage(pageIndex);
        }
        public void RightIn(int pageIndex)
        {
            this.SetStatus(Status.RightIn);
            this.LoadPage(pageIndex);
        }
        public void TopIn(int pageIndex)
        {
            this.SetStatus(Status.TopIn);
            this.LoadPage(pageIndex);
        }
        public void Out()
        {
            this.SetStatus(Status.Out);
        }

        public void Update(int frame)
        {
            if (status == Status.Disable)
                return;
            // The counter advances only while it is unfinished. On the step where it finishes, Out
            // becomes Disable and any other phase becomes Active, and the switch below then sees
            // the new phase.
            if (this.statusCounter.IsFinish == false)
            {
                statusCounter.Update();
                if (this.statusCounter.IsFinish == true)
                {
                    if (status == Status.Out)
                        this.SetStatus(Status.Disable);
                    else
                        this.SetStatus(Status.Active);
                }
            }
            // Position and alpha follow the counter's Ratio r. TopIn sits 500 * r above rest with
            // alpha (1 - r) * 255; r 0.5 gives -250 and 127. Active and Disable are not listed, so
            // they keep the values SetStatus gave them.
            switch (this.status)
            {
                case Status.TopIn:
                    this.positionY = -500 * this.statusCounter.Ratio;
                    this.positionX = 0;
                    this.alpha = (int)((1 - this.statusCounter.Ratio) * 255);
                break;
                case Status.Out:
                    // Out moves down by 500 * (1 - r) with alpha r * 255; r 0.2 gives 400 and 51.
                    this.positionY = 500 * (1-this.statusCounter.Ratio);
                    this.positionX = 0;
                    this.alpha = (int)(this.statusCounter.Ratio * 255);
                break;
                case Status.LeftIn:
                    this.positionY = 0;
                    // LeftIn offsets x by +500 * r and RightIn by -500 * r. Both use the same
                    // alpha formula as TopIn.
                    this.positionX = 500 * this.statusCounter.Ratio;
                    this.alpha = (int)((1 - this.statusCounter.Ratio) * 255);
                    break;
                case Status.RightIn:
                    this.positionY = 0;
                    this.positionX = -500 * this.statusCounter.Ratio;
                    this.alpha = (int)((1 - this.statusCounter.Ratio) * 255);
                    break;
            }
        }
        public void Draw(int frame)
        {
            if(this.status == Status.Disable)
                return;
            if (this.image != null)
            {
                this.image.Color.Alpha = this.alpha;
                // Alpha is copied into the image on every Draw, because Update only stores it in
                // the field.
                this.image.Draw(container.WindowWidth / 2.0f + this.positionX, 200.0f + this.positionY);
            }
        }
        private enum Status
        {
            Disable,
            TopIn,
            LeftIn,
            RightIn,
            Out, Active
        }
    }
}
