/*
 * Binding converter that turns a medal name string into a texture. It parses the string into
 * Medal, maps the medal to one of five file names and loads Images/Icons/ plus that name through
 * TextureLoader.
 */
using System;
using System.Collections.Generic;
using DominoRun.Data;
using Noesis;

namespace DominoRun.Gui
{
    /// <summary>
    /// Converts an enum type to a Medal image.
    /// </summary>
    public class MedalsToImageConverter : IValueConverter
    {
        private Dictionary<Medal, string> _imageNames = new Dictionary<Medal, string>();

        public string ImagePath
        {
            get { return "Images/Icons/"; }
        }

        public MedalsToImageConverter()
        {
            _imageNames.Add(Medal.None, "Empty");
            _imageNames.Add(Medal.Bronze, "Star Bronze");
            _imageNames.Add(Medal.Silver, "Star Silver");
            _imageNames.Add(Medal.Gold, "Star Gold");
            _imageNames.Add(Medal.Platinum, "Star Platinum");
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be the enum member's name as a string, such as the MedalName text;
            // Gold becomes the path Images/Icons/Star Gold.
            var medal = Enum.Parse(typeof (Medal), value as string);
            if (medal == null)
            {
                return null;
            }

            var medalType = (Medal) medal;
            return Taldaza.Unity.Gui.Noesis.TextureLoader.LoadTextureSourceFromResources(ImagePath + GetImageName(medalType));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private string GetImageName(Medal medal)
        {
            // Uses the dictionary indexer, so only the five medals added in the constructor
            // resolve.
            return _imageNames[medal];
        }
    }
}
