/*
 * Modal overlay that darkens the screen while pages change; the page reached closes it.
 */
using Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;

namespace Taldaza.Unity.Gui.Noesis.Controls
{
    [UserControlSource("Assets/[Gui]/Shared/Controls/DarkenScreenView.xaml")]
    public class DarkenScreenView : DisplayUserControl
    {
        public override string Key
        {
            get { return DisplayControlViewNames.DarkenScreen; }
        }
    }
}
