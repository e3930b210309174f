/*
 * Shows a lock-on marker over an enemy. FadeIn(enemy) stores the target, zeroes alpha and restarts
 * a 5-tick counter. Update(frame) advances that counter and animates scale and alpha through In,
 * Active and Out, blinking while Active. It also copies the enemy's X and Y onto the marker while
 * a target is held. When Out finishes, the state returns to Disible and the target is dropped.
 */
using Irisium;

using IrisiumApp.Enemy;

namespace IrisiumApp.Player.Weapon.Hub
{
    public class HubRocketLocked
    {
        IrisiumApp.Container.GameContainer container;

        Image image;
        Image imageBack;

        Status status;
        Irisium.LimitCounter statusCounter;

        /// <summary>
        /// Set by FadeIn and cleared when Out finishes, and while null the marker keeps its last
        /// position.
        /// </summary>
        Enemy.Enemy targetEnemy;

        public HubRocketLocked(IrisiumApp.Container.GameContainer container)
        {
            this.container = container;

            image = new Image(this.container.Screen, this.container.Resouce.HubRocketLocked, this.GetType().Name + "_image");
            image.Hotspot.Center();
            image.Color.Alpha = 150;

            imageBack = new Image(this.container.Screen, this.container.Resouce.HubBack, this.GetType().Name + "_imageBack");
            imageBack.Scale.X = 2;
            imageBack.Scale.Y = 2;
            imageBack.Color.Alpha = 50;
            imageBack.Hotspot.Center();

            this.status = Status.Disible;
            statusCounter = new LimitCounter();

            this.targetEnemy = null;
        }

        public void FadeIn(Enemy.Enemy enemy)
        {
            // There is no guard, so a second call restarts the fade and switches target at once.
            this.status = Status.In;
            this.statusCounter.Start(5);

            this.targetEnemy = enemy;

            // Zeroed so the marker does not show at its old alpha before the first Update.
            image.Color.Alpha = 0;
        }

        public void FadeOut()
        {
            this.status = Status.Out;
            this.statusCounter.Start(5);
        }

        public void Disible()
        {
            // Hides the marker at once without restarting the counter or clearing targetEnemy.
            this.status = Status.Disible;
        }

        public void Update(int frame)
        {
            if (this.status != Status.Disible)
            {
                this.statusCounter.Update();

                switch (this.status)
                {
                    case Status.Disible:
                        break;

                    case Status.In:
                        // Scale is 1+Ratio and alpha is 150*(1-Ratio). Ratio 1 gives scale 2 at
                        // alpha 0, and Ratio 0 gives scale 1 at alpha 150.
                        image.Scale.X = 1 + 1 * this.statusCounter.Ratio;
                        image.Scale.Y = 1 + 1 * this.statusCounter.Ratio;

                        image.Color.Alpha = (int)(150 * (1 - this.statusCounter.Ratio));

                        if (this.statusCounter.IsFinish)
                        {
                            this.status = Status.Active;
                        }
                        break;

                    case Status.Active:
                        // Frames divisible by 3 drop alpha to 50, so one frame in three is dim.
                        if (frame % 3 == 0) image.Color.Alpha = 50;
                        else image.Color.Alpha = 150;
                        break;

                    case Status.Out:
                        // Out mirrors In: Ratio 1 gives scale 1 at alpha 150, and Ratio 0 gives
                        // scale 2 at alpha 0.
                        image.Scale.X = 1 + 1 * (1 - this.statusCounter.Ratio);
                        image.Scale.Y = 1 + 1 * (1 - this.statusCounter.Ratio);

                        image.Color.Alpha = (int)(150 * this.statusCounter.Ratio);

                        if (this.statusCounter.IsFinish)
                        {
                            this.status = Status.Disible;
                            this.targetEnemy = null;
                        }
                        break;
                }

                // Runs after the switch, so on the tick Out finishes the target is already null
                // and the marker stays where it was.
                if (this.targetEnemy != null)
                {
                    image.DrawArea.X = targetEnemy.X;
                    image.DrawArea.Y = targetEnemy.Y;
                }
            }
        }

        public void Draw()
        {
            if (this.status != Status.Disible)
            {
                image.Draw();
            }
        }

        public void DrawBack()
        {
            // Draws the backdrop with no status check.
            imageBack.Draw();
        }

        public void Unload()
        {
            image.Unload();
            imageBack.Unload();
        }

        private enum Status
        {
            Disible,
            In,
            Active,
            Out,
        }
    }
}
