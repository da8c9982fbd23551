/*
 * Checks game rules outside full play. Save keeps the lower bombs figure and the lower steps
 * figure each on its own, and still reports every result to analytics. CanExplode rejects cells
 * off the 9 by 9 board and holes. The title and map shader offsets stay within range and wrap back
 * instead of growing.
 */
using UnityEngine;
using Xunit;
using static Session;

public class RuleTests
{
	[Fact]
	public void SaveKeepsTheBetterOfEachFigureOnItsOwn()
	{
		using (Session s = new Session("PlayScene"))
		{
			// Load gives "Error" when the level has no saved score. Saving (5,9) and then (7,4)
			// keeps 5 bombs from the first and 4 steps from the second. A worse (9,9) changes
			// nothing but is still sent to analytics.
			Assert.Equal("Error", GameManager.instance.Load());
			GameManager.instance.Save(5, 9);
			GameManager.instance.Save(7, 4);
			Assert.Equal("5,4", PlayerPrefs.GetString("S0L0", ""));
			GameManager.instance.Save(9, 9);
			Assert.Equal("5,4", GameManager.instance.Load());
			Assert.Contains("analytics Level_S0L0_Completed-Bombs 9", s.Lines);
		}
	}

	[Fact]
	public void OnlyCellsOnTheBoardThatAreNotHolesCanExplode()
	{
		GameManager.sector = 1;
		GameManager.levelToLoad = 2;
		using (new Session("PlayScene"))
		{
			PlayLevel level = GameManager.level;
			// Index -1 or 9 on either axis lies off the board. (0,0) is a hole on this level,
			// while the three cells down column 4 can explode.
			foreach (Vector2 off in new[] { new Vector2(-1, 4), new Vector2(9, 4), new Vector2(4, -1), new Vector2(4, 9) })
				Assert.False(level.CanExplode(off));
			Assert.False(level.CanExplode(new Vector2(0, 0)));
			Assert.True(level.CanExplode(new Vector2(4, 1)));
			Assert.True(level.CanExplode(new Vector2(4, 2)));
			Assert.True(level.CanExplode(new Vector2(4, 4)));
		}
	}

	[Fact]
	public void EffectOffsetsWrapAtOne()
	{
		using (Session s = new Session("Title"))
		{
			Material logo = Get<Renderer>("Logo").sharedMaterial;
			Material background = Get<Renderer>("Background").sharedMaterial;
			float lastBright = 0;
			bool wrapped = false;
			// Forty steps of 0.1 s keep every offset inside its range. The bright offset must fall
			// at least once, which shows it wrapped past 1 instead of growing without limit.
			for (int i = 0; i < 40; i++)
			{
				s.Run("wait 0.1");
				float bright = logo.GetFloat("_BrightTexOffset");
				Assert.InRange(bright, 0, 1);
				Assert.InRange(logo.GetFloat("_MainTexOffset"), 0, 1);
				Assert.InRange(background.GetTextureOffset("_MainTex").x, 0, 1.01f);
				wrapped |= bright < lastBright;
				lastBright = bright;
			}
			Assert.True(wrapped);
			Assert.Equal(1, Get<BladesTransition>("Main Camera").transitionMaterial.GetFloat("_Intensity"));
		}
		// The map is loaded twice, so the data offset is checked to start, stay within 0.01 to
		// 1.02 and wrap on a second load as well as the first.
		for (int load = 0; load < 2; load++)
			using (Session s = new Session("MapScene"))
			{
				Material data = Get<LevelButtonArt>("Level-0-0").dataMaterial;
				float last = 0;
				bool wrapped = false;
				for (int i = 0; i < 30; i++)
				{
					s.Run("wait 0.1");
					float offset = data.GetTextureOffset("_MainTex").x;
					Assert.InRange(offset, 0.01f, 1.02f);
					wrapped |= offset < last;
					last = offset;
				}
				Assert.True(wrapped);
			}
	}
}
