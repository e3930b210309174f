/*
 * Runs one play session as a state machine over the Status values. The constructor starts the
 * requested area: it creates the normal or hard area object, hands it to the stage and enters
 * Ready. Ready and Go last 60 and 30 counter steps before Play begins. The stage and area, which
 * both receive this scene, report back through AreaClear, AreaFinish and the two game-over
 * methods, which compute bonuses, save records or show the game-over buttons. Every way out goes
 * through Exit, which fades to black and fades the music over 60 steps, then returns the stored
 * result from Update.
 */
using IrisiumApp.Container;
using Irisium;
using IrisiumApp.Stage;
using XPT = Sce.PlayStation.Core;
using IrisiumApp.Stage.Area;
using IrisiumApp.Scene.Text;
using IrisiumApp.Scene.Button;

namespace IrisiumApp.Scene
{
    public class ScenePlay : Scene, IScenePlayListener
    {
        public enum Status
        {
            Ready,
            Go,
            Play,
            Clear,
            Pause,
            After,
            Exit,
            GameOverForShieldBreak,
            GameOverForNoAmmo,
        }

        /// <summary>
        /// Changed only through SetStatus, which never leaves Exit once it is set.
        /// </summary>
        Status status;
        /// <summary>
        /// Shared by Ready, Go, Clear, the two game-over states and Exit. Each SetStatus case that
        /// uses it restarts it.
        /// </summary>
        LimitCounter statusCounter;

        Stage.Stage stage;

        TextReady textReady;
        TextPause textPause;
        TextGo textGo;
        TextClear textClear;
        TextGameOverForShieldBreak textGameOverForShieldBreak;
        TextGameOverForNoAmmo textGameOverForNoAmmo;

        int currentAreaId;
        int timeBonus;
        int comboBonus;
        int totalScore;
        int lifeBonus;

        ButtonContinue buttonContinue;
        ButtonReturnMenu buttonReturnMenu;
        
        /// <summary>
        /// Measures play time for the time bonus. It starts on Go, pauses and resumes with Pause,
        /// and stops on Clear.
        /// </summary>
        StopWatchTimer areaPlayTimer;

        TextResultManager textResultManager;

        /// <summary>
        /// shadowScreen dims the stage behind overlays. blackScreen fades the whole scene in at the
        /// start and out on Exit.
        /// </summary>
        BlackScreen shadowScreen;
        BlackScreen blackScreen;

        /// <summary>
        /// The result Update returns once the Exit fade finishes. It defaults to the menu.
        /// </summary>
        SceneResult exitCause;

        IArea currentArea;

		IGameControl gameControl;

        ImagePoint imagePoint;

        public ScenePlay(GameContainer container, int areaNumber, IGameControl gameControl)
            : base(container)
        {
            currentArea = null;
			this.gameControl = gameControl;
            stage = new Stage.Stage(container, this);

            statusCounter = new LimitCounter();
            textReady = new TextReady(container);
            textGo = new TextGo(container);
            textClear = new TextClear(container);
            textPause = new TextPause(container);
            textGameOverForShieldBreak = new TextGameOverForShieldBreak(container);
            textGameOverForNoAmmo = new TextGameOverForNoAmmo(container);

            // Return-to-menu sits 170 left of center and Continue 170 right of center, both at y
            // 300.
            buttonReturnMenu = new ButtonReturnMenu(this.container, this.container.WindowWidth/2f - 170, 300);
            buttonContinue = new ButtonContinue(this.container, this.container.WindowWidth/2f + 170, 300);

            imagePoint = new ImagePoint();

            textResultManager = new TextResultManager(container);

            areaPlayTimer = new StopWatchTimer();
            timeBonus = 0;

            shadowScreen = new BlackScreen(this.container, 180, 30);
            blackScreen = new BlackScreen(this.container, 255, 60);

            // AreaStart hands the first area to the stage before the stage's view is initialised.
            AreaStart(areaNumber);

            stage.AreaViewInitalize();

            // Fades the black cover away so the scene appears.
            blackScreen.SetStatus(BlackScreen.Status.Out);

            exitCause = SceneResult.ChangeToMenu;
        }

