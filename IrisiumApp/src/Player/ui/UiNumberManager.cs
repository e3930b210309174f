/*
 * Displays an integer across a set number of digit glyphs, most significant digit first. The
 * Number setter splits the value by descending powers of ten. Positions before the first nonzero
 * digit use frame 10, and the last position always shows a digit, so zero still appears.
 */
using System;

namespace IrisiumApp.Player.ui{
    class UiNumberManager{
        int number;

        public int Number {
            get {
                return number;
            }
            set {
                number = value;
                
                int setNumber = value;
                
                
                bool leadingDigitFound = false;
                
                double DivNum = System.Math.Pow(10,lineCount - 1);
                    
                for(int i = 0;i < lineCount;i++){
                    
                    // Worked example with 4 slots and 305: 1000 is too big and no digit has been
                    // found yet, so frame 10. Then 100 gives 3 and leaves 5, 10 gives 0 because a
                    // digit was already found, and 1 gives 5, for 10, 3, 0, 5.
                    if(DivNum <= setNumber){
                        numbers[i].Number = setNumber / (int)DivNum;
                        
                        setNumber -= numbers[i].Number * (int)DivNum;
                        
                        leadingDigitFound = true;
                    }
                    else{
                        // A negative value never passes the test above, so it displays the same as
                        // zero.
                        if(!leadingDigitFound && i != lineCount - 1){
                            numbers[i].Number = 10;
                        }
                        else{
                            numbers[i].Number = 0;
                        }
                    }
                    
                    DivNum = DivNum / 10;
                }
            }
        }
        
        int lineCount;
        ButtonBulletNumber[] numbers;
        
        public UiNumberManager(IrisiumApp.Container.GameContainer container,int lineCount){
            this.lineCount = lineCount;
            numbers = new ButtonBulletNumber[this.lineCount];
            for(int i = 0;i < this.lineCount;i++) numbers[i] = new ButtonBulletNumber(container);
        }
        
        public void Unload(){
            for(int i = 0;i < lineCount;i++) numbers[i].Unload();
        }
        
        public void Update(int frame){
            foreach(ButtonBulletNumber item in numbers){
                item.Update(frame);
            }
        }
        
        public void Draw(int frame,float x,float y,float rotate){
            for(int i = 0;i < lineCount;i++){
                ButtonBulletNumber item = numbers[i];
                float posX = i - (lineCount / 2f);
                item.Draw(frame,x + (int)(posX * 8),y - 0,rotate);
            }
        }

        public void SetStatus(ButtonBulletNumber.Status status){
            for(int i = 0;i < lineCount;i++){
                numbers[i].SetStatus(status);
            }
        }
    }
}
