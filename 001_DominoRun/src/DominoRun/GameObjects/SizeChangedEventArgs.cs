using System;

namespace DominoRun.GameObjects
{
    /// <summary>
    /// Tells that the game field changed its size.
    /// </summary>
    public class SizeChangedEventArgs : EventArgs
    {
    }
}
