/*
 * Noesis menu item roles, TopLevelItem 0 through SubmenuHeader 3.
 */
namespace Noesis
{
	public enum MenuItemRole
	{
		TopLevelItem,
		TopLevelHeader,
		SubmenuItem,
		SubmenuHeader
	}
}
