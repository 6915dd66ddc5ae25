using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The shipped Recipe and Stage tables (Resources/Table) against the rules the game fixes.
public class TableTests
{
	public TableTests()
	{
		new RecipeTable().Load(0, "Recipe");
		new StageTable().Load(0, "Stage");
	}

	[Fact]
	public void CombineItem_GivesTheRecipeInEitherOrder()
	{
		Assert.Equal(3, RecipeTable.CombineItem(0, 1));
		Assert.Equal(3, RecipeTable.CombineItem(1, 0));
	}

	[Fact]
	public void CombineItem_WithoutRecipe_GivesMinusOne()
	{
		Assert.Equal(-1, RecipeTable.CombineItem(0, 2));
	}

	[Fact]
	public void StageTable_HasTenAreasOfFiveStages()
	{
		for (int iArea = 0; iArea < 10; ++iArea)
			Assert.Equal(5, StageTable.GetStageCount(iArea));
	}

	[Fact]
	public void GetStageData_GivesEachAreasStagesInOrder()
	{
		for (int iArea = 0; iArea < 10; ++iArea)
		{
			for (int iStage = 0; iStage < 5; ++iStage)
			{
				StageData pData = StageTable.GetStageData(iArea, iStage);
				Assert.Equal(iArea, pData.AreaID);
				Assert.Equal(iArea * 5 + iStage, pData.StageObjectID);
			}
			Assert.Null(StageTable.GetStageData(iArea, 5));
		}
	}

	// Issue 7: every stage can be cleared. All tables loaded as the game loads them; each target of a stage (ObjectGroup
	// type 1, and the stage objects, type 2, of which there is one at least) is made by the game's combine rule from
	// the stage's start items (type 0) and the targets made before it.
	[Fact]
	public void EveryStageTarget_CanBeMadeFromWhatTheStageGives()
	{
		EngineHost.Reset();
		new GameObject("TableDataManager").AddComponent<TableDataManager>();
		for (int iArea = 0; iArea < AreaTable.GetTableCount(); ++iArea)
		{
			for (int iStage = 0; iStage < StageTable.GetStageCount(iArea); ++iStage)
			{
				List<StageGroupData> listGroup = new List<StageGroupData>();
				StageGroupTable.GetStageObjectList(StageTable.GetStageData(iArea, iStage).StageObjectID, ref listGroup);
				Assert.Contains(listGroup, p => p.Type == 2);
				List<int> listTarget = listGroup.Where(p => p.Type > 0).Select(p => p.ObjectID).ToList();
				List<int> listHave = listGroup.Where(p => p.Type == 0).Select(p => p.ObjectID).ToList();
				int iCount;
				do
				{
					iCount = listHave.Count;
					listHave.AddRange(listHave.SelectMany(l => listHave, (l, r) => RecipeTable.CombineItem(l, r)).Where(listTarget.Contains).Distinct().Except(listHave).ToList());
				}
				while (listHave.Count > iCount);
				Assert.True(listTarget.All(listHave.Contains), "stage " + iArea + "-" + iStage + " cannot make " + string.Join(",", listTarget.Except(listHave)));
			}
		}
		EngineHost.Reset();
	}
}
