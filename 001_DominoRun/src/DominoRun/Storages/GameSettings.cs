/*
 * Holds the user's options as a storage singleton: language, tooltip and button toggles, four
 * volumes, vibration, graphics and GUI rendering quality, and particle toggles. Unlike GameData,
 * the properties are plain auto-properties, so assigning one changes only memory. OnLoad reads
 * each value with GetValue and a fallback, and OnSave writes each back with SetValue. A new
 * setting therefore needs a property plus matching lines in both OnLoad and OnSave with the same
 * property lambda, or it is never restored or never stored.
 */
using Taldaza.Unity.Storage;
using UnityEngine;

namespace DominoRun.Storages
{
    public class GameSettings : UnityStorageSingleton<GameSettings>
    {
        #region Construction and Destruction

        /// <summary>
        /// Private so code outside the class cannot construct it with new.
        /// </summary>
        private GameSettings()
        {
        }

        #endregion

        #region Public Properties

        public string SelectedLanguage
        {
            get; set;
        }

        public bool ShowTooltips
        {
            get; set;
        }

        public bool ShowExtendedTooltips
        {
            get; set;
        }

        public bool ShowAimMovesTime
        {
            get; set;
        }

        public bool ShowFastForwardButton
        {
            get; set;
        }
            
        /// <summary>
        /// OnLoad falls back to 100 for master, sound and GUI volume and to 60 for music; no range
        /// is enforced here.
        /// </summary>
        public int MasterVolume
        {
            get; set;
        }

        public int MusicVolume
        {
            get; set;
        }

        public int SoundVolume
        {
            get; set;
        }

        public int GuiVolume
        {
            get; set;
        }           

        public bool AreVibrationsEnabled
        {
            get; set;
        }

        /// <summary>
        /// Holds a Unity quality level index; when nothing is stored, OnLoad falls back to the
        /// level Unity is currently using.
        /// </summary>
        public int GraphicsQuality
        {
            get; set;
        }

        /// <summary>
        /// Holds a Noesis.AntialiasingMode cast to int; OnLoad falls back to PPAA.
        /// </summary>
        public int GuiAntiAliasingMode
        {
            get; set;
        }

        /// <summary>
        /// Holds a Noesis.TessellationQuality cast to int; OnLoad falls back to High.
        /// </summary>
        public int GuiTesselationQuality
        {
            get; set;
        }

        public bool ShowBackgroundParticles
        {
            get; set;
        }

        public bool ShowGamefieldParticles
        {
            get; set;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// The order of these lines is free, since every property here is an independent
        /// auto-property with no side effects on assignment.
        /// </summary>
        protected override void OnLoad()
        {
            this.ShowTooltips = GetValue(gs => gs.ShowTooltips, true);
            this.ShowExtendedTooltips = GetValue(gs => gs.ShowExtendedTooltips, true);
            this.ShowAimMovesTime = GetValue(gs => gs.ShowAimMovesTime, true);
            this.ShowFastForwardButton = GetValue(gs => gs.ShowFastForwardButton, true);
            this.AreVibrationsEnabled = GetValue(gs => gs.AreVibrationsEnabled, true);
            this.SelectedLanguage = GetValue(gs => gs.SelectedLanguage, this.GetDefaultLanguage());
            this.MasterVolume = GetValue(gs => gs.MasterVolume, 100);
            this.MusicVolume = GetValue(gs => gs.MusicVolume, 60);
            this.SoundVolume = GetValue(gs => gs.SoundVolume, 100);
            this.GuiVolume = GetValue(gs => gs.GuiVolume, 100);
            this.GraphicsQuality = GetValue(gs => gs.GraphicsQuality, QualitySettings.GetQualityLevel());
            this.GuiAntiAliasingMode = GetValue(gs => gs.GuiAntiAliasingMode, (int)Noesis.AntialiasingMode.PPAA);
            this.GuiTesselationQuality = GetValue(gs => gs.GuiTesselationQuality, (int)Noesis.TessellationQuality.High);
            this.ShowBackgroundParticles = GetValue(gs => gs.ShowBackgroundParticles, true);
            this.ShowGamefieldParticles = GetValue(gs => gs.ShowGamefieldParticles, true);

        }

        /// <summary>
        /// Must stay in step with OnLoad, so that every key written here is the same lambda that
        /// OnLoad reads back.
        /// </summary>
        protected override void OnSave()
        {
            this.SetValue(gs => gs.ShowTooltips, this.ShowTooltips);
            this.SetValue(gs => gs.ShowExtendedTooltips, this.ShowExtendedTooltips);
            this.SetValue(gs => gs.ShowAimMovesTime, this.ShowAimMovesTime);
            this.SetValue(gs => gs.ShowFastForwardButton, this.ShowFastForwardButton);
            this.SetValue(gs => gs.AreVibrationsEnabled, this.AreVibrationsEnabled);
            this.SetValue(gs => gs.SelectedLanguage, this.SelectedLanguage);
            this.SetValue(gs => gs.MasterVolume, this.MasterVolume);
            this.SetValue(gs => gs.MusicVolume, this.MusicVolume);
            this.SetValue(gs => gs.SoundVolume, this.SoundVolume);
            this.SetValue(gs => gs.GuiVolume, this.GuiVolume);
            this.SetValue(gs => gs.GraphicsQuality, this.GraphicsQuality);
            this.SetValue(gs => gs.GuiAntiAliasingMode, this.GuiAntiAliasingMode);
            this.SetValue(gs => gs.GuiTesselationQuality, this.GuiTesselationQuality);
            this.SetValue(gs => gs.ShowBackgroundParticles, this.ShowBackgroundParticles);
            this.SetValue(gs => gs.ShowGamefieldParticles, this.ShowGamefieldParticles);
        }

        private string GetDefaultLanguage()
        {
            // set default language to german language if applicable
            if (Application.systemLanguage == SystemLanguage.German)
            {
                return "de";
            }

            // Every other system language, including an unknown one, falls back to "en".
            return "en";
        }

        #endregion
    }
}