        /// <summary>
        /// Clear and the two game-overs end an area. SetStatus uses this check to keep them from
        /// replacing each other.
        /// </summary>
        private bool IsFinishStatus(Status status)
        {
            switch (status)
            {
                case Status.GameOverForNoAmmo:
                    return true;

                case Status.GameOverForShieldBreak:
                    return true;

                case Status.Clear:
                    return true;
            }

            return false;
        }

        private void SetStatus(Status status)
        {
            // Once Exit is set, all later changes are dropped. That includes the Ready that
            // AreaStart sets after its default branch has called Exit.
            if (this.status != Status.Exit)
            {
                // The first ending wins; for example, a game-over reported while Clear is showing
                // is ignored. Moving from Clear to After still works, because After is not an
                // ending.
                if (IsFinishStatus(status) && IsFinishStatus(this.status))
                {
                    return;
                }

                this.status = status;

                switch (this.status)
                {
                    case Status.Ready:
                        statusCounter.Start(60);
                        textReady.Start();
                        break;

                    case Status.Go:
                        textReady.End();
                        textGo.Start();
                        statusCounter.Start(30);
                        // Play time counts from Go, so the 30-step Go display is included in it.
                        areaPlayTimer.Start();
                        break;

                    case Status.Play:
                        textGo.End();
                        shadowScreen.SetStatus(BlackScreen.Status.Out);
                        break;

                    case Status.After:
                        textClear.End();
                        textResultManager.End();
                        shadowScreen.SetStatus(BlackScreen.Status.Out);
                        break;

                    case Status.Pause:
                        shadowScreen.SetStatus(BlackScreen.Status.In);
                        textPause.Start();
                        buttonReturnMenu.Start();
                        buttonContinue.Start();
                        // Paused time is kept out of the time bonus: the timer pauses here and
                        // resumes in PauseCancel.
                        areaPlayTimer.Pause();
                        break;

                    case Status.Exit:
                        statusCounter.Start(60);
                        blackScreen.SetStatus(BlackScreen.Status.In);
                        // The music fades over 60 steps, the same length as the Exit counter that
                        // ends the scene.
                        container.Bgm.SetPlayMode(BgmController.PlayMode.FadeOut, 60);
                        break;

                    case Status.Clear:
                        shadowScreen.SetStatus(BlackScreen.Status.In);
                        statusCounter.Start(150);
                        textClear.Start();
                        // Stopped here so that AreaClear reads a fixed time.
                        areaPlayTimer.Stop();
                        break;

                    case Status.GameOverForShieldBreak:
                        shadowScreen.SetStatus(BlackScreen.Status.In);
                        textGameOverForShieldBreak.Start();
                        statusCounter.Start(150);
                        // Here Continue restarts play through ChangeToPlay rather than resuming;
                        // see Update.
                        buttonReturnMenu.Start();
                        buttonContinue.Start();
                        break;

                    case Status.GameOverForNoAmmo:
                        shadowScreen.SetStatus(BlackScreen.Status.In);
                        textGameOverForNoAmmo.Start();
                        statusCounter.Start(150);
                        buttonReturnMenu.Start();
                        buttonContinue.Start();
                        break;
                }
            }
        }

