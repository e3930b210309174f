/*
 * Runs the result screen for one area. It builds the labels, number readouts, rank display and
 * buttons, then passes the per-frame Update and Draw calls on to them. Start zeroes four progress
 * values, and Update raises them one after another. Draw multiplies the area score and each bonus
 * by its progress, so the figures count up in turn and the total and rank follow them. When the
 * last value reaches 1, the best-score label and the buttons for the next step are started, and
 * callers poll the Control methods for presses.
 */
using System;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Scene.Button;
using IrisiumApp.Stage.Area;

namespace IrisiumApp.Scene.Text
{
	public class TextResultManager
	{
		GameContainer	container;
		
		TextResultAreaScore			textResultArea;
		TextResultMaxCombo			textResultMaxCombo;
		TextResultClearTime			textResultClearTime;
		TextResultLife				textResultLife;
		TextResultTotalAreaScore 	textResultTotalAreaScore;
		TextTime					textTimer;
		TextBonus					textTimeBonus;
		TextResultRank				textRank;
		TextBonus					textLifeBonus;
		TextBonus					textComboBonus;
		TextResultScore				textAreaScore;
		TextResultScore				textTotalScore;
		TextComboCount				textComboCount;

		TextBestScore				textBestScore;

		ResultRankManager			rankManager;
		
		ButtonNext					buttonNext;
		ButtonReturnMenu			buttonReturnMenu;
		ButtonBuyTheGame			buttonBuyTheGame;
		ButtonFinish				buttonFinish;

		/// <summary>
		/// Count-up progress for each result row, each running from 0 to 1. Update advances them
		/// strictly in this order: area score, time bonus, combo bonus, life bonus.
		/// </summary>
		float progressAreaScore;
		float progressTime;
		float progressCombo;
		float progressLife;
		/// <summary>
		/// Compared with GameContainer.AreaCount once the count-up ends, to choose between the
		/// finish button and the next button.
		/// </summary>
		int	  areaNumber;

		/// <summary>
		/// Set by Start. When true, the best-score label is started only after the count-up
		/// finishes.
		/// </summary>
		bool  isBestScore;
		
		public TextResultManager( GameContainer container )
		{
			this.container = container;
			
			// Rows are 35 units apart starting at y 200. Column 160 holds the labels, 530 the
			// scores and bonuses, and 350 or 448 the time and combo readouts.
			float amount = 35f;
			float y = 200f + amount * 0;
			textResultArea 			= new TextResultAreaScore( container, 160, y );
			textAreaScore			= new TextResultScore( container, 530, y );

			y = 200f + amount * 1;
			textResultClearTime 	= new TextResultClearTime( container, 160, y );
			textTimer				= new TextTime( container, 350, y );
			textTimeBonus			= new TextBonus( container, 530, y );

			y = 200f + amount * 2;
			textResultMaxCombo 		= new TextResultMaxCombo( container, 160, y );
			textComboCount			= new TextComboCount( container, 448, y );
			textComboBonus 			= new TextBonus( container, 530, y );
			
			y = 200f + amount * 3;
			textResultLife 			= new TextResultLife( container, 160, y );
			textLifeBonus			= new TextBonus( container, 530, y );
			
			// Row 4 is skipped, so the total sits at y 375 with a one-row gap below the life row.
			// Best score, rank label and rank share the next row at y 410.
			y = 200f + amount * 5;
			textResultTotalAreaScore= new TextResultTotalAreaScore( container, 160, y );
			textTotalScore			= new TextResultScore( container, 530, y );
			
			y = 200f + amount * 6;
			textBestScore 					= new TextBestScore( container, 350, y );
			textRank 						= new TextResultRank( container, 600, y );
			
			rankManager						= new ResultRankManager( container, 700, y );
			
			progressAreaScore = 0;
			progressCombo 		= 0;
			progressLife 		= 0;
			progressTime 		= 0;

			// Next and finish share one position. ProgressAllFixed starts only one of the two, and
			// ControlNext accepts a press on either.
			buttonNext		= new ButtonNext( container, 700, 250 );
			buttonFinish	= new ButtonFinish( container, 700, 250 );
			buttonReturnMenu= new ButtonReturnMenu( container, 700, 200f );
			buttonBuyTheGame= new ButtonBuyTheGame( container, 700, 350 );

		}
		
