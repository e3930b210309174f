/*
 * Keeps a fixed pool of 30 rockets and fires them in round-robin order. Start reuses the next slot
 * whether or not its rocket is still flying, so a 31st rocket restarts the first. Each frame,
 * Update runs every rocket's Update once and its UpdatePosition twice, then counts the ones still
 * active.
 */
using IrisiumApp.Player.Bullet;
using IrisiumApp.Container;

namespace IrisiumApp.Player.Bullet{
    public class RocketBulletManager{
        private readonly int Count = 30;
        public RocketBullet[] Items {get;private set;}
        public int ActiveCount {get;private set;}
        
        private int index = 0;
        
        public RocketBulletManager(IrisiumApp.Container.GameContainer container,IrisiumApp.Stage.IStageListener playScene){
            Items = new RocketBullet[Count];
            for(int i = 0;i < Count;i++){
                Items[i] = new RocketBullet(container,playScene);
            }
        }
        
        public void Unload(){
            for(int i = 0;i < Count;i++){
                Items[i].Unload();
            }
        }
        
        public void Start(float x,float y,float rotate,IrisiumApp.Enemy.Enemy target){
            Items[index].Start(x,y,rotate,target);
            
            index++;
            if(index >= Count){
                index = 0;
            }
        }
        
        public void Update(int frame,IrisiumApp.Stage.StageEnvironment environment){
            ActiveCount = 0;
            foreach(RocketBullet item in Items){
                
                item.Update(frame);

                // Two position steps per frame double the effective movement and smoke rate.
                for(int i = 0;i < 2;i++){
                    item.UpdatePosition(frame,environment);    
                }
                
                // ActiveCount reflects the state after this frame's updates.
                if(item.IsActive) ActiveCount ++;
            }
        }
        
        public void Draw(int frame){
            foreach(RocketBullet item in Items){
                item.Draw(frame);
            }
        }
    }
}
