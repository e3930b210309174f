/*
 * Serves as a base for enemies that explode when destroyed: Destroyed spawns an explosion effect
 * with a random size from Get(300, 1000) / 100, plays a sound and marks the enemy finished without
 * calling the base Destroyed. destroyedCounter is created for subclasses.
 */
using System;
using IrisiumApp.Container;
using IrisiumApp.Effect;
using IrisiumApp.Stage;
namespace IrisiumApp.Enemy
{
	// 爆発する敵
	public abstract class EnemyBomb : Enemy
	{
		protected Irisium.LimitCounter destroyedCounter;

		public EnemyBomb(GameContainer container, IStageListener playScene, Player.Player player)
			:base(container,playScene,player)
		{
			destroyedCounter = new Irisium.LimitCounter();
		}
		public override void Destroyed()
		{
			stageListener.CreateEffect(new BreakExplodeEffect(gameContainer, X, Y, 10, gameContainer.Random.Get(300, 1000) / 100.0f));
			IsFinish = true;
			gameContainer.Resouce.SoundExplosion.Play();
		}
		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame,environment);
		}
	}
}
