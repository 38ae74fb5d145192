using System;

namespace Taldaza.Unity.Services.Video
{
    /// <summary>
    /// Interface for the video service
    /// </summary>
    public interface IVideoService : IService
    {
        #region // Events

        /// <summary>
        /// Gets invoked when screen size changes
        /// </summary>
        event EventHandler<ScreenSizeChangedEventArgs> ScreenSizeChanged;

        #endregion // Events

        #region // Properties

        /// <summary>
        /// Gets screen game data
        /// </summary>
        int ScreenWidth { get; }

        /// <summary>
        /// Gets screen game data
        /// </summary>
        int ScreenHeight { get; }

        /// <summary>
        /// Gets a value indicating whether the screen is full screen
        /// </summary>
        bool IsFullScreen { get; }

        /// <summary>
        /// Gets screen game data
        /// </summary>
        int RefreshRate { get; }

        #endregion // Properties
    }
}
