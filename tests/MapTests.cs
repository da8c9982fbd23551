/*
 * Drives the map scene through Session and checks what saved scores do to it. Each Session takes a
 * scene name followed by pairs of saved keys and values; scores are written as "bombs,steps". The
 * tests check each level's status and rings, the neighbours a completed level unlocks, and where
 * the camera starts and how it moves. They also cover the sector shadow and portals, the awards
 * saved once every level is scored, the preview-then-enter tapping, and the drag-to-pan camera
 * with its glide and limit.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

public class MapTests
{
	/// <summary>
	/// Gives one key/value pair for every level of the first `sectors` sectors, all with the same
	/// score. For example, AllLevels(1, "9,9") gives 40 strings, "S0L0", "9,9" through "S0L19",
	/// "9,9".
	/// </summary>
	static string[] AllLevels(int sectors, string score)
	{
		List<string> keys = new List<string>();
		for (int s = 0; s < sectors; s++)
			for (int l = 0; l < 20; l++) keys.AddRange(new[] { "S" + s + "L" + l, score });
		return keys.ToArray();
	}

	[Fact]
	public void SavedScoresSetEachLevelsStatusRingsAndNeighboursAndTheCameraStartsAtTheLastLevel()
	{
		// The three saved scores give three statuses: "5,4" gives COMPLETED_ALL, "3,9" gives
		// COMPLETED_WITH_BOMBS (a bombs ring but no steps ring), and "9,9" gives COMPLETED.
		// LastLevelPlayed "0,5" centres the camera on Level-0-5, with x compared to two decimal
		// places.
		using (new Session("MapScene", "S0L0", "5,4", "S0L3", "3,9", "S0L5", "9,9", "LastLevelPlayed", "0,5"))
		{
			Assert.Equal(LevelMapStatus.COMPLETED_ALL, Get<LevelMap>("Level-0-0").status);
			Assert.Equal(LevelMapStatus.COMPLETED_WITH_BOMBS, Get<LevelMap>("Level-0-3").status);
			Assert.NotNull(Find("Level-0-3").transform.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == "BombsRing"));
			Assert.Null(Find("Level-0-3").transform.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == "StepsRing"));
			Assert.Equal(LevelMapStatus.COMPLETED, Get<LevelMap>("Level-0-5").status);
			// Levels 1 and 2 lie beside completed levels 0 and 3, and levels 4 and 6 beside
			// completed level 5, so all four are unlocked. Level 7 only borders level 6, which has
			// no score, so it stays locked.
			foreach (string neighbour in new[] { "Level-0-1", "Level-0-2", "Level-0-4", "Level-0-6" })
				Assert.Equal(LevelMapStatus.UNLOCKED, Get<LevelMap>(neighbour).status);
			Assert.Equal(LevelMapStatus.LOCKED, Get<LevelMap>("Level-0-7").status);
			Assert.Equal(LevelMapStatus.LOCKED, Get<LevelMap>("Portal-1").status);
			Assert.Equal(Find("Level-0-5").transform.position.x, Camera.main.transform.position.x, 2);
		}
	}

	[Fact]
	public void CompletedSectorsMoveTheShadowUnlockTheNextPortalAndEightyRingsSaveTheAwards()
	{
		using (Session s = new Session("MapScene", AllLevels(1, "9,9")))
		{
			// With all 20 levels of sector 0 scored "9,9", the shadow stands at x 15.4 and portal
			// 1 opens with particles and no crystal child. Portal 2 stays locked. No
			// AllBombsAwards key is saved.
			Assert.Equal(15.4f, Find("Shadow").transform.position.x, 3);
			Assert.Equal(LevelMapStatus.UNLOCKED, Get<LevelMap>("Portal-1").status);
			Assert.NotNull(Find("Portal-1").transform.GetComponentsInChildren<ParticleSystem>().FirstOrDefault());
			Assert.Null(Find("Portal-1").transform.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name.EndsWith("Crystal")));
			Assert.Equal(LevelMapStatus.LOCKED, Get<LevelMap>("Portal-2").status);
			Assert.False(PlayerPrefs.HasKey("AllBombsAwards"));
		}
		using (Session s = new Session("MapScene", AllLevels(4, "1,1")))
		{
			// With every level of the four sectors at "1,1", the shadow is gone and portal 4 is
			// open. Both award keys are saved and the analytics event is printed.
			Assert.Null(Find("Shadow"));
			Assert.Equal(LevelMapStatus.UNLOCKED, Get<LevelMap>("Portal-4").status);
			Assert.True(PlayerPrefs.HasKey("AllBombsAwards") && PlayerPrefs.HasKey("AllStepsAwards"));
			Assert.Contains("analytics AllBombsAwardsAchieved", s.Lines);
		}
	}

	[Fact]
	public void TappingAnOpenLevelPreviewsItAndTappingAgainEntersIt()
	{
		using (Session s = new Session("MapScene", "S0L0", "5,4"))
		{
			// The first tap on an open level only shows its preview. Its cells are drawn from the
			// board string, with a sector-0 virus at 4-2 and a hole at 1-1. The glows appear
			// because this level has a saved score.
			s.Run("tap Level-0-0");
			Assert.True(PreviewLevelWindow.instance.isShowing);
			Assert.Equal("VirusCell-S0", Get<SpriteRenderer>("CellPreview-4-2").sprite.name);
			Assert.Equal("HoleCell", Get<SpriteRenderer>("CellPreview-1-1").sprite.name);
			Assert.NotNull(Find("BombsGlow"));
			Assert.NotNull(Find("StepsGlow"));
			// Tapping locked level 7 closes the preview. Tapping 0 and then 1 switches the preview
			// to level 1, which has no score and so no BombsGlow. A second tap on level 1, half a
			// second later, loads PlayScene with levelToLoad 1.
			s.Run("tap Level-0-7");
			Assert.False(PreviewLevelWindow.instance.isShowing);
			s.Run("tap Level-0-0", "tap Level-0-1");
			Assert.Null(Find("BombsGlow"));
			s.Run("wait 0.5", "tap Level-0-1", "wait 0.1");
			Assert.Contains("== PlayScene", s.Lines);
			Assert.Equal(1, GameManager.levelToLoad);
		}
		using (Session s = new Session("MapScene", "LastLevelPlayed", "0,-1"))
		{
			// LastLevelPlayed "0,-1" is saved here. Two taps on Tutorial load TutorialLevel.
			s.Run("tap Tutorial", "tap Tutorial", "wait 0.1");
			Assert.Contains("== TutorialLevel", s.Lines);
		}
		using (Session s = new Session("MapScene", AllLevels(4, "1,1").Concat(new[] { "LastLevelPlayed", "4,0" }).ToArray()))
		{
			// Portal 4 follows the same two-tap pattern: the first tap shows PortalElements, and
			// the second must not bring "== MapScene" beyond one line. Level 4-0 behind it then
			// loads FinalLevel and sets the sector to 4.
			s.Run("tap Portal-4");
			Assert.NotNull(Find("PortalElements"));
			s.Run("tap Portal-4", "wait 0.5");
			Assert.Equal(1, s.Count("== MapScene"));
			s.Run("tap Level-4-0", "wait 0.5", "tap Level-4-0", "wait 0.1");
			Assert.Contains("== FinalLevel", s.Lines);
			Assert.Equal(4, GameManager.sector);
		}
	}

	[Fact]
	public void DraggingPansTheCameraWhichGlidesOnWithinItsLimitsAndExitMapGoesToTheTitle()
	{
		using (Session s = new Session("MapScene"))
		{
			// The camera is first given a second to settle. Dragging from level 9 to level 5
			// raises its x, and after the finger lifts it glides further the same way.
			s.Run("wait 1");
			float start = Camera.main.transform.position.x;
			s.Run("drag Level-0-9 Level-0-5");
			float lifted = Camera.main.transform.position.x;
			Assert.True(lifted > start);
			s.Run("wait 1");
			Assert.True(Camera.main.transform.position.x > lifted);
			// Eight long drags followed by three seconds of gliding push the camera to its limit
			// in that direction. The limit is x between 6.5 and 6.61, however much further the
			// drags would take it.
			for (int i = 0; i < 8; i++) s.Run("drag Level-0-19 Level-0-10", "wait 0.2");
			s.Run("wait 3");
			Assert.InRange(Camera.main.transform.position.x, 6.5f, 6.61f);
			s.Run("tap ExitMap", "wait 0.1");
			Assert.Contains("== Title", s.Lines);
		}
	}
}
