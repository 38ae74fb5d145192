// Stand-in for NoesisGUI (headless): geometry values, brushes, image sources and transforms. They
// keep what is set; nothing is drawn.
using System;

namespace Noesis
{
    public struct Color
    {
        public Color(int r, int g, int b, int a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }
        public int A { get; set; }
    }

    public struct Point
    {
        public Point(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }
        public float Y { get; set; }
    }

    public struct Size
    {
        public Size(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public float Width { get; set; }
        public float Height { get; set; }
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }

    public abstract class Brush : DependencyObject
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush()
        {
        }

        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public abstract class TileBrush : Brush
    {
        protected TileBrush()
        {
            Viewbox = new Rect(0f, 0f, 1f, 1f);
            ViewboxUnits = BrushMappingMode.RelativeToBoundingBox;
        }

        public Rect Viewbox { get; set; }
        public BrushMappingMode ViewboxUnits { get; set; }
    }

    public class ImageBrush : TileBrush
    {
        public ImageSource ImageSource { get; set; }
    }

    public abstract class ImageSource : DependencyObject
    {
        /// <summary>
        /// Zero in this stub unless a subclass overrides it; NoesisGUI reports the image's actual
        /// size.
        /// </summary>
        public virtual float Width { get { return 0f; } }
        public virtual float Height { get { return 0f; } }
    }

    public abstract class Transform : DependencyObject
    {
    }

    public class TranslateTransform : Transform
    {
        public float X { get; set; }
        public float Y { get; set; }
    }

    public class ScaleTransform : Transform
    {
        public ScaleTransform()
        {
            ScaleX = 1f;
            ScaleY = 1f;
        }

        public float ScaleX { get; set; }
        public float ScaleY { get; set; }
    }

    /// <summary>XAML templates; the XAML reader does not build their content.</summary>
    public abstract class FrameworkTemplate : DependencyObject
    {
    }

    public class ControlTemplate : FrameworkTemplate
    {
    }

    public class DataTemplate : FrameworkTemplate
    {
    }

    /// <summary>Styles are not applied headless; the XAML reader skips their setters.</summary>
    public class Style : DependencyObject
    {
    }
}
