using Xunit;
using UnityEngine;
public class ZzOwnScratch
{
	[Fact]
	public void Scratch()
	{
		new UnitTable().Load(0, "Unit");
		Assert.Equal("999", CommonClass.MyPriceToString(999));
		Assert.Equal("12.3K", CommonClass.MyPriceToString(12345));
		Assert.Equal("1.5M", CommonClass.MyPriceToString(1500000));
		Assert.Equal("00:15:00", CommonClass.ToTimeString(900f));
		Assert.Equal("01:01:01", CommonClass.ToTimeString(3661L));
		Assert.Equal(1f, CommonClass.easeOutCirc(0f, 1f, 3f));
		Assert.Equal(0.5f, CommonClass.easeInOutQuad(0f, 1f, 0.5f));
		MyGameManager.Init();
		var gi = MyGameManager.GetGI();
		Assert.Same(gi, MyGameManager.GetGI());
		MyGameManager.Init();
		Assert.NotNull(MyGameManager.GetSD().GetMenuSprite(0));
		var p = new GameObject("p");
		new GameObject("c1").transform.SetParent(p.transform);
		new GameObject("c2").transform.SetParent(p.transform);
		CommonClass.DeleteAllChildren(p.transform);
		Assert.Equal(0, p.transform.childCount);
		var m = new Sequence.SequenceManager();
		Assert.Equal(-1, m.GetCurrentActionID());
		m.AddAction(0, new Sequence.SequenceAction(m));
		m.AddAction(1, new Sequence.SequenceAction(m));
		m.ChangeAction(1);
		Assert.Equal(1, m.GetCurrentActionID());
		m.ChangeAction(7);
		Assert.Equal(1, m.GetCurrentActionID());
		Assert.Equal(0, MyGameManager.ReLoadStage(0, 0));
		Assert.Equal(4, (int)eTutorialID.eTutorialID_03004);
		Assert.Equal(26, (int)eTutorialID.eTutorialID_06001);
		Assert.Equal(2, (int)cTutorialStepSequence.eSEQ.SELECT_002);
	}
}
