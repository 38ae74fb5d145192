/*
 * Assembles a storyboard from double animations. Create gives an empty storyboard, and each
 * AddDoubleAnimation call builds one animation in a callback and appends it as a child in call
 * order. ToStoryboard returns that same storyboard, not a copy.
 */
using Noesis;

namespace Taldaza.Unity.Gui.Noesis.Animations
{
    public class StoryboardBuilder : IStoryboardBuilder
    {
        private readonly Storyboard _storyboard;

        private StoryboardBuilder()
        {
            _storyboard = new Storyboard();
        }

        public static IStoryboardBuilder Create()
        {
            return new StoryboardBuilder();
        }

        public IStoryboardBuilder AddDoubleAnimation(System.Action<IDoubleAnimationBuilder> action)
        {
            var builder = new DoubleAnimationBuilder(this);
            action.Invoke(builder);
            _storyboard.Children.Add(builder.Animation);

            return this;
        }

        public Storyboard ToStoryboard()
        {
            return _storyboard;
        }
    }
}
