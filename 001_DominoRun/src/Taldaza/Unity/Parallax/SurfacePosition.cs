/*
 * Nine positions on a three-by-three grid in reading order, so the implicit values run from 0
 * (TopLeft) to 8 (BottomRight).
 */
namespace Taldaza.Unity.Parallax
{
    public enum SurfacePosition
    {
        #pragma warning disable CS1591

        TopLeft,
        Top,
        TopRight,

        CenterLeft,
        Center,
        CenterRight,

        BottomLeft,
        Bottom,
        BottomRight

        #pragma warning restore CS1591
    }
}
