/*
 * Title menu. On first boot it runs resource loading before revealing the menu items; otherwise it
 * shows the items at once. The first-boot path runs LoadingWait for 30 frames, then LoadingIn for
 * 10 frames. It then enters Loading, which polls container.Resouce each frame until loading
 * finishes and then switches to Active. While Active, a touched item becomes selectedItem. Play or
 * Exit results fade out over 60 frames with the black screen and a BGM fade; other results use a
 * 15-frame NextMenu. Either way, Update then returns the item's SceneResult. The item list depends
 * on trial mode and a stored best score.
 */
using System.Collections.Generic;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.TitleObject;

namespace IrisiumApp
{
namespace Scene
{
    public class SceneMenu : Scene
    {
        /// <summary>
        /// LoadingWait, LoadingIn and Loading are reached only on first boot; FadeOut and NextMenu
        /// end the scene.
        /// </summary>
        public enum Status
        {
            LoadingWait,
            LoadingIn,
            Loading,
            Active,
            FadeOut,
            NextMenu,
        };

        private Status status;
        private LimitCounter statusCounter;
        private bool isLoadFinished;
        private List<MenuItem> items;
        /// <summary>
        /// Stays null until a touch picks an item. FadeOut and NextMenu are entered only after it
        /// is set, so the returns in Update can read it.
        /// </summary>
        private MenuItem selectedItem;
        private IGameControl gameController;
        private MainBackScreen backScreen;
        private BlackScreen blackScreen;

        private ImagePoint imagePoint;

        public SceneMenu(GameContainer container, bool firstBoot, IGameControl gameController, MainBackScreen backScreen)
            : base(container)
        {
            statusCounter = new LimitCounter();
            this.backScreen = backScreen;
            this.gameController = gameController;
            // Reset on every menu build, so Play starts at area 1 unless the area-select scene
            // later overwrites it.
            this.gameController.NextArea = 1;
            imagePoint = new ImagePoint();

            // The theme is started only when other music is playing, so coming back from another
            // title scene does not restart it.
            if (this.container.Bgm.CurrentMusicType != BgmController.MusicType.Theme)
            {
                this.container.Bgm.SetPlayMode(BgmController.PlayMode.FadeIn, 300);
                this.container.Bgm.Play(BgmController.MusicType.Theme);
            }

            selectedItem = null;
            blackScreen = new BlackScreen(this.container, 255, 50);

            // Both branches build the same items in the same order and differ only in their last
            // numeric argument and in the starting state.
            if (firstBoot)
            {
                items = new List<TitleObject.MenuItem>();
                items.Add(new TitleObject.MenuItem(this.container, 0, 360, MenuItem.Side.Right,60,SceneResult.ChangeToPlay));
                // The area-select item appears only when stageRecord[1] holds a positive best
                // score and the game is not a trial.
                if (this.container.Recorder.stageRecord[1].BestScore > 0 && !container.IsTrial)
                    items.Add(new TitleObject.MenuItem(this.container, 1, 430, MenuItem.Side.Right, 65, SceneResult.ChangeToAreaSelect));
                // A trial build adds a marketplace item instead.
                if (container.IsTrial)
                    items.Add(new TitleObject.MenuItem(this.container, 3, 290, MenuItem.Side.Left, 90, SceneResult.ChangeToShowMarketplace));
                items.Add(new TitleObject.MenuItem(this.container, 2, 360, MenuItem.Side.Left, 70, SceneResult.ChangeToManual));
                items.Add(new TitleObject.MenuItem(this.container, 4, 430, MenuItem.Side.Left, 75, SceneResult.ChangeToOption));

                isLoadFinished = false;
                SetStatus(Status.LoadingWait);
            }
            else
            {
                items = new List<TitleObject.MenuItem>();
                items.Add(new TitleObject.MenuItem(this.container, 0, 360, MenuItem.Side.Right, 5, SceneResult.ChangeToPlay));
                if (this.container.Recorder.stageRecord[1].BestScore > 0 && !container.IsTrial)
                    items.Add(new TitleObject.MenuItem(this.container, 1, 430, MenuItem.Side.Right, 10, SceneResult.ChangeToAreaSelect));
                if (container.IsTrial)
                    items.Add(new TitleObject.MenuItem(this.container, 3, 290, MenuItem.Side.Left, 30, SceneResult.ChangeToShowMarketplace));
                items.Add(new TitleObject.MenuItem(this.container, 2, 360, MenuItem.Side.Left, 15, SceneResult.ChangeToManual));
                items.Add(new TitleObject.MenuItem(this.container, 4, 430, MenuItem.Side.Left, 20, SceneResult.ChangeToOption));

                isLoadFinished = true;
                // Skips loading entirely; this path assumes resources are already loaded from an
                // earlier first-boot pass.
                SetStatus(Status.Active);
                if (items != null)
                {
                    foreach (MenuItem item in items)
                    {
                        item.SetStatus(MenuItem.Status.Wait);
                    }
                }
            }
        }

