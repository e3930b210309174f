/*
 * Drives the game as the screen listener. Once the screen exists, Created builds the shared
 * GameContainer, the title background and an off-screen virtual window of WindowWidth by
 * WindowHeight, then starts on the menu scene. Each frame, Update advances the BGM, scales the
 * virtual window to fit the real screen, and runs the current scene, whose result ChangeScene
 * turns into the next scene. Draw renders the scene into the virtual window and then draws that
 * image centered on the back buffer. After Created, the scene field is replaced only in
 * ChangeScene, which unloads the old scene before creating the next.
 */
using System;
using IrisiumApp.Container;
using IrisiumApp.Scene;
using Irisium;
using System.Diagnostics;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core;
using IrisiumApp.TitleObject;
using Sce.PlayStation.Core.Environment;

namespace IrisiumApp
{
    /// <summary>
    /// メイン処理管理クラス
    /// </summary>
    public class Process : IScreenListener,IGameControl
    {
        /// <summary>
        /// Screen（IScreen）が生成される前の仮想画面
        /// </summary>
        private ImageRenderResource virtualWindowResouce;

        /// <summary>
        /// 仮想画面
        /// </summary>
        private Image virtualWindowImage;

        /// <summary>
        /// 共有コンテナ（GameContainer）
        /// </summary>
        private GameContainer container;

        /// <summary>
        /// 描画スクリーン（IScreen）
        /// </summary>
        private IScreen screen;

        /// <summary>
        /// シーン（Scene）
        /// </summary>
        private Scene.Scene scene;

        /// <summary>
        /// 経過フレーム
        /// </summary>
        private int frameCount;

        /// <summary>
        /// タイトル画面の背景
        /// </summary>
        private MainBackScreen mainBackScreen;

        /// <summary>
        /// 次にゲームをプレイするエリア番号
        /// </summary>
        private int nextArea = 1;

        /// <summary>
        /// 次にゲームをプレイするエリア番号
        /// </summary>
        public int NextArea { get { return nextArea; } set { nextArea = value; } }

        /// <summary>
        /// マインの処理クラス
        /// </summary>
        public Process()
        {
            //マインのクラス
            container = null;
            // Fields stay empty until Created runs, which must happen before Draw and Update.
            screen = null;
            scene = null;
            frameCount = 0;
            NextArea = 1;
        }

        /// <summary>
        /// スクリーンオブジェクトが生成された場合に呼び出される
        /// </summary>
        /// <param name="screen"></param>
        public void Created(IScreen screen)
        {
            this.screen = screen;
            /*
             * コンテナにスクリーンオブジェクトを挿入
             * container.Screenで参照可能になります。
             */
            this.screen.Log.Debug("create container");
            // The container is built first because the background, the virtual window size and
            // every scene read from it.
            this.container = new GameContainer(screen);
            this.screen.Log.Debug("create container finish.");

            mainBackScreen = new MainBackScreen(container);

            /*
             * 前もって作った画像を使って、仮想画面を作る
             */
            this.screen.Log.Debug("create virtual Window");
            // The render target has the container's fixed virtual size of 850 by 480. Scenes draw
            // in these coordinates whatever the real screen size.
            virtualWindowResouce = new ImageRenderResource(screen, container.WindowWidth, container.WindowHeight, "virtualWindowResouce");
            virtualWindowImage = new Image(screen, virtualWindowResouce, "virtualWindowResouce");
            virtualWindowImage.IsReverseY = true;

            this.screen.Log.Debug("create virtual Window finish");

            // With the hotspot at the image center, the DrawArea set in Update to the screen
            // center places the image's center there.
            virtualWindowImage.Hotspot.Center();
            // Stored in the container so that other code holding the container can reach the
            // virtual window.
            this.container.Window = virtualWindowImage;

            this.screen.Log.Debug("create menu scene finish");
            // Only this first menu is created with true; every menu created by ChangeScene passes
            // false.
            scene = new SceneMenu(container,true,this,mainBackScreen);
            this.screen.Log.Debug("create menu scene finish");
        }

        /// <summary>
        /// ログのメッセージが発生した場合に呼び出される
        /// </summary>
        /// <param name="fullMessage"></param>
        /// <param name="level"></param>
        /// <param name="Date"></param>
        /// <param name="sender"></param>
        /// <param name="message"></param>
        public void CatchLogMessage(string fullMessage, LogLevel level, string Date
            , string sender, string message)
        {
            // Only the full formatted message is printed to the console; the other parts are not
            // used.
            Console.WriteLine(fullMessage);
        }

        /// <summary>
        /// 描画処理
        /// button_bやbutton_aなどはTrueTypeFontを使って表現するため、画像リソース
        /// でクリックボタン表現しない（したら、解像度に合わせて、画像をリソースを増やさ
        /// ないといけないので・・・）
        /// </summary>
        public void Draw(){
            //仮想画面をレンダリングターゲットに変える
            screen.ChangeRenderTarget(virtualWindowResouce);
            //シーンを行う描画
            if (scene != null) scene.Draw(frameCount);
            //バックバッファ（黒い部分）をレンダリングターゲットに変える
            screen.ChangeRenderTarget(screen);
            //全部がLowDevice版画像なので、縦に反転する
            virtualWindowImage.Draw();
        }

