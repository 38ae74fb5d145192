/*
 * Repository for TutorialConditionData entries, adding no members to IRepository.
 */
using DominoRun.Data.Embedded;
using Taldaza.Data.Repositories;


namespace DominoRun.DataProviders.Embedded
{
	public interface ITutorialConditionsDataProvider : IRepository<TutorialConditionData>
	{
	}
}
