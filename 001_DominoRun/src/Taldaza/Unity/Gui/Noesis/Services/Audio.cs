/*
 * Defines an attached ClickSound string property that, on any ButtonBase, hooks the Click event to
 * play the named sound through the audio service, resolved from the ServiceManager once and shared
 * by all buttons.
 */
using Taldaza.Unity.Services.Audio;

namespace Taldaza.Unity.Gui.Noesis.Services
{
    using global::Noesis;

    public class Audio : DependencyObject
    {
        private static IAudioService _audioService;

        public static DependencyProperty ClickSoundProperty = DependencyProperty.RegisterAttached("ClickSound", typeof(string), typeof(Audio),
            new PropertyMetadata(string.Empty, ClickSoundPropertyChanged));

        private static IAudioService AudioService
        {
            get
            {
                if (_audioService == null)
                {
                    _audioService = Singleton<ServiceManager>.Instance.Resolve<IAudioService>();
                }

                return _audioService;
            }
        }

        public static string GetClickSound(DependencyObject obj)
        {
            return (string)obj.GetValue(ClickSoundProperty);
        }

        public static void SetClickSound(DependencyObject obj, string value)
        {
            obj.SetValue(ClickSoundProperty, value);
        }

        private static void ClickSoundPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            // Other element types keep the value but get no click sound.
            var buttonBase = dependencyObject as ButtonBase;

            if (buttonBase == null)
            {
                return;
            }

            // Removing before adding keeps one handler per button: changing from sound a to sound
            // b removes and then adds, so a click still plays once.
            if (args.OldValue != null)
            {
                buttonBase.Click -= HandleButtonClick;
            }

            if (args.NewValue != null)
            {
                buttonBase.Click += HandleButtonClick;
            }
        }

        private static void HandleButtonClick(object sender, RoutedEventArgs e)
        {
            // Reads the value at click time, so later changes to ClickSound take effect without
            // resubscribing.
            var clickSound = GetClickSound(sender as DependencyObject);

            AudioService.Sound.PlayAndForget(clickSound);
        }
    }
}
