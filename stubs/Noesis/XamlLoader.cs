// Stand-in for NoesisGUI (headless): NoesisGUISystem.LoadXaml and the XAML reader behind it and
// behind [UserControlSource]. It builds the stand-in objects; no bindings, styles, templates,
// layout or drawing.
//
// Supported XAML subset (what the shipped XAML holds):
// - Paths are relative to AppContext.BaseDirectory, as the code names them ("Assets/[Gui]/Root.xaml").
// - A tag names a public class of namespace Noesis (the default presentation namespace) or of an
//   xmlns "clr-namespace:NS[;assembly=...]" namespace (e.g. sys:String). The object is made with its
//   parameterless constructor; a string takes the element's text. An unknown tag is an error naming
//   the tag and the file.
// - x:Name registers the object in the name scope of the file's root (FindName); x:Key keys an entry
//   of a ResourceDictionary or of <X.Resources>. Other attributes are ignored.
// - A property element <X.Resources> fills the element's resources; other property elements are
//   ignored.
// - Content goes to ResourceDictionary entries (by x:Key), Panel.Children and ContentControl.Content;
//   the content of templates and styles is not built. Other content is an error.
using System;
using System.Collections.Generic;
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

        private readonly string _file;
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
            if (!File.Exists(fullPath)) throw new FileNotFoundException("XAML file not found: " + path, fullPath);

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
            if (type == typeof(string)) return element.Value.Trim();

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
            var name = element.Attribute(XName.Get("Name", XamlNamespace));
            if (name != null) SetName(obj, name.Value);

            foreach (var child in element.Elements())
            {
                if (child.Name.LocalName.Contains('.')) SetPropertyElement(obj, child);
                else if (!(obj is FrameworkTemplate) && !(obj is Style)) AddContent(obj, Build(child), child);
            }
        }

        private void SetName(object obj, string name)
        {
            _names[name] = obj;
            var element = obj as FrameworkElement;
            if (element != null) element.Name = name;
        }

        /// <summary>Fills the element's resources from &lt;X.Resources&gt;; other property elements are ignored.</summary>
        private void SetPropertyElement(object obj, XElement propertyElement)
        {
            var element = obj as FrameworkElement;
            if (!propertyElement.Name.LocalName.EndsWith(".Resources", StringComparison.Ordinal) || element == null) return;

            if (element.LocalResources == null) element.LocalResources = new ResourceDictionary();
            foreach (var child in propertyElement.Elements()) AddContent(element.LocalResources, Build(child), child);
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
            var contentControl = obj as ContentControl;

            if (panel != null && value is UIElement) panel.Children.Add((UIElement)value);
            else if (contentControl != null) contentControl.Content = value;
            else throw Error(where, "<" + obj.GetType().Name + "> cannot hold " + (value is string ? "text" : "a " + value.GetType().Name));
        }
    }
}
