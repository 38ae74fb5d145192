/*
 * Creates parallax elements for one layer. Each gets a new GameObject with a SpriteRenderer and a
 * ParallaxElement, and an index equal to the list count before adding. The OnAdd override then
 * attaches every added element to the layer.
 */
using UnityEngine;

namespace Taldaza.Unity.Parallax
{
    public class ParallaxElementManager : TestList<ParallaxElement>
    {
        private readonly ParallaxLayer _parallaxLayer;

        public ParallaxElementManager(ParallaxLayer parallaxLayer)
        {
            _parallaxLayer = parallaxLayer;
        }

        public ParallaxElement CreateElement()
        {
            // The name counts from 1 while Index counts from 0: with two elements present, the new
            // one is named "Element 3" and has Index 2.
            var gameObject = new GameObject("Element " + (_list.Count + 1));
            gameObject.AddComponent<SpriteRenderer>();
            var element = gameObject.AddComponent<ParallaxElement>();
            element.Index = _list.Count;

            Add(element);
            return element;
        }

        protected override void OnAdd(ParallaxElement item)
        {
            base.OnAdd(item);

            item.SetParent(_parallaxLayer);
        }
    }
}
