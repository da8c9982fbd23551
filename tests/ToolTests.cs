/*
 * Exercises the level editor, the levels layout, the level code scene and the string helpers.
 * Editor and layout tests paint or move objects with taps, drags and keys, then compare the
 * printed output with LevelsList data. The helper test pins down the zero-based occurrence
 * indexing and edge cases of the string extensions.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

public class ToolTests
{
	[Fact]
	public void TheLevelEditorPaintsCellsAndPrintsTheBoard()
	{
		using (Session s = new Session("LevelEditor"))
		{
			s.Run("tap Enemy", "tap Cell-1-1");
			Assert.Equal(1, Virus.totalVirusCount);
			s.Run("tap Hole", "tap Cell-2-1", "tap Blocked", "drag Cell-1-2 Cell-5-2");
			Assert.False(Get<Renderer>("Cell-2-1").enabled);
			Assert.Equal("BlockedCells-S0", Get<Renderer>("Cell-5-2").sharedMaterial.name);
			// Painting Cell-1-1 normal removes its virus and painting Cell-2-1 adds one, so the
			// count stays 1 and the hole cell is visible again.
			s.Run("tap Normal", "tap Cell-1-1", "tap Enemy", "tap Cell-2-1");
			Assert.Equal(1, Virus.totalVirusCount);
			Assert.True(Get<Renderer>("Cell-2-1").enabled);
			s.Run("tap PrintLevel");
			// The enemy at Cell-2-1 is the second character of the first row, and the blocked
			// Cell-1-2 to Cell-5-2 fill the first five of the second row.
			Assert.Equal("public static string GetLevelX()\n{\nstring lvl;\nlvl = \"010000000\" +\n\"333330000\" +\n"
				+ string.Concat(Enumerable.Repeat("\"000000000\" +\n", 6)) + "\"000000000\";\nreturn lvl;\n}", s.Lines.Last());
		}
	}

	[Fact]
	public void TheLevelsLayoutPreviewsSectorThreeMovesWithArrowsAndPrintsByPosition()
	{
		using (Session s = new Session("LevelsLayout"))
		{
			// Helpers sit one unit apart on x, checked to three decimal places.
			Assert.Equal(1, Find("LevelHelper-1").transform.position.x - Find("LevelHelper-0").transform.position.x, 3);
			Assert.Equal(LevelsList.GetLevel(3, 19).levelStructure, Get<SetLevelsDifficultyHelper>("LevelHelper-19").levelInfo);
			s.Run("drag LevelHelper-0 LevelHelper-1");
			Assert.True(Find("LevelHelper-0").transform.position.x > Find("LevelHelper-1").transform.position.x);
			// Holding RightArrow for one second moves the camera to x of 4.
			s.Run("key RightArrow 1");
			Assert.Equal(4, Camera.main.transform.position.x, 1);
			s.Run("key Return");
			string[] printed = s.Lines.Last().Split('\n');
			// Printing goes by position, so after the swap level 1 comes first, each wrapped in a
			// star and an ampersand.
			Assert.Equal("*" + LevelsList.GetLevel(3, 1).levelStructure + "&", printed[0]);
			Assert.Equal("*" + LevelsList.GetLevel(3, 0).levelStructure + "&", printed[1]);
			Assert.Equal("*" + LevelsList.GetLevel(3, 2).levelStructure + "&", printed[2]);
		}
	}

	[Fact]
	public void TheLevelCodeScenePrintsALevelItsCodeAndTheDecodedLevel()
	{
		using (Session s = new Session("QRCode"))
		{
			string level = LevelsList.GetLevel(0, 8).levelStructure;
			int at = s.Lines.IndexOf(level);
			Assert.True(at >= 0);
			// Lines come as the level, its code, then the decoded level, which must equal the
			// original.
			Assert.Equal(QRStringEncoderDecoder.Encode(level), s.Lines[at + 1]);
			Assert.Equal(level, s.Lines[at + 2]);
		}
	}

	[Fact]
	public void StringHelpersCountReplaceAndFindTheNthOccurrence()
	{
		Assert.Equal(3, "a1b1c1".CountCharacter('1'));
		Assert.Equal(0, "".CountCharacter('1'));
		// The index counts occurrences from zero, so 1 changes the second '1', and 3 is past the
		// last and changes nothing.
		Assert.Equal("a1bXc1", "a1b1c1".Change_X_index_of_Y_to_Z(1, '1', 'X'));
		Assert.Equal("a1b1c1", "a1b1c1".Change_X_index_of_Y_to_Z(3, '1', 'X'));
		// Index 2 finds the third '1' at position 5; a missing occurrence gives 0.
		Assert.Equal(5, "a1b1c1".Get_index_number_x_of_y(2, '1'));
		Assert.Equal(0, "a1b1c1".Get_index_number_x_of_y(5, '1'));
		string word = "abc";
		Assert.Equal("a", word.GetAndRemoveFirstLetter());
		// The returned letter does not change the caller's string, since strings are immutable.
		Assert.Equal("abc", word);
		Assert.Throws<System.ArgumentOutOfRangeException>(() => "".GetAndRemoveFirstLetter());
	}
}
