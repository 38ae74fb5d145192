/*
 * A statistic category that adds nothing to the shared category fields.
 */
namespace Taldaza.Unity.Data
{
    public class StatisticCategory : BaseCategory
    {

    }
}
