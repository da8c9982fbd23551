/*
 * Checks the Title scene: where TapToBegin leads, the store window and its billing answer, credits
 * and the ending entry, and save deletion. Saved keys passed to each Session put the title into
 * the state under test before it starts.
 */
using UnityEngine;
using Xunit;
using static Session;

public class TitleTests
{
	[Fact]
	public void TapToBeginTakesANewPlayerToTheTutorialAndOthersToTheMap()
	{
		using (Session s = new Session("Title"))
		{
			// While the store window is open, TapToBegin plays no sound for at least two seconds.
			s.Run("tap StoreBtn", "tap TapToBegin", "wait 2");
			Assert.DoesNotContain("sound TapToBegin", s.Lines);
			// After closing, the sound comes within one second, but the tutorial loads only after
			// another second.
			s.Run("tap CloseWindowBtn", "tap TapToBegin", "wait 1");
			Assert.Contains("sound TapToBegin", s.Lines);
			Assert.DoesNotContain("== TutorialLevel", s.Lines);
			s.Run("wait 1");
			Assert.Contains("== TutorialLevel", s.Lines);
		}
		using (Session s = new Session("Title", "TutorialCompleted", "1"))
		{
			s.Run("tap TapToBegin", "wait 2");
			Assert.Contains("== MapScene", s.Lines);
		}
	}

	[Fact]
	public void TheStoreOpensClosesAndOnlyAPaidAnswerTurnsAdsOff()
	{
		using (Session s = new Session("Title"))
		{
			// StoreBtn toggles the window, and the close button also closes it.
			s.Run("tap StoreBtn");
			Assert.NotNull(Find("StoreWindow"));
			s.Run("tap StoreBtn");
			Assert.Null(Find("StoreWindow"));
			s.Run("tap StoreBtn", "tap CloseWindowBtn");
			Assert.Null(Find("StoreWindow"));

			s.Run("tap StoreBtn", "tap BuyBtn");
			Assert.Contains("billing no_ads unpaid", s.Lines);
			Assert.True(ApplicationManager.instance.AdsEnabled);

			// The window is still open, so BuyBtn can be tapped again with the paid answer.
			Billing.BillingStore.AnswerPaidForTest(true);
			s.Run("tap BuyBtn");
			Assert.False(ApplicationManager.instance.AdsEnabled);
			// After a reload with ads off, the title no longer shows StoreBtn.
			ApplicationManager.instance.ChangeScene("Title");
			s.Run("wait 0.1");
			Assert.NotNull(Find("TapToBegin"));
			Assert.Null(Find("StoreBtn"));
		}
	}

	[Fact]
	public void CreditsOpenTheirAddressAndTheEndingWaitsForTheGameToBeCompleted()
	{
		using (Session s = new Session("Title"))
		{
			Assert.Null(Find("EnterEnding"));
			s.Run("tap Credits");
			Assert.Contains(s.Lines, line => line.StartsWith("open https://"));
		}
		// Each award shows only if its own key is saved.
		using (Session s = new Session("Title", "GameCompleted", "1", "AllStepsAwards", "1"))
		{
			Assert.Null(Find("BombsAward"));
			Assert.NotNull(Find("StepsAward"));
			s.Run("tap EnterEnding", "wait 0.1");
			Assert.Contains("== Ending", s.Lines);
		}
	}

	[Fact]
	public void DeleteSaveClearsEveryKeyAndReloadsTheTitle()
	{
		// NoAds is saved, so StoreBtn starts hidden; its return after deletion shows that key was
		// cleared too.
		using (Session s = new Session("Title", "TutorialCompleted", "1", "S0L0", "5,4", "NoAds", "1"))
		{
			Assert.Null(Find("StoreBtn"));
			s.Run("tap DeleteSave", "wait 0.1");
			// Two title loads mean the first from start and the second from the reload.
			Assert.Equal(2, s.Count("== Title"));
			Assert.False(PlayerPrefs.HasKey("TutorialCompleted") || PlayerPrefs.HasKey("S0L0"));
			Assert.NotNull(Find("StoreBtn"));
		}
	}
}
