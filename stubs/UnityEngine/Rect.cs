// Stand-in for UnityEngine.Rect (Unity engine): x/y/width/height, with edges (xMin...) that move
// one side and keep the other, as the engine's rectangle does.
using System.Globalization;

namespace UnityEngine
{
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }

        public float xMin { get { return x; } set { float max = xMax; x = value; width = max - value; } }
        public float yMin { get { return y; } set { float max = yMax; y = value; height = max - value; } }
        public float xMax { get { return x + width; } set { width = value - x; } }
        public float yMax { get { return y + height; } set { height = value - y; } }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
        }
    }
}
