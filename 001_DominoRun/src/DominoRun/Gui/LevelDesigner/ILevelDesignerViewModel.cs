/*
 * Exposes a read-only Toolbox and a settable play-mode flag for the level designer.
 */
namespace DominoRun.Gui.LevelDesigner
{
	public interface ILevelDesignerViewModel
	{
		Toolbox Toolbox
		{
			get;
		}
		bool IsInPlayMode
		{
			get; set;
		}
	}
}
