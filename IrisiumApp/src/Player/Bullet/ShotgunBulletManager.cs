/*
 * Keeps a fixed pool of 30 shotgun pellets and reuses them in round-robin order. Start overwrites
 * the next slot even if that pellet is still in flight. Update advances every pellet once per
 * frame and counts the ones still active, and Draw goes over all of them, with inactive ones
 * returning at once.
 */
using IrisiumApp.Player.Bullet;
using IrisiumApp.Container;

namespace IrisiumApp.Player.Bullet{
    public class ShotgunBulletManager{
        private readonly int Count = 30;
        public ShotgunBullet[] Items {get;private set;}
        public int ActiveCount {get;private set;}
        
        private int index = 0;
        
        public ShotgunBulletManager(IrisiumApp.Container.GameContainer container){
            Items = new ShotgunBullet[Count];
            for(int i = 0;i < Count;i++){
                Items[i] = new ShotgunBullet(container);
            }
        }
        
        public void Unload(){
            for(int i = 0;i < Count;i++){
                Items[i].Unload();
            }
        }
        
        public void Start(float x,float y,float rotate){
            Items[index].Start(x,y,rotate);
            
            // Wraps back to slot 0 after the last of the 30 slots.
            index++;
            if(index >= Count){
                index = 0;
            }
        }
        
        public void Update(int frame){
            ActiveCount = 0;
            foreach(ShotgunBullet item in Items){
                
                item.Update(frame);
                
                if(item.IsActive) ActiveCount ++;
            }
        }
        
        public void Draw(int frame){
            foreach(ShotgunBullet item in Items){
                item.Draw(frame);
            }
        }
    }
}
