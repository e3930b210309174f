/*
 * Shows one selectable panel per area and lets a touch choose which area the next play session
 * starts in. The scene is driven by statusCounter through three phases: a 30-frame In, then
 * Active, then a 40-frame Out. When Out ends, Update returns the stored nextScene. Each touch is
 * converted to image coordinates and can move the single selection among enabled panels. The start
 * and menu buttons call Exit, which records the result and begins Out. The start path also writes
 * the chosen area number into the shared IGameControl and fades the black screen in.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Scene.AreaPanel;
using IrisiumApp.Scene.Button;
using IrisiumApp.TitleObject;

namespace IrisiumApp
{
namespace Scene
{
    public class SceneAreaSelect : Scene
    {
        private enum Status
        {
            In,
            Active,
            Out
        }

        /// <summary>
        /// One panel per area at indices 0..AreaCount-1, while each panel's area number is 1-based.
        /// </summary>
        private readonly AreaPanel.AreaPanel[] panels;
        /// <summary>
        /// The panel whose AreaNumber goes to game.NextArea; it starts as panels[0], so it is never
        /// null once the constructor finishes.
        /// </summary>
        private AreaPanel.AreaPanel selectedPanel;

        private ButtonStart startButton;
        private ButtonReturnMenu menuButton;

        private Status status;
        private LimitCounter statusCounter;
        private IGameControl game;
        private MainBackScreen backScreen;

        /// <summary>
        /// Result returned when the Out phase finishes; only Exit changes it from Continue.
        /// </summary>
        private SceneResult nextScene;
        private BlackScreen blackScreen;

        /// <summary>
        /// A single buffer that ConvertScreenPointToImagePoint refills for every touch point.
        /// </summary>
        private ImagePoint imagePoint;

        public SceneAreaSelect(GameContainer container, IGameControl game, MainBackScreen backScreen)
            : base(container)
        {
            panels = new AreaPanel.AreaPanel[GameContainer.AreaCount];
            this.game = game;
            this.backScreen = backScreen;


            for (int i = 0; i < GameContainer.AreaCount; i++)
            {
                // Area numbers are i + 1, so index 0 is area 1.
                panels[i] = new AreaPanel.AreaPanel(this.container,i + 1);
                panels[i].SetStatus(AreaPanel.AreaPanel.Status.In);
                // Only the first panel starts flagged, which matches selectedPanel being set to
                // panels[0] below.
                if (i == 0)
                {
                panels[i].IsSelected = true;
                }
                else
                {
                panels[i].IsSelected = false;
                }
                
            }

            selectedPanel = panels[0];
            
            startButton = new ButtonStart(this.container, 700f,350f);
            startButton.Start();

            menuButton = new ButtonReturnMenu(this.container, 700f,200f);
            menuButton.Start();

            statusCounter = new LimitCounter();
            // SetStatus(In) only uses statusCounter, so the counter must be created before this
            // call.
            SetStatus(Status.In);

            nextScene = SceneResult.Continue;

            blackScreen = new BlackScreen(this.container, 255, 30);

            imagePoint = new ImagePoint();
        }

        public override void Deactive()
        {
        }

        public override void Unload()
        {
            for (int i = 0; i < GameContainer.AreaCount; i++)
            {
                panels[i].Unload();
            }
            startButton.Unload();
            menuButton.Unload();
            blackScreen.Unload();
        }

        /// <summary>
        /// In starts a 30-frame counter. Out ends both buttons, sends every panel to its Out state
        /// and starts a 40-frame counter. Active has no case, so entering it changes nothing but
        /// the field.
        /// </summary>
        private void SetStatus(Status status)
        {
            this.status = status;
            switch (this.status)
            {
                case Status.In:
                    statusCounter.Start(30);
                    break;
                case Status.Out:

                    startButton.End();
                    menuButton.End();
                    for (int i = 0; i < GameContainer.AreaCount; i++)
                    {
                        panels[i].SetStatus(AreaPanel.AreaPanel.Status.Out);

                    }
                    statusCounter.Start(40);
                    break;
            }
        }

        public override SceneResult Update(int frame)
        {
            startButton.Update(frame);
            menuButton.Update(frame);
            // Children are updated before the phase check, so their animations keep running during
            // Out.
            backScreen.Update(frame);
            blackScreen.Update(frame);



            for (int i = 0; i < GameContainer.AreaCount; i++)
            {
                panels[i].Update(frame);
            }

            statusCounter.Update();

            switch (status)
            {
                case Status.In:
                    if (statusCounter.IsFinish)
                    {
                        SetStatus(Status.Active);
                    }

                    break;
                case Status.Out:
                    if (statusCounter.IsFinish)
                    {
                        // Returning here skips touch handling for the frame in which the Out
                        // counter finishes.
                        return nextScene;
                    }
                    break;
            }

            // The loop variable shadows the status field, which is why the checks below use
            // this.status.
            foreach (PointStatus status in container.Screen.TouchPanel.Points)
            {
                container.Window.ConvertScreenPointToImagePoint(status, imagePoint);

                // Selection is allowed during In as well, while the two buttons below require
                // Active.
                if (this.status == Status.Active || this.status == Status.In)
                {
                    for (int a = 0; a < GameContainer.AreaCount; a++)
                    {
                        AreaPanel.AreaPanel p = panels[a];
                        if (!p.IsEnable)
                        {
                            continue;
                        }
                        if (CollisionCheck.ObjectOnPoint(p.Collision, imagePoint.X, imagePoint.Y))
                        {
                            // The old panel is cleared first so that only one panel stays flagged.
                            if (selectedPanel != p)
                            {
                                selectedPanel.IsSelected = false;
                            }
                            selectedPanel = p;
                            selectedPanel.IsSelected = true;
                        }
                    }
                }



                if (startButton.PushCheck(imagePoint)
                    && this.status == Status.Active)
                {
                    // Exit switches to Out, so later touch points in the same frame fail the
                    // Active check and only the first button press takes effect.
                    game.NextArea = selectedPanel.AreaNumber;
                    Exit(SceneResult.ChangeToPlay);
                    blackScreen.SetStatus(BlackScreen.Status.In);
                }

                if (menuButton.PushCheck(imagePoint)
                    && this.status == Status.Active)
                {
                    // Every selection flag is cleared before the scene leaves for the menu.
                    for (int a = 0; a < GameContainer.AreaCount; a++)
                    {
                        panels[a].IsSelected = false;
                    }
                    Exit(SceneResult.ChangeToMenu);
                }
            }

            return SceneResult.Continue;
        }

        public override void Draw(int frame)
        {

            backScreen.Draw(frame);
            startButton.Draw(frame);
            menuButton.Draw(frame);
            for (int i = 0; i < GameContainer.AreaCount; i++)
            {
                panels[i].Draw(frame);
            }
            // The black screen is drawn last so it covers everything else.
            blackScreen.Draw(frame);
        }

        /// <summary>
        /// Stores the result for Update to return later, then starts the Out phase that ends the
        /// buttons and panels.
        /// </summary>
        private void Exit(SceneResult next)
        {
            this.nextScene = next;
            SetStatus(Status.Out);
        }



    }

}
}
