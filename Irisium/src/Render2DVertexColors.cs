/*
 * Colours for the four corners of a 2D quad. Four VertexColor objects are grouped into
 * VertexColorSets for each edge and for all corners. Red, Green, Blue, Alpha and IsChanged all go
 * through the All set.
 */
using Sce.PlayStation.Core;

namespace Irisium
{
	/// <summary>
	/// 描画時に各頂点毎に指定するカラー
	/// </summary>
	public class Render2DVertexColors : IColor
	{
		public VertexColor TopLeft { get; private set; }
		public VertexColor TopRight { get; private set; }
		public VertexColor BottomLeft { get; private set; }
		public VertexColor BottomRight { get; private set; }
		public VertexColorSet Top { get; private set; }
		public VertexColorSet Left { get; private set; }
		public VertexColorSet Bottom { get; private set; }
		public VertexColorSet Right { get; private set; }
		public VertexColorSet All { get; private set; }
		
		public int Red {
			get {
				return All.Red;
			}
			set {
				All.Red = value;
			}
		}
		public int Green {
			get {
				return All.Green;
			}
			set {
				All.Green = value;
			}
		}
		public int Blue {
			get {
				return All.Blue;
			}
			set {
				All.Blue = value;
			}
		}
		public int Alpha {
			get {
				return All.Alpha;
			}
			set {
				All.Alpha = value;
			}
		}
		public bool IsChanged {
			get {
				return All.IsChanged;
			}
		}
		
		private void Updated()
		{
			All.Updated();
		}
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Render2DVertexColors()
		{
			// Each corner is added to every set that touches it: TopLeft goes into Top, Left and
			// All. Because the setters are private, these set instances stay fixed after
			// construction.
			TopLeft = new VertexColor();
			TopRight = new VertexColor();
			BottomLeft = new VertexColor();
			BottomRight = new VertexColor();
			
			Top = new VertexColorSet();
			Top.Add(TopLeft);
			Top.Add(TopRight);
			
			Bottom = new VertexColorSet();
			Bottom.Add(BottomLeft);
			Bottom.Add(BottomRight);
			
			Left = new VertexColorSet();
			Left.Add(TopLeft);
			Left.Add(BottomLeft);
			
			Right = new VertexColorSet();
			Right.Add(TopRight);
			Right.Add(BottomRight);
			
			All = new VertexColorSet();
			All.Add(TopLeft);
			All.Add(TopRight);
			All.Add(BottomLeft);
			All.Add(BottomRight);
		}
	}

}
