/*
 * Abstract base for scenes: it keeps the shared game container for subclasses, which supply Update
 * returning a SceneResult, plus Draw, Deactive and Unload.
 */
using Irisium;

using IrisiumApp.Container;

namespace IrisiumApp.Scene
{
    public abstract class Scene
    {
        protected GameContainer container;

        public Scene(GameContainer container)
        {
            this.container = container;
        }

        public abstract SceneResult Update(int frame);

		public abstract void Draw(int frame);

		public abstract void Deactive();

		public abstract void Unload();
    }
}
