/*
 * Wrapping along no axis, along the horizontal or vertical axis, or along both.
 */
namespace Taldaza.Unity.Parallax
{
    public enum WrapMode
    {
        #pragma warning disable CS1591

        None,
        Horizontal,
        Vertical,
        Both,

        #pragma warning restore CS1591
    }
}
