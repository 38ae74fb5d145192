/*
 * Fluent bounce-ease builder; each setter returns an IBounceEaseBuilder so calls chain.
 */
namespace Taldaza.Unity.Gui.Noesis.Animations
{
	public interface IBounceEaseBuilder
	{
		IBounceEaseBuilder Bounces(int bounces);
		IBounceEaseBuilder Bounciness(int bounciness);
		IBounceEaseBuilder EasingMode(global::Noesis.EasingMode easingMode);
	}
}
