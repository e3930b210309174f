/*
 * Fades a full-screen backdrop in and out at the window center, using 600-frame counters. The
 * Status enum is private, so callers drive it only through Start, which enters In, and Out. Update
 * computes alpha from the counter Ratio and moves In to Active, and Out to Disable, when the
 * counter finishes.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using IrisiumApp.Container;
using Irisium;

namespace IrisiumApp.Stage.View
{
    public class SpaceBack
    {
        enum Status
        {
            Disable,
            In,
            Active,
            Out,
        }

        GameContainer container;
        Image image;

        Status status;
        LimitCounter statusCounter;

        public SpaceBack(GameContainer container)
        {
            this.container = container;
            this.image = new Image(container.Screen, container.Resouce.TitleSpaceBack, (this.GetType().Name + "_image"));
            // With a centered hotspot, drawing at half the window size centers the image on
            // screen.
            this.image.Hotspot.Center();

            this.statusCounter = new LimitCounter();
            this.SetStatus(Status.Disable);
        }

        public void Unload()
        {
            this.image.Unload();
        }

        void SetStatus(Status status)
        {
            this.status = status;
            switch (this.status)
            {
                case Status.In:
                    // Restarts the counter, so calling Start again mid-fade begins the fade over.
                    this.statusCounter.Start(600);
                    this.image.Color.Alpha = 0;
                    break;

                case Status.Active:
                    this.image.Color.Alpha = 255;
                    break;

                case Status.Out:
                    this.statusCounter.Start(600);
                    this.image.Color.Alpha = 255;
                    break;
            }
        }

        public void Update(int frame, StageEnvironment environment)
        {
            if(this.status == Status.Disable)return;

            // The counter advances before Ratio is read, so the first Update after Start already
            // uses an advanced Ratio.
            this.statusCounter.Update();
            switch (this.status)
            {
                case Status.In:
                    // For example, a Ratio of 0.25 gives (int)(255 * 0.75) = 191.
                    this.image.Color.Alpha = (int)(255 * (1.0f - this.statusCounter.Ratio));
                    if(this.statusCounter.IsFinish){
                        this.SetStatus(Status.Active);
                    }
                    break;

                case Status.Active:
                    this.image.Color.Alpha = 255;
                    break;

                case Status.Out:
                    // Uses Ratio directly, the complement of the In expression; a Ratio of 0.25
                    // gives 63.
                    this.image.Color.Alpha = (int)(255 * this.statusCounter.Ratio);
                    if (this.statusCounter.IsFinish)
                    {
                        this.SetStatus(Status.Disable);
                    }
                    break;
            }
                    
        }

        public void Draw(int frame, StageEnvironment environment)
        {
            if(this.status == Status.Disable)return;

            this.image.Draw(this.container.WindowWidth / 2.0f, this.container.WindowHeight / 2.0f);
        }

        public void Start()
        {
            this.SetStatus(Status.In);
        }

        public void Out()
        {
            this.SetStatus(Status.Out);
        }
    }
}
