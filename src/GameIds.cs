/*
 * Achievement ID strings in two ten-entry arrays, each ordered from first to tenth; readonly fixes
 * only the array references, not their entries.
 */
namespace InventionCity
{
	public static class GameIds
	{
		/// <summary>
		/// Achievement IDs: IncGameInventorLevel by inventor level (0 to 9), IncGameAreaClear by
		/// area.
		/// </summary>
		public static class Achievements
		{
			/// <summary>
			/// Entry i names level i+1, e.g. index 4 holds the fifth level's ID.
			/// </summary>
			public static readonly string[] IncGameInventorLevel =
			{
				"achievement_inventor_level_1",
				"achievement_inventor_level_2",
				"achievement_inventor_level_3",
				"achievement_inventor_level_4",
				"achievement_inventor_level_5",
				"achievement_inventor_level_6",
				"achievement_inventor_level_7",
				"achievement_inventor_level_8",
				"achievement_inventor_level_9",
				"achievement_inventor_level_10"
			};

			/// <summary>
			/// Same layout per area; any index outside 0 to 9 throws IndexOutOfRangeException.
			/// </summary>
			public static readonly string[] IncGameAreaClear =
			{
				"achievement_area_clear_1",
				"achievement_area_clear_2",
				"achievement_area_clear_3",
				"achievement_area_clear_4",
				"achievement_area_clear_5",
				"achievement_area_clear_6",
				"achievement_area_clear_7",
				"achievement_area_clear_8",
				"achievement_area_clear_9",
				"achievement_area_clear_10"
			};
		}
	}
}
