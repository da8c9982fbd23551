/*
 * Drives the tutorial, final level and ending scenes through host commands, checking found
 * objects, saved keys and printed lines. Next moves the tutorial text on by waiting and then
 * tapping it. AfterIntro plays the final level's nine intro texts and checks that input appears
 * only after them. PlaceAndSetOff taps each cell of a bomb table and then holds Cell-5-8 to set
 * the bombs off. Several tests open sessions one after another, relying on each Dispose to reset
 * the statics first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

public class StoryTests
{
	/// <summary>
	/// The cast holds only while a TutorialManager runs the current scene, so use it only inside a
	/// TutorialLevel session.
	/// </summary>
	static TutorialManager Tutorial { get { return (TutorialManager)GameManager.instance; } }

	/// <summary>
	/// Each text costs one wait of the given seconds and then one tap; AfterIntro passes 4 seconds
	/// instead of 2.5.
	/// </summary>
	static void Next(Session s, int texts, float seconds = 2.5f)
	{
		for (int i = 0; i < texts; i++) s.Run("wait " + seconds, "tap TutorialText");
	}

	[Fact]
	public void TheTutorialTakesANewPlayerThroughItsStepsToTheMap()
	{
		using (Session s = new Session("TutorialLevel"))
		{
			// With no saved keys the skip button is absent.
			Assert.Null(Find("SkipButton"));
			// Input stays off through five texts and comes on only after the sixth.
			Next(s, 5);
			Assert.Null(Find("InputManager"));
			Next(s, 1);
			Assert.NotNull(Find("InputManager"));
			s.Run("wait 2", "tap Cell-5-5", "wait 0.1");
			Assert.Equal(8, Tutorial.currentStep);
			Next(s, 7);
			Assert.Equal(15, Tutorial.currentStep);
			// At step 15 a tap and a drag toward Cell-4-5 still leave the bomb unturned.
			s.Run("tap Cell-5-5", "drag Cell-5-5 Cell-4-5");
			Assert.False(Get<Cell>("Cell-5-5").bomb.isRotated);
			// Holding for 1.5 seconds sets the bomb off; this try fails and moves the tutorial to
			// step 16.
			s.Run("hold Cell-5-5 1.5", "wait 5");
			Assert.Contains("LevelFailed", s.Lines);
			Assert.Equal(16, Tutorial.currentStep);
			Next(s, 11);
			Assert.Equal(27, Tutorial.currentStep);
			// At step 27 a single tap is what turns the placed bomb.
			s.Run("tap Cell-5-5");
			Assert.True(Get<Cell>("Cell-5-5").bomb.isRotated);
			Assert.Equal(28, Tutorial.currentStep);
			Next(s, 4);
			s.Run("wait 2.5", "drag Cell-5-5 Cell-4-6", "hold Cell-4-6 1.5", "wait 5");
			Assert.Equal("1,3", PlayerPrefs.GetString("S0L-1", ""));
			Assert.True(PlayerPrefs.HasKey("TutorialCompleted"));
			Next(s, 1);
			s.Run("wait 0.1");
			Assert.Contains("== MapScene", s.Lines);
			// The third argument is a precision in decimal places, so the camera must end within
			// rounding of the Tutorial marker's x.
			Assert.Equal(Find("Tutorial").transform.position.x, Camera.main.transform.position.x, 2);
		}
	}

	[Fact]
	public void SkipShowsOnlyAfterTheTutorialWasCompletedAndCutsTheText()
	{
		// A saved result for the tutorial level is what makes SkipButton appear.
		using (Session s = new Session("TutorialLevel", "S0L-1", "1,2"))
		{
			s.Run("wait 0.2", "tap SkipButton");
			// The check is above zero because the opening scene always prints lines first; no
			// typing sound after the map loads shows the text was cut.
			int load = s.Lines.IndexOf("== MapScene");
			Assert.True(load > 0);
			Assert.DoesNotContain("sound Typing", s.Lines.Skip(load));
		}
	}

	/// <summary>Seventeen bombs whose blasts reach the boss from all eight directions in step 9; the turned bomb at (4,7) starts it.</summary>
	static readonly Dictionary<string, bool> boss = new Dictionary<string, bool>
	{
		{ "Cell-1-5", true }, { "Cell-2-3", true }, { "Cell-2-5", false }, { "Cell-3-3", true }, { "Cell-3-5", true },
		{ "Cell-3-7", true }, { "Cell-4-5", false }, { "Cell-5-3", false }, { "Cell-5-7", false }, { "Cell-5-8", true },
		{ "Cell-6-6", true }, { "Cell-7-3", true }, { "Cell-7-5", false }, { "Cell-8-4", true }, { "Cell-8-5", true },
		{ "Cell-9-4", false }, { "Cell-9-6", false }
	};

	static void PlaceAndSetOff(Session s, IEnumerable<KeyValuePair<string, bool>> bombs, float seconds = 7)
	{
		foreach (KeyValuePair<string, bool> bomb in bombs)
		{
			s.Run("tap " + bomb.Key);
			// A true value taps the same cell a second time.
			if (bomb.Value) s.Run("tap " + bomb.Key);
		}
		s.Run("hold Cell-5-8 1.5", "wait " + seconds);
	}

	static Session AfterIntro(params string[] keys)
	{
		// Keys are passed through as saved key and value pairs.
		Session s = new Session("FinalLevel", keys);
		for (int i = 0; i < 9; i++)
		{
			Assert.Null(Find("InputManager"));
			Assert.Null(Find("GUI Camera"));
			Next(s, 1, 4);
		}
		Assert.NotNull(Find("InputManager"));
		Assert.NotNull(Find("GUI Camera"));
		return s;
	}

	[Fact]
	public void HittingTheBossFromAllEightDirectionsCompletesTheGame()
	{
		using (Session s = AfterIntro())
		{
			// The whole seventeen-bomb table wins on its first try and saves the game-completed
			// key.
			PlaceAndSetOff(s, boss);
			Assert.Equal("1,1", PlayerPrefs.GetString("S4L0", ""));
			Assert.True(PlayerPrefs.HasKey("GameCompleted"));
			Assert.Contains("analytics GameCompleted", s.Lines);
			Next(s, 4);
			s.Run("wait 0.1");
			Assert.Contains("== Ending", s.Lines);
		}
		// With a 5 second wait the menu is still open to a repeat, which plays the reset sound and
		// shows the Brain again.
		using (Session s = AfterIntro())
		{
			PlaceAndSetOff(s, boss, 5);
			Assert.Contains("LevelCompleted", s.Lines);
			s.Run("tap ButtonOpenMenu", "tap ButtonRepeat", "wait 3");
			Assert.Contains("sound ScreenReset", s.Lines);
			Assert.True(Get<Renderer>("Brain").enabled);
		}
		// With GameCompleted already saved, calling LevelCompleted directly reports the bomb count
		// of 17 but not the completion again.
		using (Session s = new Session("FinalLevel", "GameCompleted", "1"))
		{
			((FinalLevelManager)GameManager.instance).LevelCompleted(17, 9);
			Assert.DoesNotContain("analytics GameCompleted", s.Lines);
			Assert.Contains("analytics FinalLevelCompleted-Bombs 17", s.Lines);
		}
	}

	[Fact]
	public void ATryFromFewerDirectionsRestoresTheBoardAndSaysWhatIsLeft()
	{
		// Each pair is the one cell left out of the table and the text expected after the failed
		// try.
		string[][] tries =
		{
			new[] { "Cell-6-6", "ONE ADDITIONAL" },
			new[] { "Cell-1-5", "FROM 2\nSIDES MORE" },
		};
		foreach (string[] t in tries)
			using (Session s = AfterIntro())
			{
				PlaceAndSetOff(s, boss.Where(b => b.Key != t[0]));
				Assert.Contains("LevelFailed", s.Lines);
				s.Run("wait 6");
				Assert.Contains(t[1], Get<TextMesh>("TutorialText").text);
				Assert.Null(Find("InputManager"));
				s.Run("tap TutorialText", "wait 0.5");
				Assert.Null(Find("TutorialText"));
				Assert.NotNull(Find("InputManager"));
				// Sixteen bombs remain, one fewer than the table, so the board is back as it was
				// before the blast.
				Assert.Equal(16, Bomb.bombCount);
			}
		using (Session s = AfterIntro())
		{
			// One unturned bomb at Cell-4-5 reaches too few directions and draws a different
			// message.
			s.Run("tap Cell-4-5", "hold Cell-4-5 1.5", "wait 8");
			Assert.Contains("MORE DIRECTIONS", Get<TextMesh>("TutorialText").text);
		}
	}

	[Fact]
	public void ATryThatMissesTheBossLeavesInputOn()
	{
		using (Session s = AfterIntro())
		{
			// Cell-1-2 is not in the boss table, so the blast misses, no text appears and input
			// stays on.
			s.Run("tap Cell-1-2", "hold Cell-1-2 1.5", "wait 10");
			Assert.Null(Find("TutorialText"));
			Assert.NotNull(Find("InputManager"));
			Assert.NotNull(Find("GUI Camera"));
			s.Run("tap Cell-3-3");
			// The earlier bomb is still there, so one more tap makes two.
			Assert.Equal(2, Bomb.bombCount);
		}
	}

	[Fact]
	public void TheEndingShowsTheRingsAndUnlocksThePrizeForBothAwards()
	{
		// Only the bombs award is saved, so only its ring shows and the prize stays locked with no
		// ID.
		using (Session s = new Session("Ending", "AllBombsAwards", "1"))
		{
			Assert.NotNull(Find("BombsRing"));
			Assert.Null(Find("StepsRing"));
			Assert.NotNull(Find("LockedPrize"));
			Assert.Null(Find("UniqueID"));
			s.Run("tap ContinueBtn", "wait 0.1");
			Assert.Contains("== Title", s.Lines);
		}
		using (Session s = new Session("Ending", "AllBombsAwards", "1", "AllStepsAwards", "1"))
		{
			Assert.NotNull(Find("UnlockedPrize"));
			Assert.Null(Find("LockedPrize"));
			// The ID shown is the last ten characters of the uppercased device identifier.
			string id = SystemInfo.deviceUniqueIdentifier.ToUpper();
			Assert.Equal("ID: " + id.Substring(id.Length - 10), Get<TextMesh>("UniqueID").text);
			s.Run("tap GetPrizeBtn");
			Assert.Contains("open http://prize.example/claim", s.Lines);
		}
	}
}
