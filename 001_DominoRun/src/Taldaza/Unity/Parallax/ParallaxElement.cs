/*
 * Data component holding an element's index, integer X and Y, and sprite.
 */
using UnityEngine;

namespace Taldaza.Unity.Parallax
{
    public class ParallaxElement : MonoBehaviour
    {
        public int Index;
        public int X;
        public int Y;
        public Sprite Sprite;
    }
}
