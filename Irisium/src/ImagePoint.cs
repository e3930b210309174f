/*
 * Holds a point's control status together with its position, drag and flick values as plain
 * settable properties, with no logic of its own. The constructor zeroes every coordinate and sets
 * the status to None.
 */
namespace Irisium
{
    public class ImagePoint : IPointStatus
    {
        private PointControlStatus status;

        public PointControlStatus Status { get { return status; } set { status = value; } }

        private float x;
        private float y;

        public float X { get { return x; } set { x = value; } }
        public float Y { get { return y; } set { y = value; } }

        private float dragX;
        private float dragY;

        public float DragX { get { return dragX; } set { dragX = value; } }
        public float DragY { get { return dragY; } set { dragY = value; } }

        private float flickX;
        private float flickY;

        public float FlickX { get { return flickX; } set { flickX = value; } }
        public float FlickY { get { return flickY; } set { flickY = value; } }

        public ImagePoint()
        {
            X = 0;
            Y = 0;
            DragX = 0;
            DragY = 0;
            FlickX = 0;
            FlickY = 0;
            Status = PointControlStatus.None;
        }
    }
}
