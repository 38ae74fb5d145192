/*
 * Watches the screen size every frame and reports a change with the new width and height.
 */
using System;
using UnityEngine;

namespace Taldaza.Unity.Gui.Noesis
{
    public class ScreenSizeObserverBehaviour : SingletonBehaviour<ScreenSizeObserverBehaviour>
    {
        private int _width;
        private int _height;

        public event Action<int, int> ScreenSizeChanged;

        private void Start()
        {
            _width = Screen.width;
            _height = Screen.height;
        }

        private void Update()
        {
            if (Screen.width == _width && Screen.height == _height) return;

            _width = Screen.width;
            _height = Screen.height;

            if (ScreenSizeChanged != null)
                ScreenSizeChanged(_width, _height);
        }
    }
}
