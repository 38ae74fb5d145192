/*
 * Fluent builder for a Noesis double animation whose methods each return an
 * IDoubleAnimationBuilder so calls chain. It sets nullable from and to values, the storyboard
 * target and property path, a duration given three ways, and a bounce ease through either a nested
 * builder callback or direct arguments.
 */
using System;


namespace Taldaza.Unity.Gui.Noesis.Animations
{
	public interface IDoubleAnimationBuilder
	{
		IDoubleAnimationBuilder From(float? from);
		IDoubleAnimationBuilder To(float? to);
		IDoubleAnimationBuilder Range(float? from, float? to);
		IDoubleAnimationBuilder SetValue(global::Noesis.DependencyProperty dp, object value);
		IDoubleAnimationBuilder StoryboardTarget(object value);
		IDoubleAnimationBuilder StoryboardTarget(object value, string propertyPath);
		IDoubleAnimationBuilder StoryboardTargetProperty(string propertyPath);
		IDoubleAnimationBuilder Duration(global::Noesis.Duration duration);
		IDoubleAnimationBuilder Duration(TimeSpan timeSpan);
		IDoubleAnimationBuilder Duration(double seconds);
		IDoubleAnimationBuilder AddBounceEase(Action<IBounceEaseBuilder> action);
		IDoubleAnimationBuilder AddBounceEase(int bounces, int bounciness, global::Noesis.EasingMode easingMode);
	}
}
