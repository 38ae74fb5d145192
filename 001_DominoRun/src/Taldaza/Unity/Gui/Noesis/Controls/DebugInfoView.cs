/*
 * Overlay listing the entries of the debug info service, refreshed whenever the service updates
 * them while the overlay is shown.
 */
using System.Collections.ObjectModel;
using Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Services.DebugInfo;

namespace Taldaza.Unity.Gui.Noesis.Controls
{
    [UserControlSource("Assets/[Gui]/Shared/Controls/DebugInfoView.xaml")]
    public class DebugInfoView : DisplayUserControl, IDebugInfoViewModel
    {
        /// <summary>
        /// This is set in OnBeginPostInit, which the base constructor calls, so it exists before
        /// any showing.
        /// </summary>
        private IDebugInfoService _debugInfoService;

        public override string Key
        {
            get { return DisplayControlViewNames.DebugInfo; }
        }

        public ObservableCollection<DebugInfoEntry> DebugInfoEntries { get; private set; }

        public override void OnShowing(GuiDisplayContext guiDisplayContext)
        {
            base.OnShowing(guiDisplayContext);

            // The list is filled from the service's current items on showing, because updates that
            // arrive while the view is hidden are skipped.
            DebugInfoEntries.Fill(_debugInfoService.Items);
        }

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            // The list is created here rather than in a constructor, because the base constructor
            // runs this hook before the subclass's own constructor body.
            DebugInfoEntries = new ObservableCollection<DebugInfoEntry>();

            _debugInfoService = Singleton<ServiceManager>.Instance.Resolve<IDebugInfoService>();
            _debugInfoService.Updated += DebugInfoService_Updated;
        }

        /// <summary>
        /// The service raises this after it has re-read every entry's value.
        /// </summary>
        private void DebugInfoService_Updated(IDebugInfoService debugInfoService)
        {
            // Refilling is skipped while hidden, and OnShowing catches up later.
            if (IsDisplayed)
                DebugInfoEntries.Fill(debugInfoService.Items);
        }
    }
}
