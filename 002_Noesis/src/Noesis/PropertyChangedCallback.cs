/*
 * Delegate type taking a Noesis DependencyObject and its DependencyPropertyChangedEventArgs.
 */
namespace Noesis
{
	public delegate void PropertyChangedCallback(Noesis.DependencyObject d, Noesis.DependencyPropertyChangedEventArgs e);
}