        /// <summary>
        /// 毎フレーム呼び出される処理。
        /// 描画後、呼び出される。
        /// </summary>
        /// <param name="frame"></param>
        public void Update(int frame)
        {
            if (container != null)
            {
                // Only the BGM is advanced here, not the whole container.
                container.Bgm.Update(frame);
            }

            //縦横比でスケールの数を求める
            float xScale = (screen.Width - 0f) / virtualWindowResouce.Width;
            float yScale = (screen.Height - 0f) / virtualWindowResouce.Height;

            // The smaller scale is used for both axes, so the whole window fits and keeps its
            // aspect ratio. On a 960 by 544 screen with the 850 by 480 window, xScale is about
            // 1.129 and yScale about 1.133. Both axes become 1.129, leaving a thin empty band
            // above and below.
            if (xScale < yScale)
            {
                virtualWindowImage.Scale.X = xScale;
                virtualWindowImage.Scale.Y = xScale;
                
            }
            else
            {
                virtualWindowImage.Scale.X = yScale;
                virtualWindowImage.Scale.Y = yScale;
            }

            //仮想画面の中心点を画面の中心点として、描画する
            virtualWindowImage.DrawArea.X = screen.Width / 2f;
            virtualWindowImage.DrawArea.Y = screen.Height / 2f;
            //マイン画面描画
            //シーンの更新
            frameCount++;
            // The counter is incremented before the scene runs, so the first Update passes 1. Draw
            // passes the same counter.
            SceneResult result = scene.Update(frameCount);
            // The result is applied immediately, so the next Draw already uses the new scene.
            ChangeScene(result);
        }

        /// <summary>
        /// シーンを適切な描画状態に変更する
        /// シーン遷移と描画状態は別です
        /// </summary>
        /// <param name="result"></param>
        private void ChangeScene(SceneResult result)
        {
            // Any result other than Continue releases the current scene's resources before the
            // next scene loads its own.
            if (result != SceneResult.Continue)
            {
                //古いシーンのリソースを開放し、現在のシーン描画状態を解除する
                scene.Unload();
                scene = null;
            }
            //シーンが終わる場合
            if (result != SceneResult.Continue)
            {
                // After a transition, each object in the screen's resource list is logged by
                // index, name and type, followed by the total count. An entry that throws is
                // logged with its message instead, so the loop continues.
                for (int i = 0; i < screen.ResouceObjects.Ojbects.Count; i++)
                {
                    try
                    {
                        Irisium.IIrisiumControlObject resource = screen.ResouceObjects.Ojbects[i];
                        screen.Log.Debug(i.ToString() + " " + resource.Name + "::" + resource.Type);
                    }
                    catch (Exception ex)
                    {
                        screen.Log.Debug(i.ToString() + " " + ex.Message);
                    }
                }
                screen.Log.Debug("object count " + screen.ResouceObjects.Ojbects.Count.ToString());
            }

            switch (result)
            {
                case SceneResult.Continue:
                    break;
                case SceneResult.ChangeToPlay: //エリア選択シーンからゲーム中へ遷移
                    // ScenePlay receives the area stored in NextArea, which scenes given this
                    // instance can set.
                    scene = new ScenePlay(container, this.NextArea, this);
                    break;
                case SceneResult.ChangeToAreaSelect: //ゲーム中からエリア選択シーンへ遷移
                    scene = new SceneAreaSelect(container,this,mainBackScreen);
                    break;
                case SceneResult.ChangeToMenu: //タイトル画面へ遷移
                    scene = new SceneMenu(container,false,this,mainBackScreen);
                    break;
                case SceneResult.ChangeToManual: //操作練習画面へ遷移
                    scene = new SceneManual(container, mainBackScreen);
                    break;
                // ShowMarketplace leads back to the menu, just like ChangeToMenu.
                case SceneResult.ChangeToShowMarketplace:
                    scene = new SceneMenu(container, false, this, mainBackScreen);
                    break;
                case SceneResult.ChangeToOption: //オプション画面へ遷移
                    scene = new SceneOption(container, mainBackScreen);
                    break;
                case SceneResult.Exit: //ゲーム終了
                    // Exit leaves no scene; Draw skips scene drawing while scene is null.
                    scene = null;
                    break;
            }
        }


        /// <summary>
        /// 終了する場合に呼び出される
        /// </summary>
        public void Closed()
        {
        }


        public void Resuming()
        {
        }

        public void Suspending()
        {
            // Suspending and Hidden both deactivate the current scene; Resuming and Show do
            // nothing.
            scene.Deactive();
        }

        public void Hidden()
        {
            scene.Deactive();
        }

        public void Show()
        {
        }
    }
}
