using System.Collections.Generic;
using System.Linq;
using DominoRun.Data.Embedded;
using DominoRun.DataProviders.Embedded;
using Taldaza.Data;
using Taldaza.Data.Repositories;

namespace DominoRun.DataProviders.Orm
{
    public class ThemesDataProvider : Repository<ThemeData>, IThemesDataProvider
    {
        private List<Theme> _themes;

        public IList<Theme> GetAllThemes()
        {
            return _themes.ToList();
        }

        public Theme GetTheme(long themeID)
        {
            return _themes.FirstOrDefault(t => t.ID == themeID);
        }
    }
}
