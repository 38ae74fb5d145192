using Taldaza.Unity.Gui.Noesis.Services.NavigationService;

namespace DominoRun.Gui.MainMenu
{
    [Noesis.UserControlSource("Assets/[Gui]/MainMenu/Credits/CreditsView.xaml")]
    public class CreditsView : NavigationUserControl
    {
        /// <summary>
        /// Gets the name or key of the view.
        /// </summary>
        public override string Key
        {
            get
            {
                return ViewNames.Credits;
            }
        }

        /// <summary>
        /// Is called when the initialization has been done.
        /// </summary>
        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();
        }
    }
}
