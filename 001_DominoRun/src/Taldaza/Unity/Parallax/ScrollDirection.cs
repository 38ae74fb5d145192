/*
 * Bit-flag scroll directions that can be combined, so Up | Right is 3, and None means no
 * direction.
 */
using System;

namespace Taldaza.Unity.Parallax
{
    [Flags]
    public enum ScrollDirection
    {
        #pragma warning disable CS1591

        None = 0,
        Up = 1,
        Right = 2,
        Down = 4,
        Left = 8,
        
        #pragma warning restore CS1591
    }
}
