/*
 * Animates a shrinking, fading sprite that glides toward a target point. Each Update steps the
 * position 0.75 pixels per axis toward the target from SetTargetPosition. It also cycles the
 * animation frame and derives tint, alpha and scale from a single scale value; Draw only renders
 * what Update prepared. SetStatus resets scale to 1.0 for Down and ZoomOut, and in ZoomOut Update
 * lowers it each frame until the sprite disables itself.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using IrisiumApp.Container;
using Irisium;

namespace IrisiumApp.Stage.View
{
    public class PlayerDown
    {
        public enum Status
        {
            Disable,
            Down,
            ZoomOut,
        }

        GameContainer container;
        Image image;

        float x;
        float y;
        float targetX;
        float targetY;
        /// <summary>
        /// Drives size, tint and alpha together; 1.0 is full size and full opacity.
        /// </summary>
        float scale;

        Status status;

        public PlayerDown(GameContainer container)
        {
            this.container = container;

            this.image = new Image(this.container.Screen, this.container.Resouce.StagePlayerDown, (this.GetType().Name + "_image"));
            this.image.Frame.Width  = 128;
            this.image.Frame.Height = 128;
            this.image.Hotspot.X = 64;
            this.image.Hotspot.Y = 64;
            // status still holds its default, Disable, so the sprite starts hidden and scale keeps
            // its default of zero.
            this.SetStatus(this.status);
        }

        public void Unload()
        {
            this.image.Unload();
        }

        public void Update(int frame)
        {
            if (this.status == Status.Disable) return;

            // With a fixed step, x ends within 0.75 of the target rather than exactly on it.
            if (this.x < this.targetX){
                this.x += 0.75f;
            }else if(this.x > this.targetX){
                this.x -= 0.75f;
            }

            // For example, the ending path from y 600 to -100 covers 700 pixels in about 934
            // frames.
            if (this.y < this.targetY){
                this.y += 0.75f;
            }else if(this.y > this.targetY){
                this.y -= 0.75f;
            }

            // Cycles the frame index through 0, 1 and 2.
            this.image.Frame.Index = frame % 3;

            switch (this.status)
            {
                case Status.ZoomOut:
                    // Starting from 1.0, this passes below zero after about 334 frames (1 /
                    // 0.003), which disables the sprite.
                    this.scale -= 0.003f;
                    if (this.scale < 0.0f){
                        this.SetStatus(Status.Disable);
                    }
                    break;
            }

            // All four channels scale together, so at scale 0.5 the color is 60, 50, 50 with alpha
            // 127.
            this.image.Color.Red   = (int)(120 * this.scale);
            this.image.Color.Green = (int)(100 * this.scale);
            this.image.Color.Blue  = (int)(100 * this.scale);
            this.image.Color.Alpha = (int)(255 * this.scale);

            this.image.Scale.X = this.scale;
            this.image.Scale.Y = this.scale;
        }

        public void Draw(int frame)
        {
            if (this.status == Status.Disable) return;

            this.image.Draw(this.x, this.y);
        }

        public void SetTargetPosition(float x, float y)
        {
            this.targetX = x;
            this.targetY = y;
        }

        public void SetPosition(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public void SetStatus(Status status)
        {
            this.status = status;
            switch (this.status)
            {
                case Status.Disable:
                    break;

                case Status.Down:
                    this.scale = 1.0f;
                    break;

                case Status.ZoomOut:
                    this.scale = 1.0f;
                    break;
            }
        }
    }
}
