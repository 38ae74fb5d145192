/*
 * Noesis binding value converter: Convert maps a value toward targetType and ConvertBack reverses
 * it, given parameter and culture.
 */
namespace Noesis
{
	public interface IValueConverter
	{
		object Convert( object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture );
		object ConvertBack( object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture );
	}
}
