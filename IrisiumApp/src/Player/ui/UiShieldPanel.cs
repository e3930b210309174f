/*
 * Draws and animates the top HUD panel: shield HP bar, a trailing red bar showing recent damage,
 * area score, combo count and multiplier, and the pause button. A Status state machine slides the
 * panel in and out via baseY and tints the HP bar; Disable, the default, stops both Update and
 * Draw. Damage and HpRecover set the target HP, and Update then eases the displayed bars toward it
 * each frame before Draw renders them.
 */
using System;
using Sce.PlayStation.Core.Input;
using Irisium;
using IrisiumApp.Container;

namespace IrisiumApp.Player.ui
{
	public class UiShieldPanel
	{
		private GameContainer container=null;

		private Irisium.Image imagePanel;
		private Irisium.Image imageHpBar;
		private Irisium.Image imageLastHpBar;

		/// <summary>
		/// hpDraw is the displayed HP value easing toward hpPlayer; lastHpDraw is the trailing
		/// damage bar, which lags behind hpDraw.
		/// </summary>
		private float hpDraw;
		private float lastHpDraw;
		private float hpPlayer;

		private UiNumberManager scoreDrawer;
		private UiNumberManager comboDrawer;
		private UiComboScoreUpRatioManager comboScoreUpRatioDrawer;


		private Irisium.Image imageComboRatio;
		private PauseButton pauseButton;
		private float baseY=0;

		/// <summary>
		/// lastDamageCounter holds the trailing bar in place for 45 updates after a hit;
		/// damageFlushCounter drives the red flash and shake on shocking hits.
		/// </summary>
		private LimitCounter lastDamageCounter;
		private LimitCounter damageFlushCounter;
		private float damageShockX=0;
		private float damageShockY=0;

		public enum Status{
			Disable,
			In,
			Active,
			Berserker,
			Out
		}

		private Status status;
		private LimitCounter statusCounter=new LimitCounter();
		private float colorRatioSeed=0;

		public UiShieldPanel (GameContainer container)
		{

			this.container = container;
			colorRatioSeed=0;
			baseY = 0;


			imageHpBar = new Irisium.Image (this.container.Screen, container.Resouce.UiSheildBar,this.GetType().Name + "_imageBar");
			imageHpBar.DrawArea.Width = 250;
			imageHpBar.DrawArea.Height = 12;

			imageLastHpBar = new Irisium.Image (this.container.Screen, container.Resouce.UiSheildBar,this.GetType().Name + "_imageLastHpBar");
			imageLastHpBar.DrawArea.Width = 250;
			imageLastHpBar.DrawArea.Height = 12;
			imageLastHpBar.Color.Red = 180;
			imageLastHpBar.Color.Green = 0;
			imageLastHpBar.Color.Blue = 0;

			imagePanel = new Irisium.Image (this.container.Screen, container.Resouce.UiSheildPanel,this.GetType().Name + "_imagePanel");

			scoreDrawer = new UiNumberManager(container,6);

			comboDrawer =new UiNumberManager(container,3);
			comboScoreUpRatioDrawer = new UiComboScoreUpRatioManager(container);

			imageComboRatio = new Irisium.Image (this.container.Screen, container.Resouce.UiComboRatio,this.GetType().Name + "_imageComboRatio");
			imageComboRatio.Hotspot.Center ();
			imageComboRatio.BlendMode=Irisium.BlendMode.Add;

			lastDamageCounter = new LimitCounter ();
			damageFlushCounter = new LimitCounter ();
			damageShockX = 0;
			damageShockY = 0;

			pauseButton  = new PauseButton(container);
			HpRecover ();
		}


		/// <summary>
		/// Resets the berserker colour phase on every change. Berserker leaves baseY untouched, so
		/// it does not move the panel.
		/// </summary>
		public void SetStatus(Status status){
			this.status = status;

			colorRatioSeed = 0.0f;
			switch (this.status) 
			{
			case Status.In:
				baseY = -100;
				statusCounter.Start (60);
				break;
			case Status.Active:
				baseY = 0f;
				break; 
			case Status.Berserker:
				break;
			case Status.Out:
				baseY = 0f;
				statusCounter.Start (15);
				break;

			}

		}

		public void Unload ()
		{
			imageHpBar.Unload ();
			imageLastHpBar.Unload ();
			imagePanel.Unload ();
			imageComboRatio.Unload ();
			comboDrawer.Unload ();
			comboScoreUpRatioDrawer.Unload ();
			scoreDrawer.Unload ();
			pauseButton.Unload ();
		}

