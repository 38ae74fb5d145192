// Stand-in for NoesisGUI (headless): NoesisGUISystem.LoadXaml and the XAML reader behind it and
// behind [UserControlSource]. It builds the stand-in objects; no bindings, styles, templates,
// layout or drawing.
//
// Supported XAML subset:
// - Paths are relative to AppContext.BaseDirectory, as the code names them ("Assets/[Gui]/Root.xaml");
//   a path not found there is tried beside the file being read.
// - A tag names a public class of namespace Noesis (the default presentation namespace) or of an
//   xmlns "clr-namespace:NS[;assembly=...]" namespace (e.g. sys:String); x:String, x:Double... are
//   System types. The object is made with its parameterless constructor; strings, numbers, bools and
//   enums take the element's text. An unknown tag is an error naming the tag and the file.
// - x:Name (or Name) registers the object in the name scope of the file's root (FindName); x:Key
//   keys an entry of a ResourceDictionary or of <X.Resources>. Other x: attributes and attributes
//   of other namespaces (d:, mc:) are ignored.
// - An attribute sets the element's public property of that name, else its dependency property
//   field NameProperty. Values: string, numbers ("Auto" is NaN), bool, enums, TimeSpan, Duration,
//   ImageSource (a path: BitmapImage) and types with a constructor taking a string (PropertyPath).
//   A malformed value of these types is an error; attributes that name nothing (events, Margin...)
//   and values of other types are ignored.
// - An attached attribute Owner.Property sets Owner's dependency property field PropertyProperty
//   (local:Localization.Text); unknown ones (Grid.Row) are ignored.
// - Markup extensions: {StaticResource K} and {DynamicResource K} take K from the resources of the
//   elements being built, then the application resources (ignored when not found or of another
//   type); {x:Null} is null; others ({Binding ...}, {TemplateBinding ...}) are ignored.
// - A property element <Owner.Property> sets that property; a read-only collection property
//   (MergedDictionaries, Children) gets each child added; <X.Resources> fills the element's
//   resources (or takes its single ResourceDictionary). Property elements naming nothing are ignored.
// - Content goes to ResourceDictionary entries (by x:Key), Panel.Children, ItemsControl.Items,
//   ContentControl/ContentPresenter.Content, Decorator.Child, Storyboard children and
//   TextBlock/TextBox.Text; the content of templates and styles is not built. Other content is an error.
// - ResourceDictionary Source="path" loads that file's entries into the dictionary.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace Noesis
{
    public static class NoesisGUISystem
    {
        /// <summary>The application resources: searched by TryFindResource after the element tree.</summary>
        public static ResourceDictionary ApplicationResources { get; set; }

        /// <summary>Reads the XAML file and returns a new object built from its root.</summary>
        public static object LoadXaml(string filename)
        {
            return XamlLoader.Load(filename, null);
        }
    }

    internal sealed class XamlLoader
    {
        private const string PresentationNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const string ClrPrefix = "clr-namespace:";

        [ThreadStatic] private static string _currentDirectory;

        private readonly string _file;
        private readonly List<object> _building = new List<object>();
        private readonly Dictionary<string, object> _names = new Dictionary<string, object>();

        private XamlLoader(string file)
        {
            _file = file;
        }

        /// <summary>Builds the file's root, or fills <paramref name="root"/> (a UserControl) from it.</summary>
        internal static object Load(string path, ContentControl root)
        {
            if (string.IsNullOrEmpty(path)) throw new ArgumentNullException("path");
            var fullPath = Path.Combine(AppContext.BaseDirectory, path);
            if (!File.Exists(fullPath) && _currentDirectory != null && File.Exists(Path.Combine(_currentDirectory, path)))
                fullPath = Path.Combine(_currentDirectory, path);
            if (!File.Exists(fullPath)) throw new FileNotFoundException("XAML file not found: " + path, fullPath);

            var previousDirectory = _currentDirectory;
            _currentDirectory = Path.GetDirectoryName(fullPath);
            try
            {
                var loader = new XamlLoader(path);
                var element = XDocument.Load(fullPath, LoadOptions.SetLineInfo).Root;
                object result;
                if (root != null && loader.ResolveType(element.Name, element).IsInstanceOfType(root))
                {
                    loader.Populate(element, root);
                    result = root;
                }
                else
                {
                    result = loader.Build(element);
                    if (root != null)
                    {
                        root.Content = result;
                        result = root;
                    }
                }

                var scopeRoot = result as FrameworkElement;
                if (scopeRoot != null) scopeRoot.NameScope = loader._names;
                return result;
            }
            finally
            {
                _currentDirectory = previousDirectory;
            }
        }

        private Exception Error(XObject where, string message)
        {
            var line = (IXmlLineInfo)where;
            return new InvalidOperationException(_file + "(" + line.LineNumber + "): " + message);
        }

        private Type ResolveType(XName name, XObject where)
        {
            var ns = name.NamespaceName;
            Type type = null;
            if (ns == PresentationNamespace)
                type = typeof(XamlLoader).Assembly.GetType("Noesis." + name.LocalName);
            else if (ns == XamlNamespace)
                type = Type.GetType("System." + name.LocalName);
            else if (ns.StartsWith(ClrPrefix, StringComparison.Ordinal))
            {
                var fullName = ns.Substring(ClrPrefix.Length).Split(';')[0].Trim() + "." + name.LocalName;
                type = Type.GetType(fullName) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);
            }

            if (type == null || !type.IsPublic)
                throw Error(where, "unknown tag <" + name.LocalName + "> (namespace '" + ns + "')");
            return type;
        }

        private object Build(XElement element)
        {
            var type = ResolveType(element.Name, element);
            if (type == typeof(string) || type.IsPrimitive || type.IsEnum)
            {
                object value;
                if (!TryConvert(element.Value.Trim(), type, element, out value)) throw Error(element, "no value in <" + element.Name.LocalName + ">");
                return value;
            }

            if (type.IsAbstract) throw Error(element, "<" + type.Name + "> is abstract");
            object obj;
            try
            {
                obj = Activator.CreateInstance(type);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            catch (MissingMethodException)
            {
                throw Error(element, "<" + type.Name + "> has no parameterless constructor");
            }

            Populate(element, obj);
            return obj;
        }

        private void Populate(XElement element, object obj)
        {
            _building.Add(obj);
            try
            {
                foreach (var attribute in element.Attributes()) SetAttribute(obj, attribute);

                foreach (var node in element.Nodes())
                {
                    var child = node as XElement;
                    if (child != null)
                    {
                        if (child.Name.LocalName.Contains('.')) SetPropertyElement(obj, child);
                        else if (!(obj is FrameworkTemplate) && !(obj is Style)) AddContent(obj, Build(child), child);
                    }
                    else
                    {
                        var text = node as XText;
                        if (text != null && !string.IsNullOrWhiteSpace(text.Value) && !(obj is FrameworkTemplate) && !(obj is Style))
                            AddContent(obj, text.Value.Trim(), element);
                    }
                }
            }
            finally
            {
                _building.RemoveAt(_building.Count - 1);
            }
        }

        private void SetAttribute(object obj, XAttribute attribute)
        {
            if (attribute.IsNamespaceDeclaration) return;
            var ns = attribute.Name.NamespaceName;
            var name = attribute.Name.LocalName;

            if (ns == XamlNamespace)
            {
                if (name == "Name") SetName(obj, attribute.Value);
                return;
            }

            var dot = name.IndexOf('.');
            if (dot >= 0)
            {
                if (ns.Length == 0) ns = attribute.Parent.GetDefaultNamespace().NamespaceName;
                if (ns != PresentationNamespace && !ns.StartsWith(ClrPrefix, StringComparison.Ordinal)) return;
                Type owner;
                try
                {
                    owner = ResolveType(XName.Get(name.Substring(0, dot), ns), attribute);
                }
                catch (InvalidOperationException)
                {
                    return;
                }
                var attached = FindDependencyProperty(owner, name.Substring(dot + 1));
                object attachedValue;
                var target = obj as DependencyObject;
                if (attached != null && target != null && TryValue(attribute.Value, attached.PropertyType, attribute, out attachedValue))
                    target.SetValue(attached, attachedValue);
                return;
            }

            if (ns.Length != 0) return;
            if (name == "Name")
            {
                SetName(obj, attribute.Value);
                return;
            }

            object value;
            var property = FindProperty(obj.GetType(), name);
            if (property != null && property.SetMethod != null && property.SetMethod.IsPublic)
            {
                if (TryValue(attribute.Value, property.PropertyType, attribute, out value)) property.SetValue(obj, value);
                return;
            }

            var dp = FindDependencyProperty(obj.GetType(), name);
            if (dp != null && obj is DependencyObject && TryValue(attribute.Value, dp.PropertyType, attribute, out value))
                ((DependencyObject)obj).SetValue(dp, value);
        }

        private void SetName(object obj, string name)
        {
            _names[name] = obj;
            var element = obj as FrameworkElement;
            if (element != null) element.Name = name;
        }

        private void SetPropertyElement(object obj, XElement propertyElement)
        {
            var localName = propertyElement.Name.LocalName;
            var name = localName.Substring(localName.IndexOf('.') + 1);
            var children = propertyElement.Elements().ToList();

            var element = obj as FrameworkElement;
            if (name == "Resources" && element != null)
            {
                if (children.Count == 1 && children[0].Attribute(XName.Get("Key", XamlNamespace)) == null &&
                    ResolveType(children[0].Name, children[0]) == typeof(ResourceDictionary))
                {
                    element.LocalResources = (ResourceDictionary)Build(children[0]);
                    return;
                }

                if (element.LocalResources == null) element.LocalResources = new ResourceDictionary();
                foreach (var child in children) AddContent(element.LocalResources, Build(child), child);
                return;
            }

            var property = FindProperty(obj.GetType(), name);
            if (property == null) return;

            if (property.SetMethod == null || !property.SetMethod.IsPublic)
            {
                var collection = property.GetValue(obj) as IList;
                if (collection != null)
                    foreach (var child in children) collection.Add(Build(child));
                return;
            }

            object value;
            if (children.Count == 0)
            {
                if (!TryValue(propertyElement.Value.Trim(), property.PropertyType, propertyElement, out value)) return;
            }
            else
            {
                if (children.Count != 1) throw Error(propertyElement, "<" + localName + "> takes one element");
                value = Build(children[0]);
                if (value != null && !property.PropertyType.IsInstanceOfType(value))
                    throw Error(children[0], "<" + children[0].Name.LocalName + "> is not a " + property.PropertyType.Name);
            }
            property.SetValue(obj, value);
        }

        private void AddContent(object obj, object value, XElement where)
        {
            var dictionary = obj as ResourceDictionary;
            if (dictionary != null)
            {
                var key = where.Attribute(XName.Get("Key", XamlNamespace));
                if (key == null) throw Error(where, "a resource needs an x:Key");
                dictionary[key.Value] = value;
                return;
            }

            var panel = obj as Panel;
            var itemsControl = obj as ItemsControl;
            var contentControl = obj as ContentControl;
            var presenter = obj as ContentPresenter;
            var decorator = obj as Decorator;
            var group = obj as TimelineGroup;
            var textBlock = obj as TextBlock;
            var textBox = obj as TextBox;

            if (panel != null && value is UIElement) panel.Children.Add((UIElement)value);
            else if (itemsControl != null) itemsControl.Items.Add(value);
            else if (contentControl != null) contentControl.Content = value;
            else if (presenter != null) presenter.Content = value;
            else if (decorator != null && value is UIElement) decorator.Child = (UIElement)value;
            else if (group != null && value is Timeline) group.Children.Add((Timeline)value);
            else if (textBlock != null && value is string) textBlock.Text = (string)value;
            else if (textBox != null && value is string) textBox.Text = (string)value;
            else throw Error(where, "<" + obj.GetType().Name + "> cannot hold " + (value is string ? "text" : "a " + value.GetType().Name));
        }

        private object FindResource(string key)
        {
            object value;
            for (var i = _building.Count - 1; i >= 0; i--)
            {
                var element = _building[i] as FrameworkElement;
                var dictionary = element != null ? element.LocalResources : _building[i] as ResourceDictionary;
                if (dictionary != null && dictionary.TryGet(key, out value)) return value;
            }
            var application = NoesisGUISystem.ApplicationResources;
            return application != null && application.TryGet(key, out value) ? value : null;
        }

        /// <summary>Resolves markup extensions and converts text; false means "ignore this value".</summary>
        private bool TryValue(string text, Type type, XObject where, out object value)
        {
            value = null;
            if (text.StartsWith("{}", StringComparison.Ordinal)) return TryConvert(text.Substring(2), type, where, out value);
            if (!text.StartsWith("{", StringComparison.Ordinal)) return TryConvert(text, type, where, out value);

            var parts = text.Trim('{', '}', ' ').Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return false;
            if (parts[0] == "x:Null") return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
            if ((parts[0] == "StaticResource" || parts[0] == "DynamicResource") && parts.Length == 2)
            {
                value = FindResource(parts[1].Trim());
                return value != null && type.IsInstanceOfType(value);
            }
            return false;
        }

        private bool TryConvert(string text, Type type, XObject where, out object value)
        {
            value = null;
            type = Nullable.GetUnderlyingType(type) ?? type;
            try
            {
                if (type == typeof(string) || type == typeof(object)) value = text;
                else if (type.IsEnum) value = Enum.Parse(type, text, true);
                else if ((type == typeof(float) || type == typeof(double)) && text == "Auto") value = Convert.ChangeType(float.NaN, type);
                else if (type.IsPrimitive) value = Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
                else if (type == typeof(TimeSpan)) value = TimeSpan.Parse(text, CultureInfo.InvariantCulture);
                else if (type == typeof(Duration))
                {
                    if (text == "Automatic" || text == "Forever") return false;
                    value = new Duration(TimeSpan.Parse(text, CultureInfo.InvariantCulture));
                }
                else if (type == typeof(ImageSource) || type == typeof(BitmapImage)) value = new BitmapImage(text);
                else if (!type.IsAbstract && type.GetConstructor(new[] { typeof(string) }) != null) value = Activator.CreateInstance(type, text);
                else return false;
                return true;
            }
            catch (Exception e)
            {
                if (e is FormatException || e is ArgumentException || e is OverflowException || e is InvalidCastException)
                    throw Error(where, "'" + text + "' is not a valid " + type.Name);
                throw;
            }
        }

        private static PropertyInfo FindProperty(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                var property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null && property.GetIndexParameters().Length == 0) return property;
            }
            return null;
        }

        private static DependencyProperty FindDependencyProperty(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                var field = type.GetField(name + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (field != null && field.FieldType == typeof(DependencyProperty)) return (DependencyProperty)field.GetValue(null);
            }
            return null;
        }
    }
}
