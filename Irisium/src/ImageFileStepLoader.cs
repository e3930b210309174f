/*
 * Loads an image file in two separate steps, so decoding can run apart from texture creation.
 * LoadImageData reads and decodes the file into an Image, and CreateTexture then copies its pixels
 * into a new RGBA Texture2D and releases the Image. LoadImageData must run before CreateTexture;
 * StepLoadManager calls the first from its load thread and the second from Update. Unlike
 * ImageFileResource, the object registers with the screen as soon as it is constructed, before any
 * data exists. Errors in either step are logged, not thrown.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

namespace Irisium
{
    public class ImageFileStepLoader : ImageResource, IIrisiumControlObject, IStepLoadOjbect
    {
        private IScreen screen;

        private Sce.PlayStation.Core.Imaging.Image imageData;
        private Texture2D texture;
        private float textureWidth;
        private float textureHeight;

        private string filename;

        private string name;
        public string Name { get { return name; } private set { name = value; } }
        public string Type { get { return "ImageFileStepLoader"; } }

        public ImageFileStepLoader(IScreen screen, string filename) : this(screen, filename, filename)
        {
        }

        public ImageFileStepLoader(IScreen screen, string filename, string name)
        {
            this.screen = screen;
            Name = name;
            
            this.filename = filename;

            texture = null;
            imageData = null;

            this.screen.AddObject(this);
        }

        public void LoadImageData()
        {
            // A repeated call disposes the earlier decoded image before decoding again.
            if (imageData != null)
            {
                imageData.Dispose();
                imageData = null;
            }

            try
            {
                imageData = new Sce.PlayStation.Core.Imaging.Image(filename);
                imageData.Decode();
            }
            catch (Exception e)
            {
                screen.Log.Error(Name + "::" + Type, filename + " load image error." + e.Message);
            }
        }

        public void CreateTexture()
        {
            // Any earlier texture is disposed first, so a second call rebuilds the texture from
            // the current imageData.
            if (texture != null)
            {
                texture.Dispose();
                texture = null;
            }
            
            try
            {
                // If LoadImageData has not produced an image, imageData is null here, and the
                // exception is caught and logged below.
                texture = new Texture2D(imageData.Size.Width, imageData.Size.Height, false, PixelFormat.Rgba);

                texture.SetPixels(0, imageData.ToBuffer());

                textureWidth = Math.ConvertImageSizeToTextureSize(texture.Width);
                textureHeight = Math.ConvertImageSizeToTextureSize(texture.Height);

                // The decoded image is released only after a successful upload; if anything above
                // throws, it is kept.
                imageData.Dispose();
                imageData = null;
            }
            catch (Exception e)
            {
                screen.Log.Error(Name + "::" + Type, filename + " create texture error. " + e.Message);
            }
        }

        public void Unload()
        {
            // Depending on how far loading got, either resource may still be alive, so each is
            // checked.
            if (texture != null)
                texture.Dispose();
            if (imageData != null)
                imageData.Dispose();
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
