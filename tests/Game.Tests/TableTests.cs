using Xunit;

// The shipped Recipe and Stage tables (Resources/Table) against the rules the game fixes.
public class TableTests
{
	public TableTests()
	{
		new RecipeTable().Load(0, "Recipe");
		new StageTable().Load(0, "Stage");
	}

	[Theory]
	[InlineData(0, 1, 3)]
	[InlineData(2, 1, 4)]
	[InlineData(3, 3, 5)]
	public void CombineItem_GivesTheRecipeInEitherOrder(int iLID, int iRID, int iResult)
	{
		Assert.Equal(iResult, RecipeTable.CombineItem(iLID, iRID));
		Assert.Equal(iResult, RecipeTable.CombineItem(iRID, iLID));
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
}
