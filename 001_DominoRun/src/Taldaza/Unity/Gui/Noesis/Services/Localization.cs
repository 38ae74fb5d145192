/*
 * Attached Text property that marks a TextBlock or ContentControl with a localization key and
 * fills its Text or Content with the translated string. Setting the property localizes that
 * element at once. When the localization service switches dictionary, the visual tree under the
 * GUI root panel is walked and every element carrying a key is localized again. The service is
 * resolved lazily; until it is available, an element with no existing text shows the raw key
 * instead.
 */
using Noesis;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;
using UnityEngine;

namespace Taldaza.Unity.Gui.Noesis.Services
{
    public class Localization : DependencyObject
    {
        private static ILocalizationService _localizationManager;
        /// <summary>
        /// Resolution is retried on every access while no service is registered; the
        /// DictionaryChanged handler is attached once, on the first successful resolve.
        /// </summary>
        private static ILocalizationService LocalizationManager
        {
            get
            {
                if (_localizationManager == null)
                {
                    _localizationManager = Singleton<ServiceManager>.Instance.TryResolve<ILocalizationService>();
                    if (_localizationManager != null)
                        _localizationManager.DictionaryChanged += LocalizationManager_DictionaryChanged;
                }

                return _localizationManager;
            }
        }

        public static DependencyProperty TextProperty = DependencyProperty.RegisterAttached("Text", typeof (string), typeof (Localization), new PropertyMetadata(string.Empty, TextPropertyChanged));

        public static string GetText(DependencyObject obj)
        {
            return (string) obj.GetValue(TextProperty);
        }

        public static void SetText(DependencyObject obj, string value)
        {
            obj.SetValue(TextProperty, value);
        }

        /// <summary>
        /// Depth-first walk; children are visited even when the parent has no key, so keys anywhere
        /// below the root are reached.
        /// </summary>
        private static void LocalizeRecursive(Visual visual)
        {
            var text = GetText(visual);
            if (!string.IsNullOrEmpty(text))
                LocalizeElement(visual, text);

            var visualCount = VisualTreeHelper.GetChildrenCount(visual);
            for (var i = 0; i < visualCount; i++)
            {
                var child = VisualTreeHelper.GetChild(visual, i);
                LocalizeRecursive(child);
            }
        }

        /// <summary>
        /// Other element types are ignored. With a service, the target is always overwritten;
        /// without one, existing text or content is kept and only an empty target receives the key
        /// itself.
        /// </summary>
        private static void LocalizeElement(DependencyObject dependencyObject, string text)
        {
            var textBlock = dependencyObject as TextBlock;
            if (textBlock != null)
            {
                if (LocalizationManager != null)
                    textBlock.Text = LocalizationManager.Localize(text);
                else if (string.IsNullOrEmpty(textBlock.Text))
                    textBlock.Text = text;
            }
            else
            {
                var contentControl = dependencyObject as ContentControl;
                if (contentControl != null)
                {
                    if (LocalizationManager != null)
                        contentControl.Content = LocalizationManager.Localize(text);
                    else if (contentControl.Content == null)
                        contentControl.Content = text;
                }
            }
        }

        private static void TextPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var text = args.NewValue as string;
            if (!string.IsNullOrEmpty(text))
                LocalizeElement(dependencyObject, text);
        }

        /// <summary>
        /// The event argument is not used; the tree is refreshed from the root panel whichever
        /// dictionary became active.
        /// </summary>
        private static void LocalizationManager_DictionaryChanged(LocalizationDictionary obj)
        {
            Debug.Log("calling LocalizeRecursive");
            LocalizeRecursive(SingletonBehaviour<GuiBehaviour>.Instance.RootPanel);
        }
    }
}
