/*
 * Plays one background music track at a time from a fixed directory and fades its volume in or out
 * over a number of frames. Play releases the previous Music and its resource, then creates new
 * ones at the current maximum volume. SetPlayMode sets the starting volume and starts the shared
 * LimitCounter. Update is called each frame: it advances that counter, recomputes the volume from
 * its Ratio, and moves a finished fade to Normal or Stop. MaxVolume comes from an option level and
 * is applied at construction and by SetMaxValue.
 */
using Irisium;

namespace IrisiumApp.Container
{
    /// <summary>
    /// BGMの再生とフェード制御を行うクラス
    /// </summary>
    public class BgmController
    {
        /// <summary>
        /// BGMファイルの置き場所
        /// </summary>
        private const string MusicDirectory = "/Application/Resource/UnicornSavior/Music/";

        /// <summary>
        /// 音量の最大値
        /// </summary>
        private float MaxVolume;

        /// <summary>
        /// 現在のBGMリソース
        /// </summary>
        private MusicFileResource currentMusicResouce;

        /// <summary>
        /// 現在のBGMオブジェクト
        /// </summary>
        private Music music;

        /// <summary>
        /// 再生状態
        /// </summary>
        private PlayMode playMode;

        /// <summary>
        /// フェード用カウンター
        /// </summary>
        private LimitCounter playModeCounter;

        private IScreen screen;

        /// <summary>
        /// 現在再生中の曲の種類
        /// </summary>
        public MusicType CurrentMusicType { get; private set; }

        public BgmController(IScreen screen, int volumeLevel)
        {
            this.screen = screen;
            playModeCounter = new LimitCounter();
            currentMusicResouce = null;
            music = null;
            // Both references are already null here, so this only records MaxVolume and sets the
            // mode to Normal without touching any track.
            SetMaxValue(volumeLevel);
        }

        /// <summary>
        /// オプションの音量レベルから最大音量を決める
        /// </summary>
        /// <param name="volumeLevel"></param>
        public void SetMaxValue(int volumeLevel)
        {
            // The level is divided by 15, so option level 3 gives 0.2 and the option maximum of 5
            // gives about 0.333.
            MaxVolume = volumeLevel / 15f;
            // Switching to Normal applies the new maximum at once to a playing track. The frame
            // argument is not read for Normal.
            SetPlayMode(PlayMode.Normal, 1);
        }

        /// <summary>
        /// 指定した曲を再生する
        /// </summary>
        /// <param name="type"></param>
        public void Play(MusicType type)
        {
            //前の曲を開放する
            if (music != null) music.Unload();
            // The old Music and its resource are both released before the next file is opened.
            if (currentMusicResouce != null) currentMusicResouce.Unload();

            string fileName = null;
            switch (type)
            {
                case MusicType.Theme: fileName = "UnicornSavior_Theme.mp3"; break;
                case MusicType.Area1: fileName = "UnicornSavior_Area1.mp3"; break;
                case MusicType.Area2: fileName = "UnicornSavior_Area2.mp3"; break;
                case MusicType.Area3: fileName = "UnicornSavior_Area3.mp3"; break;
                case MusicType.Area4: fileName = "UnicornSavior_Area4.mp3"; break;
                case MusicType.Area5: fileName = "UnicornSavior_Area5.mp3"; break;
                case MusicType.Area6: fileName = "UnicornSavior_Area6.mp3"; break;
                case MusicType.Boss: fileName = "UnicornSavior_Boss.mp3"; break;
                case MusicType.LastBoss: fileName = "UnicornSavior_LastBoss.mp3"; break;
                case MusicType.Ending: fileName = "UnicornSavior_Ending.mp3"; break;
            }
            // For None or any unlisted type no new resource is made, so nothing is played.
            if (fileName != null)
            {
                // The resource path is the fixed directory joined with the file name chosen above.
                currentMusicResouce = new MusicFileResource(screen, MusicDirectory + fileName);
            }
            else
            {
                // For None or an unlisted type, both references are cleared. The null checks in
                // SetPlayMode and Update then skip volume changes and never touch the released
                // objects.
                currentMusicResouce = null;
                music = null;
                CurrentMusicType = type;
                return;
            }

            music = new Music(screen, currentMusicResouce);
            // A new track always starts at MaxVolume whatever the current mode. Calling
            // SetPlayMode with FadeIn afterwards drops it to 0 and starts the fade.
            music.Volume = MaxVolume;
            music.Play();
            CurrentMusicType = type;
        }

        /// <summary>
        /// 再生状態を変更する
        /// </summary>
        /// <param name="playMode"></param>
        /// <param name="frame">フェードにかけるフレーム数</param>
        public void SetPlayMode(PlayMode playMode, int frame)
        {
            this.playMode = playMode;
            switch (this.playMode)
            {
                case PlayMode.FadeIn:
                    if (music != null) music.Volume = 0f;
                    // FadeIn starts from silence, and FadeOut starts from MaxVolume. Both count
                    // the given number of frames on the shared counter.
                    playModeCounter.Start(frame);
                    break;
                case PlayMode.FadeOut:
                    if (music != null) music.Volume = MaxVolume;
                    playModeCounter.Start(frame);
                    break;
                case PlayMode.Normal:
                    if (music != null) music.Volume = MaxVolume;
                    break;
                case PlayMode.Stop:
                    if (music != null) music.Volume = 0f;
                    break;
            }
        }

        /// <summary>
        /// 毎フレームの更新
        /// </summary>
        /// <param name="frame"></param>
        public void Update(int frame)
        {
            // The counter advances every frame, even in Normal or Stop where its Ratio is not
            // read. The frame parameter is not used.
            playModeCounter.Update();
            switch (playMode)
            {
                case PlayMode.FadeIn:
                    // The two fades use complementary formulas. With MaxVolume 0.2 and a Ratio of
                    // 0.25, FadeIn sets 0.15 and FadeOut sets 0.05.
                    if (music != null) music.Volume = (1f - playModeCounter.Ratio) * MaxVolume;
                    // When the counter finishes, Normal pins the volume exactly at MaxVolume
                    // instead of the last computed step.
                    if (playModeCounter.IsFinish) SetPlayMode(PlayMode.Normal, 0);
                    break;
                case PlayMode.FadeOut:
                    if (music != null) music.Volume = playModeCounter.Ratio * MaxVolume;
                    if (playModeCounter.IsFinish)
                    {
                        if (music != null)
                        {
                            // At the end of a fade-out the track is stopped but not unloaded. In
                            // the Stop mode that follows, Update changes no volume.
                            music.Stop();
                            music.Volume = 0f;
                        }
                        SetPlayMode(PlayMode.Stop, 0);
                    }
                    break;
            }

            if (music != null)
            {
                // The Music object is updated every frame in every mode, including Stop.
                music.Update();
            }
        }

        /// <summary>
        /// 曲の種類
        /// </summary>
        public enum MusicType
        {
            /// <summary>
            /// None has no file in Play, so choosing it releases the current track and leaves
            /// silence.
            /// </summary>
            None = 0,
            Area1 = 1,
            Area2 = 2,
            Area3 = 3,
            Area4 = 4,
            Area5 = 5,
            Area6 = 6,
            Boss = 7,
            Ending = 8,
            LastBoss = 9,
            Theme = 10,
        }

        /// <summary>
        /// 再生状態
        /// </summary>
        public enum PlayMode
        {
            Stop = 0,
            Normal = 1,
            FadeIn = 2,
            FadeOut = 3,
        }
    }
}
