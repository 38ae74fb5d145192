/*
 * Fluent storyboard builder: add double animations through callbacks, then produce a Noesis
 * Storyboard.
 */
using System;


namespace Taldaza.Unity.Gui.Noesis.Animations
{
	public interface IStoryboardBuilder
	{
		IStoryboardBuilder AddDoubleAnimation(Action<IDoubleAnimationBuilder> action);
		global::Noesis.Storyboard ToStoryboard();
	}
}