		public void Unload()
		{
			buttonNext.Unload();
			
			textAreaScore.Unload();
			textBestScore.Unload();
			textComboBonus.Unload();
			textComboCount.Unload();
			textLifeBonus.Unload();
			textResultArea.Unload();
			textResultClearTime.Unload();
			textResultLife.Unload();
			textResultMaxCombo.Unload();
			textResultTotalAreaScore.Unload();
			textTimeBonus.Unload();
			textTimer.Unload();
			textTotalScore.Unload();
			textRank.Unload();
			
			buttonNext.Unload();
			buttonFinish.Unload();
			buttonReturnMenu.Unload();
			buttonBuyTheGame.Unload();
			
			rankManager.Unload();
		}
		
		/// <summary>
		/// Restarts the fade-in of the labels and readouts and zeroes every progress value, so a
		/// new call replays the whole count-up. Best score and buttons are not started here but in
		/// ProgressAllFixed.
		/// </summary>
		public void Start( int areaNumber, bool isBestScore )
		{
			textResultArea.Start();
			textResultClearTime.Start();
			textResultMaxCombo.Start();
			textResultLife.Start();
			textResultTotalAreaScore.Start();
			textTimeBonus.Start();
			textTimer.Start();
			textComboBonus.Start();
			textAreaScore.Start();
			textTotalScore.Start();
			textComboBonus.Start();
			textComboCount.Start();
			textLifeBonus.Start();
			textRank.Start();
			
			rankManager.Start();

			this.areaNumber = areaNumber;
			this.isBestScore= isBestScore;

			progressAreaScore = 0;
			progressCombo 		= 0;
			progressLife 		= 0;
			progressTime 		= 0;
		}

		public void End()
		{
			textResultArea.End();
			textResultClearTime.End();
			textResultMaxCombo.End();
			textResultLife.End();
			textResultTotalAreaScore.End();
			textTimeBonus.End();
			textTimer.End();
			textComboBonus.End();
			textAreaScore.End();
			textTotalScore.End();
			textComboBonus.End();
			textComboCount.End();
			textLifeBonus.End();
			textRank.End();
			textBestScore.End();
			
			buttonNext.End();
			buttonFinish.End();
			
			rankManager.End();
		}
		
		private void ProgressFixed()
		{

		}

		/// <summary>
		/// Runs once the life bonus has finished counting, which is the last phase of the count-up.
		/// </summary>
		private void ProgressAllFixed()
		{
			if( isBestScore )
			{
				textBestScore.Start();
			}

			// When the container reports IsTrial, buying the game and returning to the menu are
			// offered instead of continuing.
			if( container.IsTrial )
			{
				buttonBuyTheGame.Start();
				buttonReturnMenu.Start();
			}
			else
			{
				// On the last area, where areaNumber equals GameContainer.AreaCount, the finish
				// button appears; otherwise the next button does.
				if( areaNumber == GameContainer.AreaCount )buttonFinish.Start();
				else									   buttonNext.Start();
			}
		}
		
