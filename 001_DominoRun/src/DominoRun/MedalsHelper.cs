/*
 * Extension method that maps a Medal to its medal StatisticType. Any value other than bronze,
 * silver, gold or platinum yields StatisticType.None.
 */
using DominoRun.Data;

namespace DominoRun
{
	public static class MedalsHelper
	{
		public static StatisticType Convert(this Medal medal)
		{
			if (medal == Medal.Bronze) {
				return StatisticType.BronzeMedals;
			} else if (medal == Medal.Silver) {
				return StatisticType.SilverMedals;
			} else if (medal == Medal.Gold) {
				return StatisticType.GoldMedals;
			} else if (medal == Medal.Platinum) {
				return StatisticType.PlatinMedals;
			}

			return StatisticType.None;
		}
	}
}
