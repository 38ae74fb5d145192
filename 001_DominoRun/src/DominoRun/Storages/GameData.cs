/*
 * Holds the player's persistent game state as a storage singleton: the full-version flag, last
 * world and level, a session string, a set of seen hint dialogs and an AppRated integer. Each
 * setter compares with its backing field and calls SaveValue only on a real change, keyed by a
 * lambda naming the property, so values are written one property at a time rather than in OnSave.
 * OnLoad fills every property through those same setters using GetValue with a fallback, and the
 * hint helpers treat SeenHintDialogs as a HintDialogs flag set.
 */
using System;
using Taldaza;
using Taldaza.Unity.Storage;
using DominoRun.Data;
using System.Linq.Expressions;
using Taldaza.Unity;

using UnityEngine;

namespace DominoRun.Storages
{
    public class GameData : UnityStorageSingleton<GameData>
    {
        #region Fields


        
        /// <summary>
        /// These initializers are the values before OnLoad runs; the setters compare against them,
        /// so a loaded value equal to its initializer is not saved back.
        /// </summary>
        private string _lastSessionString = string.Empty;
        private long _lastPlayedWorld = 1L;
        private long _lastPlayedLevel = 1L;
        private bool _isFullVersion;
        private int _seenHintDialogs;
        /// <summary>
        /// Starts at 0 while OnLoad's fallback is 15, so on a first load the setter sees a change
        /// and saves 15 at once.
        /// </summary>
        private int _appRated;

        #endregion

        #region Confusing Stuff

        /// <summary>
        /// Private so code outside the class cannot construct it with new.
        /// </summary>
        private GameData()
        {
        }

        #endregion Confusing Stuff

        #region Public Properties

        public bool IsFullVersion
        {
            get
            {
                return this._isFullVersion;
            }
            set
            {
                // Skips both the field write and SaveValue when the value is unchanged, so
                // assigning the same value again causes no storage write.
                if (value != this._isFullVersion)
                {
                    this._isFullVersion = value;
                    SaveValue(gd => gd.IsFullVersion, value);
                }
            }
        }

        /// <summary>
        /// Has no storage of its own: reading negates IsFullVersion and writing sets IsFullVersion
        /// to the negated value, so saving goes through that setter.
        /// </summary>
        public bool IsFreeVersion
        {
            get
            {
                return !this.IsFullVersion;
            }
            set
            {
                this.IsFullVersion = !value;
            }
        }

        public long LastPlayedWorld
        {
            get
            {
                return this._lastPlayedWorld;
            }
            set
            {
                if (value != this._lastPlayedWorld)
                {
                    this._lastPlayedWorld = value;
                    SaveValue(gd => gd.LastPlayedWorld, value);
                }
            }
        }
        public long LastPlayedLevel
        {
            get
            {
                return this._lastPlayedLevel;
            }
            set
            {
                if (value != this._lastPlayedLevel)
                {
                    this._lastPlayedLevel = value;
                    SaveValue(gd => gd.LastPlayedLevel, value);
                }
            }
        }

        public string LastSessionString
        {
            get
            {
                return this._lastSessionString;
            }
            set
            {
                if (value != this._lastSessionString)
                {
                    this._lastSessionString = value;
                    SaveValue(gd => gd.LastSessionString, value);
                }
            }
        }

        public int SeenHintDialogs
        {
            get
            {
                return this._seenHintDialogs;
            }
            set
            {
                if (value != this._seenHintDialogs)
                {
                    this._seenHintDialogs = value;
                    SaveValue(gd => gd.SeenHintDialogs, value);
                }
            }
        }

        public int AppRated
        {
            get
            {
                return this._appRated;
            }
            set
            {
                if (value != this._appRated)
                {
                    this._appRated = value;
                    SaveValue(gd => gd.AppRated, value);
                }
            }
        }

        /// <summary>
        /// Gets the URL pointing to our app in the store.
        /// </summary>
        /// <value>The store URL.</value>
        public String StoreUrl
        {
            get
            {
                return "https://play.google.com/store/apps/details?id=com.obvarex.dominorun2";
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Casts the stored int back to HintDialogs and asks whether the given flag is set in it.
        /// </summary>
        public bool HasSeenHintDialog(HintDialogs hintDialog)
        {
            return ((HintDialogs)this.SeenHintDialogs).IsSet(hintDialog);
        }

        public void SetHasSeenHintDialog(HintDialogs hintDialog)
        {
            // Writes the combined flags through the SeenHintDialogs setter, so if the resulting
            // int equals the current one nothing is saved.
            this.SeenHintDialogs = (int)FlagsHelper.Set((HintDialogs)this.SeenHintDialogs, hintDialog);
        }

        /// <summary>
        /// Each property is assigned through its setter, so any loaded value that differs from its
        /// field initializer is passed straight back to SaveValue; the second GetValue argument is
        /// the fallback.
        /// </summary>
        protected override void OnLoad()
        {
            this.IsFullVersion = GetValue(gd => gd.IsFullVersion, this.GetIsFullVersionDefaultValue());
            this.LastPlayedLevel = GetValue(gd => gd.LastPlayedLevel, 1L);
            this.LastPlayedWorld = GetValue(gd => gd.LastPlayedWorld, 1L);
            this.LastSessionString = GetValue(gd => gd.LastSessionString, String.Empty);
            this.SeenHintDialogs = GetValue(gd => gd.SeenHintDialogs, 0);
            this.AppRated = GetValue(gd => gd.AppRated, 15);
           
        }

        /// <summary>
        /// Nothing is written here; each setter has already saved its own value on change.
        /// </summary>
        protected override void OnSave()
        {
        }

        private bool GetIsFullVersionDefaultValue()
        {
            // by default the game is in full version mode
            // so no changes in behaviour if reinitializing the game after a reinstall
            return true;
        }

        #endregion Public Methods
    }
}
