/*
 * Runs the final level around a text box. Start records this as the last level played, switches to
 * boss music, turns off input and the pause camera, and chains Step1 to Step10 through ShowText
 * callbacks until input comes back on. During a restart, Update shows feedback based on the
 * FinalVirus hit count, and HideWindow turns input back on. LevelCompleted saves progress, logs
 * analytics and runs Step11 to Step14 until the Ending scene loads.
 */
using UnityEngine;

public class FinalLevelManager : GameManager
{
	public TutorialText tt;
	
	private bool blockInputManager;
	
	public GameObject pauseCamera;
	
	void Start()
	{		
		LevelMap.lastLevelPlayedS = sector;
		LevelMap.lastLevelPlayedL = levelToLoad;
		
		// Saved as "sector,level".
		PlayerPrefs.SetString("LastLevelPlayed", sector + "," + levelToLoad);
		PlayerPrefs.Save();
		
		AudioManager.instance.ChangeMusic(MusicTracks.Boss);
		
		inputManager.gameObject.SetActive(false);
		pauseCamera.SetActive(false);
		
		Step1();
	}
	
	void Update()
	{
		// On restart, shows feedback for how many directions the last try hit, and blocks input
		// until that text is closed; a try with no hit shows no text and blocks nothing.
		if(currentGameStatus == GameStatus.RESTARTING)
		{
			EnemyHit(FinalVirus.instance.hitCount);
			blockInputManager = FinalVirus.instance.hitCount > 0;
		}
		else if(currentGameStatus == GameStatus.GAMEPLAY && blockInputManager)
		{
			// This branch runs on the first gameplay frame after a blocking message: it clears the
			// flag and keeps input off until HideWindow turns it on.
			blockInputManager = false;
			inputManager.gameObject.SetActive(false);
			pauseCamera.SetActive(false);
		}
	}
	
	private void Step1()
	{
		// Each step passes the next one as the ShowText callback, so the texts appear in order.
		tt.ShowText("THIS IS IT...", true, Step2);
	}
	
	private void Step2()
	{
		tt.ShowText("THE ORIGIN OF THE VIRUS.", false, Step3);
	}
	
	private void Step3()
	{
		tt.ShowText("BE CAREFUL, THIS IS\nNO ORDINARY VIRUS.", false, Step4);
	}
	
	private void Step4()
	{
		tt.ShowText("YOU CAN'T DESTROY HIM THE\nSAME WAY AS THE OTHERS.", false, Step5);
	}
	
	private void Step5()
	{
		tt.ShowText("OUR RESEARCH SAYS THAT IN\nORDER TO DEFEAT THIS VIRUS.", false, Step6);
	}
	
	private void Step6()
	{
		tt.ShowText("YOU HAVE TO HIT HIM\nFROM ALL DIRECTIONS AT\nTHE SAME TIME.", false, Step7);
	}
	
	private void Step7()
	{
		tt.ShowText("IF YOU MANAGE TO HIT HIM FROM\nALL 8 DIRECTIONS THE VIRUS WILL\nBE ERRADICATED COMPLETELY.", false, Step8);
	}
	
	private void Step8()
	{
		tt.ShowText("WE HAVE FAITH IN YOU.", false, Step9);
	}
	
	private void Step9()
	{
		tt.ShowText("GOOD LUCK.", false, Step10);
	}
	
	private void Step10()
	{
		tt.Hide(null);
		inputManager.gameObject.SetActive(true);
		pauseCamera.SetActive(true);
	}
	
	private void EnemyHit(int xTimes)
	{
		// Counts 1 to 7 pick a message; 0, or 8 and above, show nothing. For example, 5 hits gives
		// "3 sides more" from 8 - 5.
		switch(xTimes)
		{
		case 7: //1 left
			tt.ShowText("THE DEFENSES OF THE MASTER VIRUS CAN\n"
						+ "BARELY RESIST THE EXPLOSIONS, ONE ADDITIONAL\nHIT " 
						+ "FROM ANOTHER DIRECTION AND HE'S DONE!", false, HideWindow);
			break;
		case 4:
		case 5:
		case 6: //2-4 left
			tt.ShowText("THE DEFENSES OF MASTER VIRUS SHOWED SOME\nVULNERABILITY YOU MUST HIT HIM FROM " + (8-xTimes) + "\nSIDES MORE TO PENETRATE HIS DEFENSE.", false, HideWindow);
			break;
		case 1:
		case 2:
		case 3: //5-7 left
			tt.ShowText("THE DEFENSES OF THE MASTER VIRUS\nABSORVED ALL DAMAGE, YOU MUST HIT\nHIM FROM MORE DIRECTIONS.", false, HideWindow);
			break;
		}
	}
	
	private void HideWindow()
	{
		tt.Hide(null);
		inputManager.gameObject.SetActive(true);
		pauseCamera.SetActive(true);
		
		// Clears the block so Update no longer turns input off.
		blockInputManager = false;
	}
	
	public void LevelCompleted(int bombCount, int steps)
	{
		// Checked before the key is set below, so GameCompleted is only sent the first time.
		if(!PlayerPrefs.HasKey("GameCompleted"))
		{
			GA.API.Design.NewEvent("GameCompleted");
		}
		
		// Marks this level as completed under the key S<sector>L<level> with the value "1,1".
		PlayerPrefs.SetString("S"+sector + "L"+levelToLoad, "1,1");
		PlayerPrefs.SetInt("GameCompleted", 1);
		PlayerPrefs.Save();
		AudioManager.instance.SetMainMusicVolume(0);
		inputManager.gameObject.SetActive(false);
		pauseCamera.SetActive(false);
		
		tt.ShowText("YOU DID IT!!!", true, Step11);
		
		// Logs the bomb count, the steps and the seconds since the level loaded.
		GA.API.Design.NewEvent("FinalLevelCompleted-Bombs", bombCount);
		GA.API.Design.NewEvent("FinalLevelCompleted-Steps", steps);
		GA.API.Design.NewEvent("FinalLevelCompleted-Time", Time.timeSinceLevelLoad);
	}
	
	private void Step11()
	{
		tt.ShowText("YOU DEFEATED THE MASTER VIRUS.", true, Step12);
	}
	
	private void Step12()
	{
		tt.ShowText("THANK TO YOU THE NETWORK\nWILL BE RESTORED.", true, Step13);
	}
	
	private void Step13()
	{
		tt.ShowText("BETTER TIMES ARE\nABOUT TO COME.", true, Step14);
	}
	
	private void Step14()
	{
		ApplicationManager.instance.ChangeScene("Ending");
	}
}
