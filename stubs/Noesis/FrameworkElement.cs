// Stand-in for NoesisGUI (headless): the element tree. Elements keep what is set; parents are
// tracked through Children, Content, Child and Items; no layout, no input, no drawing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Noesis
{
    public class Visual : DependencyObject
    {
        internal Visual TreeParent;

        /// <summary>The children VisualTreeHelper walks.</summary>
        internal virtual IEnumerable<Visual> TreeChildren()
        {
            yield break;
        }

        internal void Adopt(object child)
        {
            var visual = child as Visual;
            if (visual != null) visual.TreeParent = this;
        }

        internal void Release(object child)
        {
            var visual = child as Visual;
            if (visual != null && visual.TreeParent == this) visual.TreeParent = null;
        }
    }

    public class UIElement : Visual
    {
        public UIElement()
        {
            Visibility = Visibility.Visible;
            Opacity = 1f;
        }

        public Transform RenderTransform { get; set; }
        public Visibility Visibility { get; set; }
        public float Opacity { get; set; }

        public void UpdateLayout()
        {
        }
    }

    public class FrameworkElement : UIElement
    {
        private object _dataContext;
        private bool _hasDataContext;

        public FrameworkElement()
        {
            Width = float.NaN;
            Height = float.NaN;
        }

        public string Name { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }

        /// <summary>Without layout, the set size (0 while it is unset).</summary>
        public float ActualWidth { get { return float.IsNaN(Width) ? 0f : Width; } }
        public float ActualHeight { get { return float.IsNaN(Height) ? 0f : Height; } }

        public DependencyObject Parent { get { return TreeParent; } }

        /// <summary>The own value once set, else the parent's.</summary>
        public object DataContext
        {
            get
            {
                if (_hasDataContext) return _dataContext;
                var parent = TreeParent as FrameworkElement;
                return parent != null ? parent.DataContext : null;
            }
            set
            {
                _dataContext = value;
                _hasDataContext = true;
            }
        }

        /// <summary>
        /// The element's resources (the XAML property element &lt;X.Resources&gt;). Not named
        /// Resources so that Unity's Resources class stays reachable by its short name in views.
        /// </summary>
        internal ResourceDictionary LocalResources { get; set; }

        /// <summary>Names registered by the XAML loader when this element is the root of a XAML file.</summary>
        internal Dictionary<string, object> NameScope { get; set; }

        public event EventHandler<SizeChangedEventArgs> SizeChanged;

        /// <summary>Looks the name up in the name scope of the nearest XAML root at or above this element.</summary>
        public object FindName(string name)
        {
            for (var e = this; e != null; e = e.TreeParent as FrameworkElement)
            {
                if (e.NameScope != null)
                {
                    object found;
                    return e.NameScope.TryGetValue(name, out found) ? found : null;
                }
            }
            return null;
        }

        /// <summary>Searches this element's resources, then its parents', then the application resources.</summary>
        public object TryFindResource(object key)
        {
            for (var e = this; e != null; e = e.TreeParent as FrameworkElement)
            {
                object value;
                if (e.LocalResources != null && e.LocalResources.TryGet(key, out value)) return value;
            }
            object appValue;
            var appResources = NoesisGUISystem.ApplicationResources;
            return appResources != null && appResources.TryGet(key, out appValue) ? appValue : null;
        }

        public void BringIntoView()
        {
        }
    }

    /// <summary>A collection whose items have its owner as their tree parent.</summary>
    public class VisualChildCollection<T> : Collection<T>
    {
        private readonly Visual _owner;

        internal VisualChildCollection(Visual owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            _owner.Adopt(item);
        }

        protected override void SetItem(int index, T item)
        {
            _owner.Release(this[index]);
            base.SetItem(index, item);
            _owner.Adopt(item);
        }

        protected override void RemoveItem(int index)
        {
            _owner.Release(this[index]);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var item in this) _owner.Release(item);
            base.ClearItems();
        }
    }

    public class UIElementCollection : VisualChildCollection<UIElement>
    {
        internal UIElementCollection(Visual owner) : base(owner)
        {
        }
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; private set; }

        internal override IEnumerable<Visual> TreeChildren()
        {
            return Children.Cast<Visual>();
        }
    }

    public class Grid : Panel
    {
    }

    public class Canvas : Panel
    {
    }

    public class Decorator : FrameworkElement
    {
        private UIElement _child;

        public UIElement Child
        {
            get { return _child; }
            set
            {
                Release(_child);
                _child = value;
                Adopt(value);
            }
        }

        internal override IEnumerable<Visual> TreeChildren()
        {
            if (_child != null) yield return _child;
        }
    }

    public class Viewbox : Decorator
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Control : FrameworkElement
    {
        public ControlTemplate Template { get; set; }

        /// <summary>No template is applied headless, so there are no template parts.</summary>
        public object GetTemplateChild(string childName)
        {
            return null;
        }
    }

    public class ContentControl : Control
    {
        private object _content;

        public object Content
        {
            get { return _content; }
            set
            {
                Release(_content);
                _content = value;
                Adopt(value);
            }
        }

        internal override IEnumerable<Visual> TreeChildren()
        {
            var visual = _content as Visual;
            if (visual != null) yield return visual;
        }
    }

    public class ContentPresenter : FrameworkElement
    {
        private object _content;

        public object Content
        {
            get { return _content; }
            set
            {
                Release(_content);
                _content = value;
                Adopt(value);
            }
        }

        public DataTemplate ContentTemplate { get; set; }

        internal override IEnumerable<Visual> TreeChildren()
        {
            var visual = _content as Visual;
            if (visual != null) yield return visual;
        }
    }

    public class TextBox : Control
    {
        public string Text { get; set; }
    }

    public class ButtonBase : ContentControl
    {
        public event EventHandler<RoutedEventArgs> Click;
    }

    public class ScrollViewer : ContentControl
    {
        public float HorizontalOffset { get; private set; }
        public float VerticalOffset { get; private set; }
        public float ScrollableHeight { get; set; }

        public event EventHandler<ScrollChangedEventArgs> ScrollChanged;

        public void ScrollToHorizontalOffset(float offset)
        {
            ScrollTo(offset, VerticalOffset);
        }

        public void ScrollToVerticalOffset(float offset)
        {
            ScrollTo(HorizontalOffset, offset);
        }

        /// <summary>Moves to the offsets (never below 0) and raises ScrollChanged when they change.</summary>
        private void ScrollTo(float horizontal, float vertical)
        {
            horizontal = Math.Max(0f, horizontal);
            vertical = Math.Max(0f, vertical);
            var args = new ScrollChangedEventArgs(horizontal, vertical, horizontal - HorizontalOffset, vertical - VerticalOffset);
            if (args.HorizontalChange == 0f && args.VerticalChange == 0f) return;
            HorizontalOffset = horizontal;
            VerticalOffset = vertical;
            if (ScrollChanged != null) ScrollChanged(this, args);
        }
    }

    public class UserControl : ContentControl
    {
        private bool _isComponentLoaded;

        /// <summary>Loads the XAML that [UserControlSource] names on the class into this instance.</summary>
        public UserControl()
        {
            InitializeComponent();
        }

        public void InitializeComponent()
        {
            if (_isComponentLoaded) return;
            _isComponentLoaded = true;
            var source = (UserControlSourceAttribute)Attribute.GetCustomAttribute(GetType(), typeof(UserControlSourceAttribute), true);
            if (source != null) XamlLoader.Load(source.Path, this);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class UserControlSourceAttribute : Attribute
    {
        public UserControlSourceAttribute(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }

    public interface IItemContainerGenerator
    {
    }

    public struct GeneratorPosition
    {
    }

    /// <summary>No containers are generated headless.</summary>
    public class ItemContainerGenerator : IItemContainerGenerator
    {
        public DependencyObject ContainerFromItem(object item)
        {
            return null;
        }
    }

    public class ItemsControl : Control
    {
        private readonly ItemContainerGenerator _generator = new ItemContainerGenerator();

        public ItemsControl()
        {
            Items = new ItemCollection(this);
        }

        public ItemCollection Items { get; private set; }

        public ItemContainerGenerator ItemContainerGenerator { get { return _generator; } }

        internal override IEnumerable<Visual> TreeChildren()
        {
            return Items.OfType<Visual>();
        }
    }

    public class ItemCollection : VisualChildCollection<object>
    {
        internal ItemCollection(Visual owner) : base(owner)
        {
        }
    }

    public class ListBox : ItemsControl
    {
    }

    public class ListBoxItem : ContentControl
    {
    }

    public abstract class Shape : FrameworkElement
    {
        public Brush Fill { get; set; }
    }

    public class Rectangle : Shape
    {
        public float RadiusX { get; set; }
        public float RadiusY { get; set; }
    }

    public struct HitTestResult
    {
        public Visual visualHit;
    }

    public static class VisualTreeHelper
    {
        public static int GetChildrenCount(Visual reference)
        {
            return reference.TreeChildren().Count();
        }

        public static Visual GetChild(Visual reference, int childIndex)
        {
            return reference.TreeChildren().ElementAtOrDefault(childIndex);
        }

        /// <summary>Nothing is drawn headless, so nothing is hit.</summary>
        public static HitTestResult HitTest(Visual reference, Point point)
        {
            return new HitTestResult();
        }
    }
}