        /// <summary>
        /// Each case sets up the counter or visuals for the next phase; Loading has none because
        /// Update polls the loader directly.
        /// </summary>
        private void SetStatus(Status status)
        {
            this.status = status;
            switch (this.status)
            {
                case Status.LoadingWait:
                    backScreen.SetStatus(MainBackScreen.Status.Wait);
                    statusCounter.Start(30);
                    break;
                case Status.LoadingIn:
                    statusCounter.Start(10);
                    backScreen.SetStatus(MainBackScreen.Status.GateClosed);
                    break;
                case Status.Loading:
                    break;
                case Status.Active:
                    if (items != null)
                    {
                        foreach (MenuItem item in items)
                        {
                            item.SetStatus(MenuItem.Status.Wait);
                        }
                    }
                    break;
                case Status.FadeOut:
                    statusCounter.Start(60);
                    foreach (MenuItem item in items)
                    {
                        item.SetStatus(MenuItem.Status.Out);
                    }
                    blackScreen.SetStatus(BlackScreen.Status.In);
                    // Play and Exit fade the music together with the screen.
                    this.container.Bgm.SetPlayMode(BgmController.PlayMode.FadeOut, 50);
                    break;
                case Status.NextMenu:
                    statusCounter.Start(15);
                    foreach (MenuItem item in items)
                    {
                        item.SetStatus(MenuItem.Status.Out);
                    }
                    break;

            }
        }

        public override SceneResult Update(int frame)
        {
            statusCounter.Update();
            backScreen.Update(frame);
            blackScreen.Update(frame);

            // Items animate and react to touch only while Active.
            if (items != null && status == Status.Active)
            {
                foreach (MenuItem item in items)
                {
                    item.Update(frame); 
                }
                foreach (PointStatus status in container.Screen.TouchPanel.Points)
                {
                    container.Window.ConvertScreenPointToImagePoint(status, imagePoint);
                    for (int i = 0; i < items.Count; i++)
                    {
                        if (items[i].PushCheck(imagePoint))
                        {
                            selectedItem = items[i];
                            // Only Play and Exit get the long fade with black screen and music;
                            // other results switch quickly to another title scene.
                            if (selectedItem.SceneResult == SceneResult.ChangeToPlay||
                                selectedItem.SceneResult == SceneResult.Exit)
                                SetStatus(Status.FadeOut);
                            else
                                SetStatus(Status.NextMenu);


                            container.Resouce.SoundUiPush.Play();
                            // Stops checking further items for this touch point once one has been
                            // pushed.
                            break;
                        }
                    }
                }
            }

            switch (status)
            {
                case Status.LoadingWait:
                    if (statusCounter.IsFinish)
                        SetStatus(Status.LoadingIn);
                    break;
                case Status.LoadingIn:
                    if (statusCounter.IsFinish)
                        SetStatus(Status.Loading);
                    break;
                case Status.Loading:
                    // Advances loading one step per frame and passes the loaded ratio to the back
                    // screen for display.
                    container.Resouce.LoadUpdate();
                    backScreen.UpdateLoadedRation(container.Resouce.LoadedRation);

                    if (container.Resouce.LoadFinished)
                    {
                        // Once loading finishes, the chain renderer is loaded and the saved sound
                        // volume is applied before the menu becomes Active.
                        container.ChainRender.Load();
                        container.Resouce.SetSoundVolume(container.Option.Data.SoudVolumeLevel);
                        SetStatus(Status.Active);
                        backScreen.SetStatus(MainBackScreen.Status.GateOpen);
                    }

                    break;
                case Status.FadeOut:
                    if (statusCounter.IsFinish)
                        return selectedItem.SceneResult;
                    break;
                case Status.NextMenu:
                    if (statusCounter.IsFinish)
                        return selectedItem.SceneResult;
                    break;
            }

            return SceneResult.Continue;
        }

        public override void Draw(int frame)
        {

            backScreen.Draw(frame);

            if (items != null)
            {
                foreach (MenuItem item in items)
                {
                    item.Draw(frame);
                }
            }
            blackScreen.Draw(frame);
        }

        public override void Deactive()
        {
        }

        /// <summary>
        /// backScreen is not unloaded here because it comes from the caller and is shared between
        /// title scenes.
        /// </summary>
        public override void Unload()
        {
            if (items != null)
            {
                foreach (MenuItem item in items)
                {
                    item.Unload();
                }
            }
            blackScreen.Unload();
        }

    }
}
}
