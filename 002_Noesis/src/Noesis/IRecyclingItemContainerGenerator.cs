/*
 * Noesis item container generator that can also recycle count containers from a given position.
 */
namespace Noesis
{
	public interface IRecyclingItemContainerGenerator : IItemContainerGenerator
	{
		void Recycle( Noesis.GeneratorPosition position, int count );
	}
}
