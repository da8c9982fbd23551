/*
 * Checks the level table and the level codes. Sectors 0 to 3 each hold 20 boards of 81 characters,
 * all digits 0 to 3. Sector 4 holds a board with a single '1'. Sector 5 gives null, and a level
 * index of 20 throws. GetLevel with no arguments returns the same object as the explicit call for
 * GameManager's chosen sector and level. Every board survives a round trip through
 * QRStringEncoderDecoder and has a shorter code than board.
 */
using System.Linq;
using Xunit;

public class LevelDataTests
{
	[Fact]
	public void SectorsHoldTwentyBoardsOfEightyOneDigitsAndTheBossBoard()
	{
		for (int sector = 0; sector < 4; sector++)
			for (int level = 0; level < 20; level++)
			{
				Level l = LevelsList.GetLevel(sector, level);
				Assert.Equal(81, l.levelStructure.Length);
				Assert.True(l.levelStructure.All(c => c >= '0' && c <= '3'), sector + "/" + level);
			}
		Assert.Throws<System.ArgumentOutOfRangeException>(() => LevelsList.GetLevel(1, 20));
		Assert.Equal(1, LevelsList.GetLevel(4, 0).levelStructure.Count(c => c == '1'));
		Assert.Null(LevelsList.GetLevel(5, 0));
	}

	[Fact]
	public void GetLevelFollowsTheChosenSectorAndLevel()
	{
		GameManager.sector = 2;
		GameManager.levelToLoad = 7;
		Assert.Same(LevelsList.GetLevel(2, 7), LevelsList.GetLevel());
		// These are static fields, so the test puts them back to sector 0, level 0. PlayTests and
		// RuleTests sessions that set nothing expect that first level, as their "S0L0" saves show.
		GameManager.sector = 0;
		GameManager.levelToLoad = 0;
	}

	[Fact]
	public void EveryLevelCodeDecodesToItsLevelAndIsShorter()
	{
		for (int sector = 0; sector < 4; sector++)
			for (int level = 0; level < 20; level++)
			{
				string board = LevelsList.GetLevel(sector, level).levelStructure;
				string code = QRStringEncoderDecoder.Encode(board);
				Assert.Equal(board, QRStringEncoderDecoder.Decode(code));
				Assert.True(code.Length < board.Length);
			}
	}
}
