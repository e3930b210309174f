/*
 * Shows a paged manual with next-page, previous-page and return-to-menu buttons. Entering In
 * resets to page 0 and starts a 15-frame counter, after which the scene becomes Active. Touches
 * are handled only while Active. Return starts Out, which runs a 15-frame counter and then makes
 * Update return ChangeToMenu. PageChange keeps curretnPage within 0..pageMax and starts or ends
 * each page button, so a button is shown only when a move in its direction is possible.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Scene.Button;
using IrisiumApp.Scene.ManualPage;
using IrisiumApp.TitleObject;

namespace IrisiumApp
{
namespace Scene
{
    public class SceneManual : Scene
    {
        enum Status
        {
            Disable,
            In,
            Active,
            Out
        }

        private ManualPage.ManualPage page;
        /// <summary>
        /// Current page index. The guards in Update keep it between 0 and pageMax inclusive, which
        /// gives seven indices with pageMax at 6.
        /// </summary>
        private int curretnPage;
        private readonly int pageMax = 6;
        private MainBackScreen backScreen;
        private BlackScreen blackScreen;
        private ButtonReturnMenu buttonReturnMenu;
        private ButtonNextPage buttonNextPage;
        private ButtonPrevPage buttonPrevPage;

        private ImagePoint imagePoint;

        private Status status;
        private LimitCounter statusCounter;

        public SceneManual(GameContainer container,MainBackScreen backScreen)
            : base(container)
        {
            page = new ManualPage.ManualPage(container);
            statusCounter = new LimitCounter();
            this.backScreen = backScreen;
            blackScreen = new BlackScreen(this.container, 220, 15);
            // This runs before the buttons exist; the In branch only touches blackScreen, page and
            // statusCounter, which are already built.
            SetStatus(Status.In);

            buttonReturnMenu = new ButtonReturnMenu(this.container, 400f, 420f);
            buttonNextPage = new ButtonNextPage(this.container, 720f,200f);
            buttonPrevPage = new ButtonPrevPage(this.container, 80f, 200f);
            buttonReturnMenu.Start();
            // The previous-page button is not started because the manual opens on page 0.
            buttonNextPage.Start();

            imagePoint = new ImagePoint();
        }

        private void SetStatus(Status status)
        {
            this.status = status;
            switch (this.status)
            {
                case Status.In:
                    blackScreen.SetStatus(BlackScreen.Status.In);
                    // The assignment inside the call resets the index to 0 and passes it to the
                    // page at the same time.
                    page.TopIn(curretnPage = 0);
                    statusCounter.Start(15);
                    break;
                case Status.Active:
                    break;
                case Status.Out:
                    blackScreen.SetStatus(BlackScreen.Status.Out);
                    page.Out();
                    buttonReturnMenu.End();
                    buttonNextPage.End();
                    buttonPrevPage.End();
                    statusCounter.Start(15);
                    break;
            }
        }

        public override SceneResult Update(int frame)
        {
            page.Update(frame);
            blackScreen.Update(frame);
            buttonReturnMenu.Update(frame);
            buttonNextPage.Update(frame);
            buttonPrevPage.Update(frame);

            // Touches are ignored during In and Out, so button presses cannot land while the page
            // is fading.
            if (status == Status.Active)
            {
                foreach (PointStatus p in container.Screen.TouchPanel.Points)
                {
                    container.Window.ConvertScreenPointToImagePoint(p, imagePoint);
                    if (buttonReturnMenu.PushCheck(imagePoint))
                    {
                        SetStatus(Status.Out);
                    }
                    // The bound check keeps the index at or below pageMax. For example, at page 5
                    // a press moves to 6, and PageChange then ends the next button.
                    if (buttonNextPage.PushCheck(imagePoint) && curretnPage < pageMax)
                    {
                        PageChange(1);
                        // The page slides in after PageChange, so it receives the new index.
                        page.LeftIn(curretnPage);
                    }
                    // This mirrors the next-page case: at page 1 a press moves to 0, and
                    // PageChange ends the previous button.
                    if (buttonPrevPage.PushCheck(imagePoint) && curretnPage > 0)
                    {
                        PageChange(-1);
                        page.RightIn(curretnPage);
                    }
                }
            }

            // The counter is advanced after touch handling, so a counter started by SetStatus(Out)
            // this frame is updated in the same frame.
            statusCounter.Update();
            switch (status)
            {
                case Status.In:
                    if (statusCounter.IsFinish)
                        SetStatus(Status.Active);
                    break;
                case Status.Active:
                    break;
                case Status.Out:
                    if (statusCounter.IsFinish)
                        return SceneResult.ChangeToMenu;
                    break;
            }

            return SceneResult.Continue;
        }

        /// <summary>
        /// Moves the index by movePage, then sets each page button's visibility from the new index.
        /// For example, 0 + 1 = 1 starts both buttons, and 6 leaves only the previous button
        /// running.
        /// </summary>
        private void PageChange(int movePage)
        {
            curretnPage += movePage;
            if (curretnPage < pageMax)
            {
                buttonNextPage.Start();
            }
            else
            {
                buttonNextPage.End();
            }
            if (curretnPage > 0)
            {
                buttonPrevPage.Start();
            }
            else
            {
                buttonPrevPage.End();
            }
        }

        public override void Draw(int frame)
        {
            // The background and black screen are drawn under the page and buttons.
            backScreen.Draw(frame);
            blackScreen.Draw(frame);
            page.Draw(frame);
            buttonReturnMenu.Draw(frame);
            buttonNextPage.Draw(frame);
            buttonPrevPage.Draw(frame);
        }

        public override void Deactive()
        {
        }

        public override void Unload()
        {
            // backScreen is not unloaded here because it comes from the caller.
            page.Unload();
            blackScreen.Unload();
            buttonNextPage.Unload();
            buttonPrevPage.Unload();
            buttonReturnMenu.Unload();
        }


    }
}
}
