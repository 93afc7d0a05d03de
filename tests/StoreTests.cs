/*
 * Checks the prefs-backed stores without a scene; each new controller reads the same fresh prefs
 * file, so values saved by one are read back by another.
 */
using Xunit;

public class StoreTests : GameTest
{
	[Fact]
	public void ProgressIsSavedAndReadBackWithClearNoOnlyMovingForward()
	{
		new StageClearController().SaveStageClearNo(0, 111);
		StageClearController scc = new StageClearController();
		Assert.Equal(0, scc.GetClearStage());
		Assert.Equal(111, scc.GetStarCountAtStage(0));

		// The cleared stage stays at 2 after the lower saves, but stage 0's stars are overwritten
		// from 111 to 100; an unsaved stage reads 0.
		scc.SaveStageClearNo(2, 100);
		scc.SaveStageClearNo(1, 110);
		scc.SaveStageClearNo(0, 100);
		scc = new StageClearController();
		Assert.Equal(2, scc.GetClearStage());
		Assert.Equal(100, scc.GetStarCountAtStage(0));
		Assert.Equal(110, scc.GetStarCountAtStage(1));
		Assert.Equal(0, scc.GetStarCountAtStage(3));
	}

	[Fact]
	public void BestScoreIsNullUntilSavedThenReadBackFieldByField()
	{
		// No saved record gives null rather than a zeroed score.
		Assert.Null(new BestScoreController().GetBestScore(Const.MODE.MISSION));
		new BestScoreController().SaveBestScore(Const.MODE.MISSION, 900, 1, 2, 3, 4, 5, 6);
		BestScore bs = new BestScoreController().GetBestScore(Const.MODE.MISSION);
		Assert.Equal(new[] { 900, 1, 2, 3, 4, 5, 6 },
			new[] { bs.score, bs.tapCount, bs.coolCount, bs.greatCount, bs.goodCount, bs.missCount, bs.comboCount });
	}
}
