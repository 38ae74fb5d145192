/*
 * Binding converter and static lookup that turn an image key into an ImageBrush from shared XAML
 * resources. Convert optionally prepends the converter parameter as a prefix and asks
 * ImageResources for the brush. ImageResources builds one merged resource dictionary from three
 * XAML files on first use and serves every later lookup from it.
 */
using System;
using Noesis;
using Taldaza.Unity.Data;
using UnityEngine;

namespace DominoRun.Gui
{
    /// <summary>
    /// Searches the image image in the ImageResources and returns a ImageBrush.
    /// </summary>
    public class ImageKeyToImageBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var key = value != null ? value.ToString() : null;
            var prefix = parameter as string;

            // A null or empty value returns null before any resource is loaded.
            if(string.IsNullOrEmpty(key))
            {
                return null;
            }

            // Build total name
            if (!string.IsNullOrEmpty(prefix))
            {
                // For example, parameter Icons_ with value OK looks up Icons_OK.
                key = prefix + key;
            }

            // Search the texture source
            return ImageResources.Find(key);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public static class ImageResources
    {
        private static ResourceDictionary _resources;

        public static ImageBrush Find(string key)
        {
            if (_resources == null)
            {
                // Created once and kept in a static field, so the three files load only on the
                // first call.
                _resources = new ResourceDictionary();

                AddToDictionary("Shared/Resources/GuiIcons.xaml");
                AddToDictionary("Shared/Resources/GuiImages.xaml");
                AddToDictionary("Shared/Resources/ThemeBackgrounds.xaml");
            }

            // The as cast returns null when the found resource is not an ImageBrush.
            return _resources[key] as ImageBrush;
        }

        private static ResourceDictionary AddToDictionary(string path)
        {
            var resources = NoesisGUISystem.LoadXaml("Assets/[Gui]/" + path) as ResourceDictionary;
            _resources.MergedDictionaries.Add(resources);

            return resources;
        }
    }
}
