/*
 * A purple armor plate laid over an EnemyB01_Gun. It copies the turret's position and rotation on
 * each Update and shows its wear through the sprite frame. It has its own hp, 350 on Hard and 200
 * otherwise, scores nothing, and marks itself finished as soon as it is no longer alive. The
 * turret can also break it outright through BreakForBodyBroken.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Effect;
using IrisiumApp.Player;
using IrisiumApp.Stage;

namespace IrisiumApp.Enemy
{
	public class EnemyB01_GunArmor : Enemy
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

		public EnemyB01_GunArmor(GameContainer container, float x, float y, IStageListener listener, EnemyB01_Gun body, Player.Player player)
			: base(container, listener, player)
		{
			image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss1);
			image.Frame.Width = 128;
			image.Frame.Height = 32;
			image.Frame.Index = 4;
			image.Hotspot.X = 64f;
			image.Hotspot.Y = 16f;
			// Mirrored together with the turret so the plate lines up with the turret sprite.
			image.IsReverseX = body.IsReverseX;
			X = x;
			Y = y;
			if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
			{
				hp = (hpMax = 350f);
			}
			else
			{
				hp = (hpMax = 200f);
			}
			this.body = body;
			bodyColorType = BodyColorType.Purple;
			IsAmmor = true;
		}

		public override void Draw(int frame, StageEnvironment environment)
		{
			// The frame steps by 2 for each thirtieth of lost hp. Full hp gives 4, half hp gives 4
			// + 15 * 2 = 34, and zero hp gives 64.
			image.Frame.Index = 4 + (int)((1f - hpRatio) * 30f) * 2;
			SetDefaultColor(body, image, environment);
			image.Draw();
		}

		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame, environment);
			if (!IsAlive)
			{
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
			// parts effects spread within 50 horizontally and 20 vertically.
			hp = 0f;
			stageListener.CreateEffect(new BreakExplodeEffect(gameContainer, X, Y, 0, 0f));
			for (int i = 0; i < 30; i++)
			{
				CreatePartsBreakEffect(1, X + gameContainer.Random.Get(-50, 50), Y + gameContainer.Random.Get(-20, 20));
			}
		}
	}
}