        /// <summary>
        /// Sets up the area with the given id, using the hard variant when the game level option is
        /// Hard. An id outside 1 to 6 exits to the menu instead.
        /// </summary>
        public void AreaStart(int areaId)
        {
            currentAreaId = areaId;
			// Kept on gameControl for each new area, including areas started through AreaFinish.
			gameControl.NextArea = currentAreaId;

            timeBonus = 0;

            if (container.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
            {
                switch (areaId)
                {
                    case 1:
                        currentArea = new Area01_Hard(container, stage, this);
                        break;

                    case 2:
                        currentArea = new Area02_Hard(container, stage, this);
                        break;

                    case 3:
                        currentArea = new Area03_Hard(container, stage, this);
                        break;

                    case 4:
                        currentArea = new Area04_Hard(container, stage, this);
                        break;

                    case 5:
                        currentArea = new Area05_Hard(container, stage, this);
                        break;

                    case 6:
                        currentArea = new Area06_Hard(container, stage, this);
                        break;
                                                    
                    default:
                        Exit(SceneResult.ChangeToMenu);
                        break;
                }
            }
            else
            {
                switch (areaId)
                {
                    case 1:
                        currentArea = new Area01(container, stage, this);
                        break;

                    case 2:
                        currentArea = new Area02(container, stage, this);
                        break;

                    case 3:
                        currentArea = new Area03(container, stage, this);
                        break;

                    case 4:
                        currentArea = new Area04(container, stage, this);
                        break;

                    case 5:
                        currentArea = new Area05(container, stage, this);
                        break;

                    case 6:
                        currentArea = new Area06(container, stage, this);
                        break;

                    default:
                        Exit(SceneResult.ChangeToMenu);
                        break;
                }
            }


            stage.StartArea(currentArea);

            // Each new area dims the stage and restarts the Ready countdown.
            shadowScreen.SetStatus(BlackScreen.Status.In);

            SetStatus(Status.Ready);
        }

        public override SceneResult Update(int frame)
        {
            // The stage is frozen during Pause and Exit. Overlays, texts and buttons keep updating
            // so their fades still run.
            if (status != Status.Pause && status != Status.Exit) stage.Update(frame, status);
            shadowScreen.Update(frame);
            blackScreen.Update(frame);

            textReady.Update(frame);
            textGo.Update(frame);
            textClear.Update(frame);
            textPause.Update(frame);
            textGameOverForShieldBreak.Update(frame);
            textGameOverForNoAmmo.Update(frame);

            buttonContinue.Update(frame);
            buttonReturnMenu.Update(frame);

            switch (status)
            {
                case Status.Ready:
                    // Ready lasts 60 steps, then Go lasts 30, then Play begins.
                    statusCounter.Update();
                    if (statusCounter.IsFinish)
                    {
                        SetStatus(Status.Go);
                    }
                    break;

                case Status.Go:
                    statusCounter.Update();
                    if (statusCounter.IsFinish)
                    {
                        SetStatus(Status.Play);
                    }
                    break;

                case Status.Clear:
                    statusCounter.Update();
                    textResultManager.Update(frame);

                    // Each touch point is converted to image coordinates before it is tested
                    // against the result screen's controls.
                    foreach (PointStatus p in container.Screen.TouchPanel.Points)
                    {
                        container.Window.ConvertScreenPointToImagePoint(p, imagePoint);

                        if (textResultManager.ControlNext(imagePoint))
                        {
                            // Next moves to After, which ends the clear text and the results and
                            // lifts the dim.
                            SetStatus(Status.After);
                        }
                        if (textResultManager.ControlReturnMenu(imagePoint))
                        {
                            Exit(SceneResult.ChangeToMenu);
                        }
						if( textResultManager.ControlBuyTheGame(imagePoint))
						{
							// Leaves for the marketplace result through the same Exit fade.
							Exit(SceneResult.ChangeToShowMarketplace);
						}
                    }
                    break;

                case Status.Pause:
                    foreach (PointStatus p in container.Screen.TouchPanel.Points)
                    {
                        container.Window.ConvertScreenPointToImagePoint(p, imagePoint);

                        if (buttonContinue.PushCheck(imagePoint))
                        {
                            // Both buttons are checked for each point. PushCheck only reports a
                            // hit while a button is Active.
                            PauseCancel();
                        }
                        if (buttonReturnMenu.PushCheck(imagePoint))
                        {
                            Exit(SceneResult.ChangeToMenu);
                        }
                    }

                    break;

                case Status.After:
                    textResultManager.Update(frame);
                    break;

                case Status.GameOverForShieldBreak:
                    foreach (PointStatus p in container.Screen.TouchPanel.Points)
                    {
                        container.Window.ConvertScreenPointToImagePoint(p, imagePoint);

                        if (buttonContinue.PushCheck(imagePoint))
                        {
                            // Continue after a game-over ends the scene with ChangeToPlay rather
                            // than resuming this one.
                            Exit(SceneResult.ChangeToPlay);
                        }
                        if (buttonReturnMenu.PushCheck(imagePoint))
                        {
                            Exit(SceneResult.ChangeToMenu);
                        }
                    }
                    break;

                case Status.GameOverForNoAmmo:
                    foreach (PointStatus p in container.Screen.TouchPanel.Points)
                    {
                        container.Window.ConvertScreenPointToImagePoint(p, imagePoint);

                        if (buttonContinue.PushCheck(imagePoint))
                        {
                            Exit(SceneResult.ChangeToPlay);
                        }
                        if (buttonReturnMenu.PushCheck(imagePoint))
                        {
                            Exit(SceneResult.ChangeToMenu);
                        }
                    }
                    break;

                case Status.Exit:
                    statusCounter.Update();
                    // Exit returns its cause only after 60 steps, when the fades are done.
                    if (statusCounter.IsFinish) return exitCause;
                    break;
            }

            // Select, Start or a touch on the stage's pause control counts as a pause press. What
            // it does depends on the state.
            bool isPush = false;
            if (container.Screen.Buttons.Get(Irisium.ButtonType.Select).IsPush ||
                container.Screen.Buttons.Get(Irisium.ButtonType.Start).IsPush)
            {
                isPush = true;
            }
            else
            {
                foreach (PointStatus p in container.Screen.TouchPanel.Points)
                {
                    container.Window.ConvertScreenPointToImagePoint(p, imagePoint);

                    if (stage.PauseCheck(imagePoint))
                    {
                        isPush = true;
                    }
                }
            }

            // Ready, Go, Clear and the game-over states leave for the menu, and Pause resumes.
            // Play, the only state left to the default case, pauses. After pauses unless this is
            // the last area, where it leaves for the menu.
            if (isPush)
            {
                switch (status)
                {
                    case Status.Clear:
                        Exit(SceneResult.ChangeToMenu);
                        break;

                    case Status.Ready:
                        Exit(SceneResult.ChangeToMenu);
                        break;

                    case Status.Go:
                        Exit(SceneResult.ChangeToMenu);
                        break;

                    case Status.Pause:
                        PauseCancel();
                        break;

                    case Status.Exit:
                        break;

                    case Status.GameOverForNoAmmo:
                        Exit(SceneResult.ChangeToMenu);
                        break;

                    case Status.GameOverForShieldBreak:
                        Exit(SceneResult.ChangeToMenu);
                        break;

                    case Status.After:
                        if (currentAreaId == GameContainer.AreaCount) Exit(SceneResult.ChangeToMenu);
                        else 
                            PauseStart();
                        break;

                    default:
                        PauseStart();
                        break;
                }
            }

            return SceneResult.Continue;
        }

        private void PauseStart()
        {
            SetStatus(Status.Pause);
        }

        /// <summary>
        /// Leaves Pause. SetStatus(Play) also ends the Go text and lifts the dim, then the pause
        /// overlays fade and the timer resumes.
        /// </summary>
        private void PauseCancel()
        {
            SetStatus(Status.Play);
            shadowScreen.SetStatus(BlackScreen.Status.Out);
            textPause.End();
            buttonContinue.End();
            buttonReturnMenu.End();
            areaPlayTimer.PauseCancel();
        }

        /// <summary>
        /// The cause is stored before the switch, because Update returns exitCause when the Exit
        /// counter ends. If the scene is already in Exit, the cause is still overwritten but the
        /// fade is not restarted.
        /// </summary>
        private void Exit(SceneResult exitCause)
        {
            this.exitCause = exitCause;
            SetStatus(Status.Exit);
        }

        /// <summary>
        /// Draw order sets the layering: stage, dim, texts, buttons and results, then the black
        /// cover on top of everything.
        /// </summary>
        public override void Draw(int frame)
        {
            stage.Draw(frame, status, currentAreaId);

            shadowScreen.Draw(frame);

            textReady.Draw(frame);
            textGo.Draw(frame);
            textClear.Draw(frame);
            textPause.Draw(frame);
            textGameOverForShieldBreak.Draw(frame);
            textGameOverForNoAmmo.Draw(frame);

            buttonReturnMenu.Draw(frame);
            buttonContinue.Draw(frame);

            // Results are drawn only in Clear and After.
            if (status == Status.Clear || status == Status.After)
                textResultManager.Draw(frame, stage.AreaScore, areaPlayTimer, timeBonus, stage.MaxCombo, comboBonus, lifeBonus, currentArea);

            blackScreen.Draw(frame);
        }

        /// <summary>
        /// When the scene is deactivated, only Play pauses, plus After when the current id is below
        /// the area count.
        /// </summary>
        public override void Deactive()
        {
            switch (status)
            {
                case Status.Clear:
                    break;

                case Status.Ready:
                    break;

                case Status.Go:
                    break;

                case Status.Pause:
                    break;

                case Status.Exit:
                    break;

                case Status.GameOverForNoAmmo:
                    break;

                case Status.GameOverForShieldBreak:
                    break;

                case Status.After:
                    if (currentAreaId < GameContainer.AreaCount) PauseStart();
                    break;

                default:
                    PauseStart();
                    break;
            }
        }

        public override void Unload()
        {
            shadowScreen.Unload();

            textClear.Unload();
            textGo.Unload();
            textPause.Unload();
            textReady.Unload();
            textGameOverForShieldBreak.Unload();
            textGameOverForNoAmmo.Unload();

            buttonContinue.Unload();
            buttonReturnMenu.Unload();
            textResultManager.Unload();
            shadowScreen.Unload();
            blackScreen.Unload();

            textResultManager.Unload();

            stage.Unload();
        }

        /// <summary>
        /// Called when the area is cleared. SetStatus(Clear) runs first so that its
        /// areaPlayTimer.Stop() happens before the elapsed time is read.
        /// </summary>
        public void AreaClear()
        {
            SetStatus(Status.Clear);

            // Seconds left under the target earn 50 points each, clamped to 0..5000. For example,
            // a 120 s target and a time of 1:30 give (120 - 90) * 50 = 1500.
            timeBonus = (stage.AreaTargetClearTime - (areaPlayTimer.Minute * 60 + areaPlayTimer.Second)) * 50;
            if (timeBonus > 5000) timeBonus = 5000;
            if (timeBonus < 0) timeBonus = 0;

            // 50 points per combo, capped at 5000, which a max combo of 100 reaches.
            comboBonus = stage.MaxCombo * 50;
            if (comboBonus > 5000) comboBonus = 5000;

            // 5 points per shield point, capped at 5000, which 1000 shield points reach.
            lifeBonus = stage.PlayerShiledHp * 5;
            if (lifeBonus > 5000) lifeBonus = 5000;

            totalScore = stage.AreaScore + timeBonus + comboBonus + lifeBonus;

            // The record and rank are saved only when the total beats the best score; an equal
            // total does not count. The flag passed to the result texts says whether this is a new
            // best.
            if (container.Recorder.stageRecord[currentAreaId].BestScore < totalScore)
            {
                container.Recorder.stageRecord[currentAreaId].BestScore = totalScore;
                container.Recorder.stageRecord[currentAreaId].RankIndex = currentArea.GetRankIndex(totalScore);
                container.Recorder.Save();

                textResultManager.Start(currentAreaId, true);
            }
            else
            {
                textResultManager.Start(currentAreaId, false);
            }
        }

        /// <summary>
        /// Starts the next id. Beyond the sixth area, AreaStart's default branch exits to the menu.
        /// </summary>
        public void AreaFinish()
        {
            AreaStart(currentAreaId + 1);
        }

        /// <summary>
        /// Game-over entry point. SetStatus ignores it if the area has already ended.
        /// </summary>
        public void GameOverForShildBreak()
        {
            SetStatus(Status.GameOverForShieldBreak);
        }

        public void GameOverForNoAmmo()
        {
            SetStatus(Status.GameOverForNoAmmo);
        }
    }
}
