/*
 * Configures one double animation through chained calls that each change it and return the same
 * builder, so settings read left to right. The storyboard builder creates this builder, passes it
 * to a caller's callback, then reads the finished animation through Animation and adds it to the
 * storyboard. Bounce easing is set up the same way through a nested builder.
 */
using Noesis;

namespace Taldaza.Unity.Gui.Noesis.Animations
{
    public class DoubleAnimationBuilder : IDoubleAnimationBuilder
    {
        private readonly IStoryboardBuilder _storyboardBuilder;
        private readonly DoubleAnimation _doubleAnimation;

        public DoubleAnimationBuilder(IStoryboardBuilder storyboardBuilder)
        {
            _storyboardBuilder = storyboardBuilder;
            _doubleAnimation = new DoubleAnimation();
        }

        /// <summary>
        /// The storyboard builder reads this after the configuring callback returns. It is the same
        /// object that every setter has changed.
        /// </summary>
        internal BaseAnimation Animation => _doubleAnimation;

        public IDoubleAnimationBuilder From(float? from)
        {
            _doubleAnimation.From = from;
            return this;
        }

        public IDoubleAnimationBuilder To(float? to)
        {
            _doubleAnimation.To = to;
            return this;
        }

        public IDoubleAnimationBuilder Range(float? from, float? to)
        {
            _doubleAnimation.From = from;
            _doubleAnimation.To = to;
            return this;
        }

        public IDoubleAnimationBuilder SetValue(DependencyProperty dp, object value)
        {
            _doubleAnimation.SetValue(dp, value);
            return this;
        }

        /// <summary>
        /// Target and path are stored as attached storyboard properties on the animation itself,
        /// not on the element being animated.
        /// </summary>
        public IDoubleAnimationBuilder StoryboardTarget(object value)
        {
            return SetValue(Storyboard.TargetProperty, value);
        }

        public IDoubleAnimationBuilder StoryboardTarget(object value, string propertyPath)
        {
            return StoryboardTarget(value).StoryboardTargetProperty(propertyPath);
        }

        public IDoubleAnimationBuilder StoryboardTargetProperty(string propertyPath)
        {
            return SetValue(Storyboard.TargetPropertyProperty, new PropertyPath(propertyPath));
        }

        public IDoubleAnimationBuilder Duration(Duration duration)
        {
            _doubleAnimation.Duration = duration;
            return this;
        }

        public IDoubleAnimationBuilder Duration(System.TimeSpan timeSpan)
        {
            return Duration(new Duration(timeSpan));
        }

        /// <summary>
        /// The value becomes a TimeSpan and then a Duration, so 0.5 gives a half-second run.
        /// </summary>
        public IDoubleAnimationBuilder Duration(double seconds)
        {
            return Duration(System.TimeSpan.FromSeconds(seconds));
        }

        /// <summary>
        /// The callback builds the ease fully before it is attached, and each call replaces any
        /// easing function set earlier, so the last call wins.
        /// </summary>
        public IDoubleAnimationBuilder AddBounceEase(System.Action<IBounceEaseBuilder> action)
        {
            var builder = new BounceEaseBuilder(this);
            action.Invoke(builder);
            _doubleAnimation.EasingFunction = builder.Ease;

            return this;
        }

        public IDoubleAnimationBuilder AddBounceEase(int bounces, int bounciness, EasingMode easingMode)
        {
            return AddBounceEase(be => be.Bounces(bounces).Bounciness(bounciness).EasingMode(easingMode));
        }
    }
}
