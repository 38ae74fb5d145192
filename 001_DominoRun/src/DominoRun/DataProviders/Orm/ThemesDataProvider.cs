/*
 * Builds the list of themes on first access, pairing each with the detail rows whose ThemeID
 * matches it, and keeps that list in memory afterward. Both public lookups read from this cached
 * list, so later database changes to themes or details are not seen by the same instance.
 */
using System.Collections.Generic;
using System.Linq;
using DominoRun.Data.Embedded;
using DominoRun.DataProviders.Embedded;
using Taldaza;
using Taldaza.Data;
using Taldaza.Data.Repositories;

namespace DominoRun.DataProviders.Orm
{
    public class ThemesDataProvider : Repository<ThemeData>, IThemesDataProvider
    {
        private List<Theme> _themes;

        /// <summary>
        /// The themes with their details, read on first use.
        /// </summary>
        private List<Theme> Themes
        {
            get
            {
                if (_themes == null)
                {
                    // The details provider is resolved from the service manager, so it must be
                    // registered before the first theme lookup.
                    var details = Singleton<ServiceManager>.Instance.Resolve<IThemeDetailsDataProvider>().GetAll();
                    _themes = GetAll().Select(t => new Theme(t, details.Where(d => d.ThemeID == t.ID).ToList())).ToList();
                }
                return _themes;
            }
        }

        public IList<Theme> GetAllThemes()
        {
            // Returns a new list so callers cannot change the cached list's order or membership.
            return Themes.ToList();
        }

        public Theme GetTheme(long themeID)
        {
            // Null when no theme has that ID.
            return Themes.FirstOrDefault(t => t.ID == themeID);
        }
    }
}
