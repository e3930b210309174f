/*
 * Tracks one touch point. Update stores the latest position and state. Refresh turns the position
 * saved at the previous Refresh into a drag distance for Down and Up states.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;

namespace Irisium
{
	/// <summary>
	/// 点の位置情報を管理するクラス
	/// </summary>
	public class PointStatus : IPointStatus
	{
		private float lastFrameX;
		private float lastFrameY;
		
		public PointControlStatus Status { get; set; }
		public float X { get; private set; }
		public float Y { get; private set; }
		public float DragX { get; private set; }
		public float DragY { get; private set; }
		public float FlickX { get; private set; }
		public float FlickY { get; private set; }
		public float Id { get; private set; }
		
		public PointStatus(int id)
		{
			this.Id = id;
			this.X = 0;
			this.Y = 0;
			this.lastFrameX = 0;
			this.lastFrameY = 0;
		}
		
		public void Update(PointControlStatus status, float x, float y)
		{
			this.X = x;
			this.Y = y;
			this.Status = status;
			// A Push resets the saved position to where the touch landed, so the first drag starts
			// there.
			if (status == PointControlStatus.Push) {
				this.lastFrameX = x;
				this.lastFrameY = y;
			}
		}
		
		public void Refresh()
		{
			switch (this.Status) {
			case PointControlStatus.Down:
				// Drag is the saved position minus the current one, so moving from x 50 to x 40
				// gives DragX 10.
				this.DragX = this.lastFrameX - this.X;
				this.DragY = this.lastFrameY - this.Y;
				break;
			case PointControlStatus.Up:
				this.DragX = this.lastFrameX - this.X;
				this.DragY = this.lastFrameY - this.Y;
				break;
			default:
				this.DragX = 0;
				this.DragY = 0;
				break;
			}
			// Saving the position here makes the next Refresh measure only later movement.
			this.lastFrameX = this.X;
			this.lastFrameY = this.Y;
		}
	}
}
