/*
 * Module contract exposing only a read-only integer Priority.
 */
namespace Taldaza
{
	public interface IModule
	{
		int Priority
		{
			get;
		}
	}
}
