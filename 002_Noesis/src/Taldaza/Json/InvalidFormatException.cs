using System;

namespace Taldaza.Json
{
    /// <summary>
    /// The JSON text is not well formed.
    /// </summary>
    public class InvalidFormatException : Exception
    {
        public InvalidFormatException(string message) : base(message)
        {
        }

        public InvalidFormatException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
