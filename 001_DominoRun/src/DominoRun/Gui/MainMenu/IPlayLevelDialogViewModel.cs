/*
 * Exposes, read-only, the LevelContainer that a play-level dialog refers to.
 */
namespace DominoRun.Gui.MainMenu
{
    public interface IPlayLevelDialogViewModel
    {
        LevelContainer Level { get; }
    }
}
