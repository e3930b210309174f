/*
 * Base for enemies whose destruction is a timed run of small explosions rather than an instant
 * removal. Destroyed starts a random count on destroyedCounter and burnCounter. Update advances
 * that count and removes the enemy with a final burst when it ends.
 */
namespace IrisiumApp.Enemy
{
    using Irisium;
    using IrisiumApp.Container;
    using IrisiumApp.Effect;
    using IrisiumApp.Enemy.Weapon;
    using IrisiumApp.Stage;

    public abstract class EnemyTank : Enemy
    {
        protected LimitCounter destroyedCounter;

        public EnemyTank(GameContainer container, IStageListener playScene, Player.Player player)
            : base(container, playScene, player)
        {
            destroyedCounter = new LimitCounter();
        }

        public override void Destroyed()
        {
            // 破壊カウンタを開始する
            int destroyedCount = gameContainer.Random.Get(30, 50);
            // The same random length, from Get(30, 50), drives both the explosion sequence and the
            // burn.
            destroyedCounter.Start(destroyedCount);
            burnCounter.Start(destroyedCount);
        }

        public override void Update(int frame, StageEnvironment environment)
        {
            base.Update(frame, environment);

            if (!destroyedCounter.IsFinish)
            {
                // The divisor is redrawn each frame from 3 to 6, giving irregular blasts up to 70
                // pixels left or right.
                if (destroyedCounter.Count % gameContainer.Random.Get(3, 6) == 0)
                {
                    stageListener.CreateEffect(
                        new BreakMiniExplodeEffect(gameContainer,
                            X + gameContainer.Random.Get(-70, 70),
                            Y, gameContainer.Random.Get(300, 1000) / 100f));
                    gameContainer.Resouce.SoundExplosion.Play();
                }


                destroyedCounter.Update();
                if (destroyedCounter.IsFinish)
                {
                    this.IsFinish = true;

                    // The final burst is seven explosions, 20 apart from -60 to 60, with one
                    // explosion sound.
                    for (int i = -60; i <= 60; i += 20)
                    {
                        stageListener.CreateEffect(
                            new BreakMiniExplodeEffect(gameContainer,
                                X + i, Y + gameContainer.Random.Get(-30, 30),
                                gameContainer.Random.Get(300, 1000) / 100f));
                    }
                    gameContainer.Resouce.SoundExplosion.Play();
                }
            }
        }
    }
}
