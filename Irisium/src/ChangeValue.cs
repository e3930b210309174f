/*
 * Moves a float toward a target over a set number of frames. Change stores both endpoints and
 * starts a LimitCounter. Each Update call ticks that counter once and interpolates, so Update
 * belongs in the per-frame loop.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Irisium
{
	/// <summary>
	/// 値をフレーム数を指定して変化させる
	/// </summary>
	public class ChangeValue
	{
		private float oldValue;
		private float nextValue;
		private LimitCounter limitCounter;
		
		public float Value { get; private set; }
		
		public ChangeValue () : this(0)
		{
		}
		
		public ChangeValue (float initalValue)
		{
			this.Value = initalValue;
			this.oldValue = initalValue;
			this.nextValue = initalValue;
			this.limitCounter = new LimitCounter();
		}
		
		public void Set(float value)
		{
			this.Value = value;
			this.oldValue = value;
			this.nextValue = value;
		}
		
		public void Change(float nextValue, int frame)
		{
			this.limitCounter.Start(frame);
			this.oldValue = this.Value;
			this.nextValue = nextValue;
		}
		
		public void Update()
		{
			if (!this.limitCounter.IsFinish) {
				this.limitCounter.Update();
				if (this.limitCounter.IsFinish) {
					this.Value = this.nextValue;
				} else {
					// Ratio falls from 1 toward 0, so 1 - Ratio is the progress. From 0 to 10 over
					// 4 frames, Value goes 2.5, 5, 7.5 and then exactly 10.
					this.Value = this.oldValue + (this.nextValue - this.oldValue) * (1f - limitCounter.Ratio);
				}
			}
		}
	}
}
