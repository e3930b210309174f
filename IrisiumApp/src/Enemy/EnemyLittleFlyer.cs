/*
 * Base for small flying enemies that die in one of two ways. Usually they burst at once into a few
 * small explosions. Sometimes, on High graphics, they fall while burning until a timer runs out or
 * they reach the ground. Destroyed picks the way and starts it; Update ends the fall.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Effect;
using IrisiumApp.Player;
using IrisiumApp.Stage;

namespace IrisiumApp.Enemy
{
	public abstract class EnemyLittleFlyer : Enemy
	{
		protected LimitCounter destroyedCounter;

		public EnemyLittleFlyer(GameContainer container, IStageListener playScene, Player.Player player)
			: base(container, playScene, player)
		{
			destroyedCounter = new LimitCounter();
		}

		public override void Destroyed()
		{
			// The enemy falls only when a random draw is 0 and graphics are High or above. It is
			// not finished here, so Update must end it later.
			if (gameContainer.Random.Get(0, 5) == 0 && gameContainer.Option.Data.GraphicLevel >= OptionManager.GameGraphic_High)
			{
				int fallFrames = gameContainer.Random.Get(30, 150);
				destroyedCounter.Start(fallFrames);
				// Keeps burnCounter running for the whole fall.
				burnCounter.Start(fallFrames);
				gameContainer.Resouce.SoundExplosion.Play();
				int effectCount = ((gameContainer.Option.Data.GraphicLevel >= OptionManager.GameGraphic_High) ? gameContainer.Random.Get(2, 5) : gameContainer.Random.Get(1, 3));
				for (int i = 0; i < effectCount; i++)
				{
					stageListener.CreateEffect(new BreakMiniExplodeEffect(gameContainer, X, Y, gameContainer.Random.Get(300, 1000) / 100f));
				}
				return;
			}
			// The immediate death throws a count of mini explosions drawn by Get(2, 5) on High
			// graphics or Get(1, 3) otherwise, then finishes the enemy.
			int explodeCount = ((gameContainer.Option.Data.GraphicLevel >= OptionManager.GameGraphic_High) ? gameContainer.Random.Get(2, 5) : gameContainer.Random.Get(1, 3));
			gameContainer.Resouce.SoundExplosion.Play();
			for (int j = 0; j < explodeCount; j++)
			{
				stageListener.CreateEffect(new BreakMiniExplodeEffect(gameContainer, X, Y, gameContainer.Random.Get(300, 1000) / 100f));
			}
			IsFinish = true;
		}

		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame, environment);
			if (!destroyedCounter.IsFinish)
			{
				destroyedCounter.Update();
				// The fall ends on whichever comes first: the 30–150 frame counter running out, or
				// the enemy reaching the ground line when the stage has ground. Either way it
				// finishes with a burst of mini explosions and one sound.
				if (destroyedCounter.IsFinish || (environment.IsGrand && environment.GrandY <= Y))
				{
					IsFinish = true;
					for (int i = 0; i < gameContainer.Random.Get(4, 6); i++)
					{
						stageListener.CreateEffect(new BreakMiniExplodeEffect(gameContainer, X, Y, gameContainer.Random.Get(300, 1000) / 100f));
					}
					gameContainer.Resouce.SoundExplosion.Play();
				}
			}
		}
	}
}
