/*
 * Dialog outcomes: None, the standard buttons from Yes to Ignore, and ten custom results.
 */
namespace Taldaza.Unity.Gui.Noesis.Services.DisplayService
{
	public enum DialogResult
	{
		None,
		Yes,
		No,
		OK,
		Cancel,
		Abort,
		Retry,
		Ignore,
		Custom1,
		Custom2,
		Custom3,
		Custom4,
		Custom5,
		Custom6,
		Custom7,
		Custom8,
		Custom9,
		Custom10
	}
}
