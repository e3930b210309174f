/*
 * A green armor plate laid over the second boss body. It copies the body's position and rotation
 * and shows its wear through the sprite frame. It has 400 hp on every level, scores nothing, and
 * marks itself finished once it is no longer alive. BreakForBodyBroken empties it at once with a
 * burst and debris.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Effect;
using IrisiumApp.Player;
using IrisiumApp.Stage;

namespace IrisiumApp.Enemy
{
	public class EnemyB02_Armor : Enemy
	{
		private ImageChain image;

		private Enemy body;

		public override ScoreType ScoreType
		{
			get
			{
				return ScoreType.None;
			}
		}

		public override float X
		{
			get
			{
				return image.DrawArea.X;
			}
			protected set
			{
				image.DrawArea.X = value;
			}
		}

		public override float Y
		{
			get
			{
				return image.DrawArea.Y;
			}
			protected set
			{
				image.DrawArea.Y = value;
			}
		}

		public override float Rotate
		{
			get
			{
				return image.Rotate;
			}
			protected set
			{
				image.Rotate = value;
			}
		}

		protected override float LifeDrawPointX
		{
			get
			{
				return X;
			}
		}

		protected override float LifeDrawPointY
		{
			get
			{
				return Y;
			}
		}

		public EnemyB02_Armor(GameContainer container, float x, float y, IStageListener listener, EnemyB02 body, Player.Player player)
			: base(container, listener, player)
		{
			image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss2);
			image.Frame.Width = 64;
			image.Frame.Height = 64;
			image.Frame.Index = 0;
			image.Hotspot.X = 52f;
			image.Hotspot.Y = 32f;
			image.Scale.X = 1.5f;
			image.Scale.Y = 1.5f;
			X = x;
			Y = y;
			hp = (hpMax = 400f);
			this.body = body;
			bodyColorType = BodyColorType.Green;
			IsAmmor = true;
		}

		public override void Draw(int frame, StageEnvironment environment)
		{
			// The frame moves in steps of 4 for each eighth of lost hp. Full hp gives 0, half hp
			// gives 16, and zero hp gives 32.
			image.Frame.Index = (int)((1f - hpRatio) * 8f) * 4;
			SetDefaultColor(body, image, environment);
			// Position is copied again at draw time so the plate sits on the body even if the body
			// moved after this plate's Update.
			X = body.X;
			Y = body.Y;
			image.Draw();
		}

		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame, environment);
			if (!IsAlive)
			{
				// Marked finished as soon as it is no longer alive, but it still follows the body
				// for this frame.
				IsFinish = true;
			}
			Rotate = body.Rotate;
			X = body.X;
			Y = body.Y;
		}

		public override void Destroyed()
		{
			base.Destroyed();
		}

		public override void Unload()
		{
		}

		public void BreakForBodyBroken()
		{
			// Sets hp to 0 so the next Update finishes the plate. Then it throws one burst and 30
			// parts effects within 50 horizontally and 20 vertically.
			hp = 0f;
			stageListener.CreateEffect(new BreakExplodeEffect(gameContainer, X, Y, 0, 0f));
			for (int i = 0; i < 30; i++)
			{
				CreatePartsBreakEffect(1, X + gameContainer.Random.Get(-50, 50), Y + gameContainer.Random.Get(-20, 20));
			}
		}
	}
}
