using System;

namespace Taldaza.Unity.Services.Console
{
    /// <summary>
    /// Interface for the ConsoleService
    /// </summary>
    public interface IConsoleService : IService
    {
        #region // Methods

        /// <summary>
        /// Registers a command with an action
        /// </summary>
        /// <param name="command">command text to register</param>
        /// <param name="action">action to be invoked when command is typed</param>
        void RegisterCommand(string command, Action<Commands.Command> action);

        /// <summary>
        /// Executes a command i.e. typed command and invokes assigned action if command was found
        /// </summary>
        /// <param name="commandText"></param>
        void HandleCommand(string commandText);

        #endregion // Methods
    }
}
