// Stand-in for NoesisGUI (headless): the NoesisGUIPanel component that holds the GUI's root XAML
// and style file, and a texture as an image source.
namespace Noesis
{
    public class NoesisGUIPanel : UnityEngine.MonoBehaviour
    {
        /// <summary>Path of the root XAML, e.g. "Assets/[Gui]/Root.xaml".</summary>
        public string _xamlFile;

        /// <summary>Path of the style dictionary that becomes the application resources.</summary>
        public string _styleFile;

        private FrameworkElement _content;
        private string _loadedStyleFile;

        public AntialiasingMode AntiAliasingMode { get; set; }
        public TessellationQuality TessellationQuality { get; set; }

        /// <summary>
        /// Loads the style file into the application resources (again when another one was set),
        /// then, on first use, the root XAML.
        /// </summary>
        public FrameworkElement GetContent()
        {
            if (!string.IsNullOrEmpty(_styleFile) && _styleFile != _loadedStyleFile)
            {
                NoesisGUISystem.ApplicationResources = (ResourceDictionary)NoesisGUISystem.LoadXaml(_styleFile);
                _loadedStyleFile = _styleFile;
            }
            if (_content == null) _content = (FrameworkElement)NoesisGUISystem.LoadXaml(_xamlFile);
            return _content;
        }
    }

    public class TextureSource : ImageSource
    {
        private readonly UnityEngine.Texture2D _texture;

        public TextureSource(UnityEngine.Texture2D texture)
        {
            _texture = texture;
        }

        public override float Width { get { return _texture.width; } }
        public override float Height { get { return _texture.height; } }
    }
}
