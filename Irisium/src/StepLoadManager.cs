/*
 * Drives batched loading of IStepLoadOjbect items from repeated Update calls. When no load thread
 * is running, Update first turns every image decoded so far into a texture on the calling thread,
 * then starts a new thread that decodes up to 15 more items. The load thread advances
 * loadImageIndex, which counts decoded items, and only Update advances createTextureIndex, which
 * counts converted ones. With 20 items, the Update calls that find no thread running go: load
 * 0–14; convert 0–14 and load 15–19; convert 15–19; set Finish. With no items, the first Update
 * sets Finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

namespace Irisium
{
    public class StepLoadManager
    {
        private IScreen screen;
        private List<IStepLoadOjbect> items;
        private System.Threading.Thread loadThread;

        private int loadImageIndex;
        private int createTextureIndex;
        private bool isLoadThreadFinished;

        private bool finish;
        public bool Finish { get { return finish; } private set { finish = value; } }

        public StepLoadManager(IScreen screen)
        {
            this.screen = screen;
            items = new List<IStepLoadOjbect>();

            loadImageIndex = 0;
            createTextureIndex = 0;

            loadThread = null;
            isLoadThreadFinished = true;
            Finish = false;
            LoadedRation = 0.0f;
        }

        public void Add(IStepLoadOjbect item)
        {
            items.Add(item);
        }

        private float loadedRation;
        public float LoadedRation { get { return loadedRation; } private set { loadedRation = value; } }

        public void Update()
        {
            // Once Finish is set, Update does nothing, so items added later are never loaded.
            if (Finish) return;

            if (isLoadThreadFinished == true)
            {
                // Conversion happens only while no thread is running, so loadImageIndex cannot
                // move while this loop reads it.
                if (loadImageIndex > createTextureIndex)
                {
                    screen.Log.Debug("StepLoader", "convert texture start");
                    for (; createTextureIndex < loadImageIndex; createTextureIndex++)
                    {
                        items[createTextureIndex].CreateTexture();
                        screen.Log.Debug("StepLoader", createTextureIndex.ToString() + " / " + items.Count.ToString());
                    }
                    screen.Log.Debug("StepLoader", "convert texture end");
                }else if (loadImageIndex >= items.Count)
                {
                    Finish = true;
                }

                if (loadImageIndex < items.Count)
                {
                    // Cleared before the thread starts, so the next Update cannot start a second
                    // thread while this batch is loading.
                    isLoadThreadFinished = false;
                    System.GC.Collect();
                    try
                    {
                        System.Threading.Thread thread = new System.Threading.Thread(LoadProcess);
                        thread.Start();
                    }
                    catch (Exception e)
                    {
                        screen.Log.Debug("StepLoader", "load image thread start error." + e.Message);
                    }
                }
            }
        }

        private void LoadProcess()
        {
            isLoadThreadFinished = false;
            int count = 0;
            screen.Log.Debug("StepLoader", "load image start");
            // Each run decodes at most 15 items and then ends; the next batch needs another
            // Update.
            for (; (loadImageIndex < items.Count) && (count < 15); loadImageIndex++, count++)
            {
                items[loadImageIndex].LoadImageData();
                // Computed from the index before it increments, so after the last of 20 items the
                // value is 19/20 = 0.95.
                LoadedRation = loadImageIndex / (float)items.Count;
            }
            screen.Log.Debug("StepLoader", "load image end");
            // Set last, after loadImageIndex has reached its new value; that order lets Update
            // rely on both fields.
            isLoadThreadFinished = true;
        }
    }
}
