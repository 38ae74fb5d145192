/*
 * Chooses either no stretching or uniform stretching.
 */
namespace Taldaza.Unity.Parallax
{
    public enum StretchMode
    {
        #pragma warning disable CS1591

        None,
        Uniform,

        #pragma warning restore CS1591
    }
}
