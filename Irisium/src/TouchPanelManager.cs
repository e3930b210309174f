using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;

namespace Irisium
{
	/// <summary>
	/// タッチパネル用のクラス
	/// </summary>
	/// <example>
	/// using Irisium;	<br/>
	/// using Sce.PlayStation.Core;	<br/>
	/// 		<br/>
	/// public class UiEngineSample{	<br/>
	/// 		<br/>
	/// 	public void Update(){	<br/>
	/// 		<br/>
	/// 		//過去に押された時にだけ、処理を行う	<br/>
	/// 		for (int i = 0; i &lt; this._touchPanel.Points.Count; i++) {	<br/>
	/// 			var p = this._touchPanel.Points[i];	<br/>
	/// 			if (p.Status == PointControlStatus.Push) {	<br/>
	/// 				this._poweredSound.Play();	<br/>
	/// 			}	<br/>
	/// 		}	<br/>
	/// 			<br/>
	/// 	}	<br/>
	/// }	
	/// </example>
	public class TouchPanelManager
	{
		public List<PointStatus> Points { get; private set; }
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TouchPanelManager()
		{
			this.Points = new List<PointStatus>();
		}

		/// <summary>
		/// 情報を更新する
		/// </summary>
		public void Update(IRenderTargetObject renderTarget)
		{
			// The loop runs backwards so that removing an item does not skip the next one.
			for (var i = this.Points.Count - 1; i >= 0; i--) {
				var p = this.Points[i];
				if (p.Status == PointControlStatus.Released) {
					this.Points.Remove(p);
				} else {
				
					// Each state moves forward once per Update: Push becomes Down, and Up becomes
					// Released. A point marked Released is removed on the following Update.
					switch (p.Status) {
					case PointControlStatus.Push:
						p.Status = PointControlStatus.Down;
						break;
					case PointControlStatus.Down:
						break;
					case PointControlStatus.Up:
						p.Status = PointControlStatus.Released;
						break;
					}
					p.Refresh();
				}
			}
			
			
			foreach (var p in Touch.GetData(0)) {
				// Touch coordinates run from -0.5 to 0.5, so adding 0.5 and scaling maps them onto
				// the render target. Example: 0 with width 960 gives 480.
				var pointX = (p.X + 0.5f) * renderTarget.RenderTargetWidth;
				var pointY = (p.Y + 0.5f) * renderTarget.RenderTargetHeight;
				if (p.Status == TouchStatus.Down || p.Status == TouchStatus.Move) {
					var findFlag = false;
					foreach (var point in this.Points) {
						if (point.Id == p.ID) {
							findFlag = true;
							point.Update(PointControlStatus.Down, pointX, pointY);
						}
					}
					// A touch ID that is not known yet creates a new point in the Push state,
					// which lasts one frame.
					if (!findFlag) {
						var newPoint = new PointStatus(p.ID);
						newPoint.Update(PointControlStatus.Push, pointX, pointY);
						this.Points.Add(newPoint);
					}
				} else if (p.Status == TouchStatus.Up) {
					foreach (var point in this.Points) {
						if (point.Id == p.ID) {
							point.Update(PointControlStatus.Up, pointX, pointY);
						}
					}
				}
			}
		}
	}
}
