/*
 * Plays levels through Session taps, drags, holds and waits, then checks the board, the HUD
 * sprites, the printed lines and the saved scores. Unless a test sets GameManager.sector and
 * levelToLoad first, the first level is loaded. Solution is the known best answer for that level:
 * "hold" on a bomb detonates the chain, and the waits that follow let explosions, panels and fades
 * finish before checks run. The tests cover placing and moving bombs, a full clear, a failed try
 * that resets, pausing and the menu buttons, the clear panel, and the audio manager's fades,
 * looping sounds and mute.
 */
using UnityEngine;
using Xunit;
using static Session;

public class PlayTests
{
	/// <summary>Four plus bombs around a turned one clear the first level in 5 bombs and 4 steps.</summary>
	public static readonly string[] Solution = { "tap Cell-4-4", "tap Cell-6-4", "tap Cell-4-6", "tap Cell-6-6", "tap Cell-5-5", "tap Cell-5-5" };

	static CellTypes Type(string cell) { return Get<Cell>(cell).cellType; }
	/// <summary>
	/// Counts virus clones whose renderer is switched off, which is how a virus hit during a failed
	/// try is hidden until the board resets.
	/// </summary>
	static int HiddenViruses() { return System.Linq.Enumerable.Count(Player.Objects, go => go.name == "Virus(Clone)" && !go.GetComponent<Renderer>().enabled); }

	[Fact]
	public void TheBoardIsBuiltFromTheLevelStringAndFramedWithTheBestFiguresShown()
	{
		// In sector 1, level 2, with a saved best of "3,4", Cell-1-1 is a hole and is never
		// created. Six viruses are counted. Cell materials carry the "-S1" sector suffix. Every
		// cell that is not a hole projects inside the 1280 by 720 screen, and the best figures
		// show as the digit sprites "3" and "4".
		GameManager.sector = 1;
		GameManager.levelToLoad = 2;
		using (new Session("PlayScene", "S1L2", "3,4"))
		{
			Assert.Null(Find("Cell-1-1"));
			Assert.Equal(6, Virus.totalVirusCount);
			Assert.Equal("BlockedCells-S1", Get<Renderer>("Cell-5-3").sharedMaterial.name);
			Assert.Equal("Cells-S1", Get<Renderer>("Cell-5-4").sharedMaterial.name);
			foreach (Cell cell in GameManager.level.Cells)
			{
				if (cell.cellType == CellTypes.HOLE) continue;
				Vector3 p = Camera.main.WorldToScreenPoint(cell.transform.position);
				Assert.InRange(p.x, 0, Screen.width);
				Assert.InRange(p.y, 0, Screen.height);
			}
			Assert.Equal("3", Get<SpriteRenderer>("BestBombs2").sprite.name);
			Assert.Equal("4", Get<SpriteRenderer>("BestSteps2").sprite.name);
			Assert.NotNull(Find("BombsAward"));
		}
	}

	[Fact]
	public void BombsArePlacedTurnedDroppedErasedAndMoved()
	{
		using (Session s = new Session("PlayScene", "S0L0", "9,9"))
		{
			// A tap on an empty cell places a bomb and sets YourBombs to 1. Tapping the bomb turns
			// it, which plays BombSpin2 and gives the neighbouring cell 4-4 an Animator.
			s.Run("tap Cell-5-5", "wait 0.5");
			Assert.Equal(CellTypes.BOMB, Type("Cell-5-5"));
			Assert.Equal("1", Get<SpriteRenderer>("YourBombs2").sprite.name);
			Assert.Null(Find("Cell-4-4").transform.GetComponentInChildren<Animator>());

			s.Run("tap Cell-5-5", "wait 0.5");
			Assert.True(Get<Cell>("Cell-5-5").bomb.isRotated);
			Assert.Contains("sound BombSpin2", s.Lines);
			Assert.NotNull(Find("Cell-4-4").transform.GetComponentInChildren<Animator>());

			// Dragging from the bomb HUD onto a free cell adds a second bomb. Dragging from the
			// bomb HUD onto the detonator plays BombErase and leaves the count at 2. Dragging a
			// bomb cell onto another cell moves the bomb.
			s.Run("drag BombHUD Cell-4-6");
			Assert.Equal(CellTypes.BOMB, Type("Cell-4-6"));
			Assert.Equal(2, Bomb.bombCount);
			s.Run("drag BombHUD DetonatorHUD");
			Assert.Equal(2, Bomb.bombCount);
			Assert.Contains("sound BombErase", s.Lines);

			s.Run("drag Cell-4-6 Cell-6-6");
			Assert.Equal(CellTypes.NORMAL, Type("Cell-4-6"));
			Assert.Equal(CellTypes.BOMB, Type("Cell-6-6"));
		}
	}

	[Fact]
	public void AChainThatDestroysEveryVirusInOneStepCompletesTheLevel()
	{
		using (Session s = new Session("PlayScene"))
		{
			// Detonating the Solution board clears the level in 5 bombs and 4 steps and saves
			// "5,4". Input is removed, the bombs medal shows, and StageClear4 plays.
			s.Run(Solution);
			s.Run("hold Cell-5-5 1.5", "wait 6");
			Assert.Contains("Explosions Ended with 5 bombs in 4 steps.", s.Lines);
			Assert.Equal("5,4", PlayerPrefs.GetString("S0L0", ""));
			Assert.Null(Find("InputManager"));
			Assert.NotNull(Find("BombsMedal"));
			Assert.Equal("4", Get<SpriteRenderer>("YourSteps2").sprite.name);
			Assert.Contains("sound StageClear4", s.Lines);
		}
	}

