/*
 * Three parallax display modes: background, grid and elements.
 */
namespace Taldaza.Unity.Parallax
{
    public enum DisplayMode
    {
        #pragma warning disable CS1591

        Background,
        Grid,
        Elements,

        #pragma warning restore CS1591
    }
}
