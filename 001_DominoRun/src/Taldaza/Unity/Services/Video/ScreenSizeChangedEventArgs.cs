using System;

namespace Taldaza.Unity.Services.Video
{
    public class ScreenSizeChangedEventArgs : EventArgs
    {
        public ScreenSizeChangedEventArgs(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }
    }
}