		public void Update( int frame )
		{
			// Only one phase advances per call, by 0.05, so each phase takes about 20 calls and
			// all four about 80 before ProgressAllFixed runs. Each value is clamped to exactly 1
			// so Draw ends on the full amount.
			if( progressAreaScore < 1 )
			{
				progressAreaScore += 0.05f;
				if( progressAreaScore >= 1 )
				{
					progressAreaScore = 1;
					ProgressFixed();
				}
			}
			else if( progressTime < 1 )
			{
				progressTime += 0.05f;
				if( progressTime >= 1 )
				{
					progressTime = 1;
					ProgressFixed();
				}
			}
			else if( progressCombo < 1 )
			{
				progressCombo += 0.05f;
				if( progressCombo >= 1 )
				{
					progressCombo = 1;
					ProgressFixed();
				}
			}
			else if( progressLife < 1 )
			{
				progressLife += 0.05f;
				if( progressLife >= 1 )
				{
					progressLife = 1;
					ProgressFixed();
					ProgressAllFixed();
				}
			}
			
			// Children are updated on every call, even during the count-up, so their fade counters
			// keep running.
			textResultArea.Update( frame );
			textResultClearTime.Update( frame );
			textResultMaxCombo.Update( frame );
			textResultLife.Update( frame );
			textResultTotalAreaScore.Update( frame );
			textRank.Update( frame );
			textTimeBonus.Update( frame );
			textTimer.Update( frame );
			textComboBonus.Update( frame );
			textAreaScore.Update( frame );
			textTotalScore.Update( frame );
			textComboBonus.Update( frame );
			textComboCount.Update( frame );
			textLifeBonus.Update( frame ); 
			
			textBestScore.Update( frame );
			
			rankManager.Update( frame );

			buttonNext.Update( frame );
			buttonBuyTheGame.Update( frame );
			buttonFinish.Update( frame );
			buttonReturnMenu.Update( frame );

		}
		
		/// <summary>
		/// Returns true for a press on either the next or the finish button, so one caller can
		/// handle both outcomes.
		/// </summary>
		public Boolean ControlNext( IPointStatus point )
		{
			return buttonNext.PushCheck( point ) || buttonFinish.PushCheck( point );
		}

		public Boolean ControlBuyTheGame( IPointStatus point )
		{
			return buttonBuyTheGame.PushCheck( point );
		}

		public Boolean ControlReturnMenu( IPointStatus point )
		{
			return buttonReturnMenu.PushCheck( point );
		}
		
		public void Draw( int frame, int areaScore, StopWatchTimer timer, int timerBonus, 						int maxCombo, int comboBonus, int lifeBonus, IArea currentArea )
		{
			// With no current area nothing is drawn, since the rank lookup below needs it.
			if( currentArea == null )return;
			
			textResultArea.Draw( frame );
			textResultClearTime.Draw( frame );
			textResultMaxCombo.Draw( frame );
			textResultLife.Draw( frame );
			textResultTotalAreaScore.Draw( frame );
			
			// Each value is scaled by its progress and truncated: an area score of 5000 at
			// progress 0.5 shows 2500.
			textAreaScore.Draw( (int)( areaScore * progressAreaScore ) );
			textTimer.Draw( timer );
			textTimeBonus.Draw( (int)( timerBonus * progressTime ) );
			textComboCount.Draw( maxCombo );
			textComboBonus.Draw( (int)( comboBonus * progressCombo ) );
			textLifeBonus.Draw( (int)( lifeBonus * progressLife ) );
			
			// The total is the sum of the scaled values, so it rises through each phase. An area
			// score of 5000 at progress 1 plus a time bonus of 1200 at 0.5 gives (int)(5000 + 600)
			// = 5600, while the combo and life terms are still 0.
			int totalScore 	= (int)( areaScore * progressAreaScore
									+ timerBonus * progressTime
									+ comboBonus * progressCombo
									+ lifeBonus * progressLife
									);

			textTotalScore.Draw( totalScore );

			textBestScore.Draw( frame );
			
			// The rank index is looked up from the partial total, so the rank shown can change
			// while the count-up runs.
			rankManager.Draw( frame, currentArea.GetRankIndex( totalScore ) );
			
			textRank.Draw( frame );

			buttonNext.Draw( frame );
			buttonReturnMenu.Draw( frame );
			buttonFinish.Draw( frame );
			buttonBuyTheGame.Draw( frame );
		}
	}
}
