/*
 * Gives tutorial actions the generic repository operations, bound to the ORM instance held by the
 * shared helper singleton.
 */
using DominoRun.Data.Embedded;
using DominoRun.DataProviders.Embedded;
using Taldaza.Data;
using Taldaza.Data.Repositories;

namespace DominoRun.DataProviders.Orm
{
    public class TutorialActionDataProvider : Repository<TutorialActionData>, ITutorialActionDataProvider
    {
		public TutorialActionDataProvider()
			: base(OrmHelperSingleton.Instance.Orm)
		{
		}
    }
}
