/*
 * Configures one bounce easing function through chained setters that each return the same builder.
 * The double animation builder passes it to a caller's callback and, once that returns, reads the
 * finished ease through Ease and installs it on its animation.
 */
using Noesis;

namespace Taldaza.Unity.Gui.Noesis.Animations
{
    public class BounceEaseBuilder : IBounceEaseBuilder
    {
        private readonly IDoubleAnimationBuilder _doubleAnimationBuilder;
        private readonly BounceEase _bounceEase;

        public BounceEaseBuilder(IDoubleAnimationBuilder doubleAnimationBuilder)
        {
            _doubleAnimationBuilder = doubleAnimationBuilder;
            _bounceEase = new BounceEase();
        }

        internal EasingFunctionBase Ease => _bounceEase;

        public IBounceEaseBuilder Bounces(int bounces)
        {
            _bounceEase.Bounces = bounces;
            return this;
        }

        public IBounceEaseBuilder Bounciness(int bounciness)
        {
            _bounceEase.Bounciness = bounciness;
            return this;
        }

        public IBounceEaseBuilder EasingMode(EasingMode easingMode)
        {
            _bounceEase.EasingMode = easingMode;
            return this;
        }
    }
}
