/*
 * Shows the combo score multiplier in five digit glyphs: a marker frame, one integer digit, a
 * separator frame and two decimal digits, or frame 10 in all five slots when the value is zero.
 * Setting Number to a new value also restarts the status of every digit: Active for zero, and the
 * 60-frame RecoverBlink otherwise.
 */
namespace IrisiumApp.Player.ui{
    class UiComboScoreUpRatioManager{
        float number;

        public float Number {
            get {
                return number;
            }
            set {
                // Status only changes when the value differs, so assigning the same multiplier
                // every frame does not keep restarting the blink.
                if(value != number){
                    //数値に応じたステータス
                    if(value == 0){
                        foreach(ButtonBulletNumber item in numbers){
                            item.SetStatus(ButtonBulletNumber.Status.Active);
                        }
                    }
                    else{
                        foreach(ButtonBulletNumber item in numbers){
                            item.SetStatus(ButtonBulletNumber.Status.RecoverBlink);
                        }
                    }
                }
                
                number = value;
                
                if(value == 0){
                    for(int i = 0;i < lineCount;i++){
                        numbers[i].Number = 10;
                    }
                    return;
                }
                
                // Converting the float to decimal keeps about seven significant digits, so a value
                // like 1.1f gives the decimal digit 1 instead of float rounding error.
                decimal setNumber = (decimal)value;
                
                for(int i = 0;i < lineCount;i++){
                    if(i == 0){
                        numbers[i].Number = 14;
                    }
                    else{
                        numbers[i].Number = (int)setNumber;
                        
                        setNumber -= (int)setNumber;
                        
                        //小数点以下を移動
                        setNumber = setNumber * 10;
                        
                        // After the integer digit, slot 2 gets frame 12 and is skipped. For
                        // example, 1.5 gives frames 14, 1, 12, 5, 0.
                        if(i == 1){
                            i ++;
                            numbers[i].Number = 12;
                        }
                    }
                }
            }
        }
        
        int lineCount;
        ButtonBulletNumber[] numbers;
        
        public UiComboScoreUpRatioManager(IrisiumApp.Container.GameContainer container){
            lineCount = 5;
            numbers = new ButtonBulletNumber[lineCount];
            for(int i = 0;i < lineCount;i++) numbers[i] = new ButtonBulletNumber(container);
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
                // posX runs from -2.5 to 1.5, so the glyphs sit at offsets -20, -12, -4, 4 and 12,
                // matching the 8-pixel frame width.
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
