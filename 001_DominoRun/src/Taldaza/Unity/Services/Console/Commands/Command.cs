namespace Taldaza.Unity.Services.Console.Commands
{
    /// <summary>
    /// A console command handed to the action registered for it.
    /// </summary>
    public class Command
    {
    }
}