	[Fact]
	public void ATryThatMissesAVirusRestoresTheBoardAndKeepsTheBombs()
	{
		using (Session s = new Session("PlayScene"))
		{
			// A single bomb set off from the detonator misses viruses. The test prints LevelFailed
			// and after 2 s still shows 2 hidden viruses while the state stays EXPLODING. Four
			// more seconds bring ScreenReset, GAMEPLAY again, the bomb still in place, every virus
			// shown again, and no score saved.
			s.Run("tap Cell-4-4", "drag DetonatorHUD Cell-4-4", "wait 2");
			Assert.Contains("LevelFailed", s.Lines);
			Assert.Contains("Explosions Ended with 1 bombs in 3 steps.", s.Lines);
			Assert.Equal(2, HiddenViruses());
			Assert.Equal(GameStatus.EXPLODING, GameManager.currentGameStatus);
			s.Run("wait 4");
			Assert.Contains("sound ScreenReset", s.Lines);
			Assert.Equal(GameStatus.GAMEPLAY, GameManager.currentGameStatus);
			Assert.Equal(CellTypes.BOMB, Type("Cell-4-4"));
			Assert.Equal(0, HiddenViruses());
			Assert.False(PlayerPrefs.HasKey("S0L0"));
		}
	}

	[Fact]
	public void BlastsPassBlockedCells()
	{
		GameManager.sector = 1;
		GameManager.levelToLoad = 2;
		using (Session s = new Session("PlayScene"))
		{
			// A single bomb at 5-5 on this board runs for 4 steps, which the test takes as the
			// blasts going on past the blocked cells.
			s.Run("tap Cell-5-5", "hold Cell-5-5 1.5", "wait 3");
			Assert.Contains("Explosions Ended with 1 bombs in 4 steps.", s.Lines);
		}
	}

	[Fact]
	public void PauseStopsInputAndLowersMusicAndItsButtonsResumeRepeatOrExit()
	{
		using (Session s = new Session("PlayScene"))
		{
			AudioSource music = Find("Managers").GetComponent<AudioSource>();
			// Pausing removes input and the menu button and lowers the music from 0.48 to 0.192,
			// which is 0.4 times the playing level. Closing restores both, and Repeat clears the
			// placed bomb so the count returns to 0.
			s.Run("tap Cell-5-5", "tap ButtonOpenMenu", "wait 2");
			Assert.Null(Find("InputManager"));
			Assert.Null(Find("ButtonOpenMenu"));
			Assert.Equal(0.192f, music.volume, 3);
			s.Run("tap ButtonClose", "wait 2");
			Assert.NotNull(Find("InputManager"));
			Assert.NotNull(Find("ButtonOpenMenu"));
			Assert.Equal(0.48f, music.volume, 3);
			s.Run("tap ButtonOpenMenu", "tap ButtonRepeat", "wait 3");
			Assert.Equal(0, Bomb.bombCount);
			Assert.NotNull(Find("InputManager"));
			s.Run("tap ButtonExit", "wait 0.1");
			Assert.Contains("== MapScene", s.Lines);
		}
	}

	[Fact]
	public void TheClearPanelRetriesWithTheAwardsShownOrContinuesToTheMap()
	{
		using (Session s = new Session("PlayScene"))
		{
			s.Run(Solution);
			// Retry after a clear hides the panel and gives back input, keeping the 5 bombs.
			// StepsAward now shows because "5,4" was saved. A second detonation and Continue make
			// LevelCompleted print twice and load the map.
			s.Run("hold Cell-5-5 1.5", "wait 5", "tap RetryButton", "wait 3");
			Assert.Null(Find("ClearStage"));
			Assert.NotNull(Find("InputManager"));
			Assert.NotNull(Find("StepsAward"));
			Assert.Equal(5, Bomb.bombCount);
			s.Run("hold Cell-5-5 1.5", "wait 5", "tap ContinueButton", "wait 0.1");
			Assert.Equal(2, s.Count("LevelCompleted"));
			Assert.Contains("== MapScene", s.Lines);
		}
	}

	[Fact]
	public void MusicFadesToTheVolumeAskedPersistentSoundsRepeatUntilStoppedAndMuteToggles()
	{
		using (Session s = new Session("PlayScene"))
		{
			AudioManager audio = AudioManager.instance;
			AudioSource music = Find("Managers").GetComponent<AudioSource>();
			// Asking for 0.5 ends at 0.24, half the 0.48 the music holds during play. After 0.1 s
			// it is still above that value, so the change is a fade and not a jump.
			audio.SetMainMusicVolume(0.5f);
			s.Run("wait 0.1");
			Assert.True(music.volume > 0.24f);
			s.Run("wait 1");
			Assert.Equal(0.24f, music.volume, 3);

			// The start sound plays once, and then the queued loop sound repeats three times
			// within 3.5 s. StopPersistentSound ends the repeats, so two more seconds add none.
			audio.ReproducePersistentSound(GameSounds.ActivateBombStart);
			audio.SetNextPersistentSound(GameSounds.ActivateBombLoop);
			s.Run("wait 3.5");
			Assert.Equal(1, s.Count("sound ActivateBombStart"));
			Assert.Equal(3, s.Count("sound ActivateBombLoop"));
			audio.StopPersistentSound();
			s.Run("wait 2");
			Assert.Equal(3, s.Count("sound ActivateBombLoop"));

			audio.ToggleMusic();
			Assert.True(audio.IsMusicMuted());
			audio.ToggleMusic();
			Assert.False(audio.IsMusicMuted());
		}
	}
}
