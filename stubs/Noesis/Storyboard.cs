// Stand-in for NoesisGUI (headless): timelines, storyboards and easing keep what is set; a
// storyboard's Begin does not animate, it raises Completed at once.
using System;
using System.Collections.Generic;

namespace Noesis
{
    public struct Duration
    {
        public Duration(TimeSpan timeSpan)
        {
            TimeSpan = timeSpan;
        }

        public TimeSpan TimeSpan { get; private set; }

        public static implicit operator Duration(TimeSpan timeSpan)
        {
            return new Duration(timeSpan);
        }
    }

    public class PropertyPath
    {
        public PropertyPath(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }

    public abstract class Timeline : DependencyObject
    {
        public Duration Duration { get; set; }

        public event EventHandler<EventArgs> Completed;

        internal void RaiseCompleted()
        {
            if (Completed != null) Completed(this, new EventArgs());
        }
    }

    public abstract class TimelineGroup : Timeline
    {
        internal readonly List<Timeline> _children = new List<Timeline>();

        public IList<Timeline> Children { get { return _children; } }
    }

    public class Storyboard : TimelineGroup
    {
        /// <summary>Attached: the object a timeline animates.</summary>
        public static readonly DependencyProperty TargetProperty =
            DependencyProperty.RegisterAttached("Target", typeof(object), typeof(Storyboard), new PropertyMetadata(null));

        /// <summary>Attached: the path of the animated property.</summary>
        public static readonly DependencyProperty TargetPropertyProperty =
            DependencyProperty.RegisterAttached("TargetProperty", typeof(PropertyPath), typeof(Storyboard), new PropertyMetadata(null));

        public void Begin(FrameworkElement containingObject)
        {
            Begin(containingObject, false);
        }

        /// <summary>Runs to its end at once: every child timeline completes, then the storyboard.</summary>
        public void Begin(FrameworkElement containingObject, bool isControllable)
        {
            foreach (var child in new List<Timeline>(_children)) child.RaiseCompleted();
            RaiseCompleted();
        }

        /// <summary>
        /// An empty body: nothing is stopped in this stub, while NoesisGUI's Stop halts the
        /// storyboard's animations on that object.
        /// </summary>
        public void Stop(FrameworkElement containingObject)
        {
        }
    }

    public abstract class BaseAnimation : Timeline
    {
    }

    public class DoubleAnimation : BaseAnimation
    {
        public float? From { get; set; }
        public float? To { get; set; }
        public EasingFunctionBase EasingFunction { get; set; }
    }

    public abstract class EasingFunctionBase : DependencyObject
    {
        public EasingMode EasingMode { get; set; }
    }

    public class BounceEase : EasingFunctionBase
    {
        /// <summary>
        /// Bounces and Bounciness both start at zero in this stub; NoesisGUI's BounceEase defaults
        /// to 3 bounces and a bounciness of 2.
        /// </summary>
        public int Bounces { get; set; }
        public float Bounciness { get; set; }
    }
}
