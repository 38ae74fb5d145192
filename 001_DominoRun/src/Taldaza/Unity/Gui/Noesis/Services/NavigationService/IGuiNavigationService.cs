/*
 * Joins navigation over NavigationUserControl entries with the IService lifecycle, and adds an
 * input-handling hook.
 */
using Taldaza.Unity.Services;

namespace Taldaza.Unity.Gui.Noesis.Services.NavigationService
{
    public interface IGuiNavigationService : INavigationService<NavigationUserControl>, IService
    {
        void HandleInput();
    }
}
