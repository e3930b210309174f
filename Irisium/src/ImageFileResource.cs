/*
 * Loads an image asset straight into a Texture2D when constructed and registers itself with the
 * screen only if that load succeeds. On failure it logs an error and stays unregistered, with a
 * null texture and both rounded sizes left at 0. Unload disposes any texture and removes the
 * object from the screen.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

namespace Irisium
{
    public class ImageFileResource : ImageResource, IIrisiumControlObject
    {
        private IScreen screen;
        private string assetName;

        private Texture2D texture;
        private float textureWidth;
        private float textureHeight;

        private string name;
        public string Name { get { return name; } private set { name = value; } }
        public string Type { get { return "ImageFileResource"; } }

        public ImageFileResource(IScreen screen, string assetName)
            : this(screen, assetName, assetName)
        {
        }

        public ImageFileResource(IScreen screen, string assetName, string name)
        {
            this.screen = screen;
            this.assetName = assetName;
            Name = name;
            texture = null;
            try
            {
                texture = new Texture2D(assetName, false);
                textureWidth = Math.ConvertImageSizeToTextureSize(texture.Width);
                textureHeight = Math.ConvertImageSizeToTextureSize(texture.Height);
            }
            catch (Exception e)
            {
                // The log tag is "name::ImageFileResource"; returning here skips AddObject.
                this.screen.Log.Error(Name + "::" + Type, assetName + " " + e.Message);
                return;
            }
            // Reached only after the texture and both rounded sizes are set.
            this.screen.AddObject(this);
        }

        public void Unload()
        {
            if (texture != null)
            {
                texture.Dispose();
            }
            // Called even when the load failed and the object was never added.
            screen.RemoveObject(this);
        }

        public Texture2D Texture
        {
            get
            {
                return texture;
            }
        }

        public float Width
        {
            get
            {
                // Reads through Texture, so this needs a successful load; it gives the texture's
                // unrounded width, unlike TextureWidth.
                return Texture.Width;
            }
        }

        public float Height
        {
            get
            {
                return Texture.Height;
            }
        }

        /// <summary>
        /// The loaded texture's size rounded up to a power of two; both stay 0 if the load failed.
        /// </summary>
        public float TextureWidth
        {
            get
            {
                return textureWidth;
            }
        }

        public float TextureHeight
        {
            get
            {
                return textureHeight;
            }
        }
    }
}
