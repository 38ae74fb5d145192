using System;

namespace Taldaza.Unity.Services.Video
{
    /// <summary>
    /// What IVideoService's ScreenSizeChanged hands on; nothing implements that service.
    /// </summary>
    public class ScreenSizeChangedEventArgs : EventArgs
    {
    }
}
