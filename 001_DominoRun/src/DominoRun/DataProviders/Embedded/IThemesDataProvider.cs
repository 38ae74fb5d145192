/*
 * Repository over ThemeData that also returns Theme objects, either all of them or one by a long
 * ID.
 */
using System.Collections.Generic;
using DominoRun.Data.Embedded;
using Taldaza.Data.Repositories;


namespace DominoRun.DataProviders.Embedded
{
	public interface IThemesDataProvider : IRepository<ThemeData>
	{
		IList<Theme> GetAllThemes();
		Theme GetTheme(long themeID);
    }
}