		/// <summary>
		/// baseY is computed from the ratio before the counter advances. In and Out use mirrored
		/// formulas, so the panel travels the same 100 units in opposite directions over 60 and 15
		/// updates.
		/// </summary>
		public void Update(int frame,int areaScore,int comboValue,float comboRatio)
		{
			if (status == Status.Disable) return;
			pauseButton.Update (frame);
			switch (status) {
			case Status.In:

				baseY = statusCounter.Ratio * -100;
				statusCounter.Update ();

				if (statusCounter.IsFinish) {
					SetStatus( Status.Active);
				}
				imageHpBar.Color.Red = 0;
				imageHpBar.Color.Green = 255;
				imageHpBar.Color.Blue = 100;
				break; 
			case Status.Out:

				baseY = (1- statusCounter.Ratio) * -100;
				statusCounter.Update ();

				if (statusCounter.IsFinish) {
					SetStatus( Status.Disable);
				}
				imageHpBar.Color.Red = 0;
				imageHpBar.Color.Green = 255;
				imageHpBar.Color.Blue = 100;
				break; 
			case Status.Active:
				imageHpBar.Color.Red = 0;
				imageHpBar.Color.Green = 255;
				imageHpBar.Color.Blue = 100;
				break; 
				
			case Status.Berserker:
				// Advancing the phase by 0.8 per update makes green and blue pulse between 50 and
				// 150 over red 255.
				colorRatioSeed += 0.8f;

				imageHpBar.Color.Red = 255;
				imageHpBar.Color.Green = (int)(50 * Irisium.Math.Cos(colorRatioSeed) + 100);
				imageHpBar.Color.Blue = (int)(50 * Irisium.Math.Cos(colorRatioSeed) + 100);
				break; 
			
			}

			if (!damageFlushCounter.IsFinish) {
				// In Active state, the flash brightens red to 50 + ratio*150, overriding the 0 set
				// above. The shake offset is random, scaled by the same ratio, so it fades as the
				// flash fades.
				if (status == Status.Active) imageHpBar.Color.Red = 50 + (int)(damageFlushCounter.Ratio * 150);
				damageFlushCounter.Update ();
				damageShockX = container.Random.Get (-20, 20) * damageFlushCounter.Ratio;
				damageShockY = container.Random.Get (-10, 10) * damageFlushCounter.Ratio;
			} else {
				if (status == Status.Active )  imageHpBar.Color.Red = 50 ;
				damageShockX = 0;
				damageShockY = 0;
			}

			// Decreases ease by 10% of the gap per update (100 to 50 shows 95, then 90.5, and so
			// on), while increases jump at once.
			if (hpDraw > hpPlayer) {
				hpDraw += (hpPlayer - hpDraw) * 0.1f;
			} else {
				hpDraw = hpPlayer;
			}

			//HPの表示
			if (!lastDamageCounter.IsFinish) {
				lastDamageCounter.Update ();
			} else {
				// The trail only shrinks; after a heal it can sit below hpDraw and stays hidden
				// under the main bar, which is drawn over it.
				if (hpDraw < lastHpDraw) {
					lastHpDraw += (hpDraw - lastHpDraw) * 0.1f;
				}
			}



			scoreDrawer.Number = areaScore;
			comboDrawer.Number=comboValue;
			comboScoreUpRatioDrawer.Number= GameContainer.ConvertScoreUpRatioForCombo(comboValue);
			comboScoreUpRatioDrawer.Update (frame);
			// Pulses between 50 and 250, scaled by comboRatio, so a ratio of 0 hides the
			// multiplier image.
			imageComboRatio.Color.Alpha = (int)((100 * Irisium.Math.Cos (frame) + 150) * comboRatio);

		}
	
		public void Draw (int frame)
		{
			if (status == Status.Disable) return;

			// The trailing bar is drawn first so the HP bar covers all but the lost portion; green
			// toggles between 0 and 200 every two frames to flicker.
			imageLastHpBar.Scale.X = lastHpDraw/ Shield.HpMax;
			imageLastHpBar.Color.Red = 250;
			imageLastHpBar.Color.Green =frame/2%2*200;
			imageLastHpBar.Color.Alpha = 160;
			imageLastHpBar.Draw (5 + damageShockX, 13 +damageShockY+baseY);


			imageHpBar.Scale.X = hpDraw/ Shield.HpMax;
			imageHpBar.Draw (5 + damageShockX, 13 +damageShockY+baseY);

			imagePanel.Draw (2 + damageShockX, 5 +damageShockY+baseY);
			scoreDrawer.Draw (frame, 87 + damageShockX+60, 84 + damageShockY+baseY, 0);
			imageComboRatio.Draw (68 + damageShockX+10, 57 + damageShockY+baseY);
			comboDrawer.Draw (frame, 75 + damageShockX+10,50 + damageShockY+baseY, 0);
			comboScoreUpRatioDrawer.Draw (frame, 135 + damageShockX+10, 50 + damageShockY+baseY, 0);
			pauseButton.Draw (35 + damageShockX, 50 +damageShockY+baseY+25);
		}


		/// <summary>
		/// The trail start is taken only when no trail is pending, so rapid hits extend one trail
		/// from the HP before the first hit, while each hit restarts the 45-update hold.
		/// </summary>
		public void Damage(float hp,bool shock)
		{
			hpPlayer = hp;
			if (lastDamageCounter.IsFinish) {
				lastHpDraw = hpDraw;
			}

			lastDamageCounter.Start (45);
			if (shock) damageFlushCounter.Start (5);
		}

		public void HpRecover()
		{
			hpPlayer = Shield.HpMax;
			hpDraw = Shield.HpMax;
			lastHpDraw = Shield.HpMax;
		}

		/// <summary>
		/// Pause taps count only while the panel is fully shown, not while it slides in or out.
		/// </summary>
		public bool PauseButtonCheck(Irisium.IPointStatus point)
		{
			if (status == Status.Active || status == Status.Berserker) {
				return pauseButton.PushCheck (point);
			
			} else
			return false;
		}
	}
}
