/*
 * Lets one sound resource overlap with itself by creating count Sound instances from it and
 * playing them in turn. Play starts the current instance and advances chainId, wrapping at count,
 * so with count 3 successive calls use instances 0, 1, 2, 0. Volume and FrequencyRatio are set on
 * every instance but read from the first, so count must be at least 1 for Play and the getters to
 * work.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;

namespace Irisium
{
    public class SoundChain : IIrisiumControlObject
    {
        private IScreen screen;
        
        private int chainCount;
        private int chainId;

        private System.Collections.Generic.List<Sound> items;

        private string name;
        public string Name { get { return name; } private set { name = value; } }
        public string Type { get { return "SoundChain"; } }

        public SoundChain(IScreen screen, SoundResource resouce, int count)
             : this(screen, resouce, count, "unnamed")
        {
        }

        public SoundChain(IScreen screen, SoundResource resouce, int count, string name)
        {
            this.screen = screen;
            chainId = 0;
            chainCount = count;
            Name = name;
            items = new System.Collections.Generic.List<Sound>();

            // The chain registers itself before its Sounds are created; each Sound is named from
            // the chain's name plus "_" and its index, such as "unnamed_0".
            this.screen.AddObject(this);
            for (int i = 0; i < count; i++)
            {
                items.Add(new Sound(this.screen, resouce, Name + "_" + i.ToString()));
            }
        }

        public void Unload()
        {
            foreach (Sound item in items)
            {
                item.Unload();
            }
            screen.RemoveObject(this);
        }

        public void Play()
        {
            items[chainId].Play();
            chainId++;
            if (chainId >= chainCount) chainId = 0;
        }

        public float Volume
        {
            get
            {
                // Reading only the first instance is enough, because the list is private and the
                // setter below always changes every instance together.
                return items[0].Volume;
            }
            set
            {
                foreach (Sound item in items)
                {
                    item.Volume = value;
                }
            }
        }

        public float FrequencyRatio
        {
            get
            {
                return items[0].FrequencyRatio;
            }
            set
            {
                foreach (Sound item in items)
                {
                    item.FrequencyRatio = value;
                }
            }
        }
    }
}
