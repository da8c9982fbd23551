using UnityEngine;

/// <summary>
/// Takes a new player through one small board, step by step. Steps are numbered from 1 and
/// currentStep is the step shown; Cell reads it to allow turning bombs from turnStep and dragging
/// them from clearStep.
/// </summary>
public class TutorialManager : GameManager
{
	public TutorialText tt;
	public int currentStep;
	
	private const int placeStep = 7;
	private const int holdStep = 15;
	public const int turnStep = 27;
	public const int clearStep = 32;
	
	private bool exploded;
	
	/// <summary>
	/// The virus at the top right can be reached only along a diagonal, so only a turned bomb
	/// clears the board.
	/// </summary>
	private const string board = "222222222" +
	                             "222222222" +
	                             "222222222" +
	                             "222021222" +
	                             "222002222" +
	                             "222000222" +
	                             "222222222" +
	                             "222222222" +
	                             "222222222";
	
	private static readonly string[] texts = {
		null,
		"WELCOME, AGENT.",
		"THE NETWORK IS INFECTED.",
		"VIRUSES HIDE IN EVERY\nSECTOR OF THE MAP.",
		"YOUR JOB IS TO\nDESTROY THEM.",
		"YOU HAVE BOMBS.",
		"A BOMB SITS ON\nONE CELL OF THE GRID.",
		"TAP A CELL TO\nPLACE A BOMB.",
		"WELL DONE.",
		"A BOMB BLASTS IN\nA PLUS SHAPE.",
		"THE BLAST RUNS ALONG\nITS ROW AND COLUMN.",
		"IT GOES THROUGH\nEMPTY CELLS...",
		"...AND STOPS AT HOLES,\nVIRUSES AND BOMBS.",
		"A BOMB HIT BY A\nBLAST GOES OFF TOO.",
		"ONE BOMB CAN SET\nOFF A WHOLE CHAIN.",
		"HOLD THE BOMB FOR A\nSECOND TO SET IT OFF.",
		"IT MISSED.",
		"AFTER EVERY TRY THE\nBOARD IS RESTORED.",
		"YOUR BOMBS STAY\nWHERE THEY WERE.",
		"EVERY VIRUS MUST FALL\nIN THE SAME STEP.",
		"IF ONE IS LEFT, THE\nBOARD IS RESTORED.",
		"FEW BOMBS EARN\nTHE BOMBS RING.",
		"FEW STEPS EARN\nTHE STEPS RING.",
		"THIS VIRUS HIDES\nON A DIAGONAL.",
		"A PLUS BLAST\nCAN'T REACH IT.",
		"BUT A BOMB\nCAN BE TURNED.",
		"A TURNED BOMB BLASTS\nIN AN X SHAPE.",
		"TAP YOUR BOMB\nTO TURN IT.",
		"GOOD.",
		"NOW ITS BLAST RUNS\nALONG THE DIAGONALS.",
		"NEW BOMBS CAN BE\nDRAGGED FROM THE HUD.",
		"THE DETONATOR CAN BE\nDRAGGED ONTO A BOMB.",
		"BOMBS CAN BE DRAGGED TO\nOTHER CELLS. NOW CLEAR\nTHE BOARD!"
	};
	
	/// <summary>
	/// Sector 0, level -1 is the tutorial; a new player comes from the title, so they are set here
	/// too before the level is recorded as the last one played.
	/// </summary>
	void Start()
	{
		sector = 0;
		levelToLoad = -1;
		
		LevelMap.lastLevelPlayedS = sector;
		LevelMap.lastLevelPlayedL = levelToLoad;
		
		PlayerPrefs.SetString("LastLevelPlayed", sector + "," + levelToLoad);
		PlayerPrefs.Save();
		
		(level as TutorialLevel).CreateLevel(new Level(board, 2, 1));
		
		inputManager.gameObject.SetActive(false);
		
		Step(1);
	}
	
	/// <summary>
	/// Watches for the acts that the place and hold steps ask for.
	/// </summary>
	void Update()
	{
		if(currentStep == placeStep && Bomb.bombCount > 0)
		{
			NextStep();
		}
		else if(currentStep == holdStep)
		{
			if(currentGameStatus == GameStatus.EXPLODING)
			{
				exploded = true;
			}
			else if(exploded && currentGameStatus == GameStatus.GAMEPLAY)
			{
				NextStep();
			}
		}
	}
	
	/// <summary>
	/// A step that asks the player to act turns input on and keeps its text until the act is seen;
	/// any other step turns input off and goes on with the next touch.
	/// </summary>
	private void Step(int step)
	{
		currentStep = step;
		
		switch(step)
		{
		case placeStep:
		case holdStep:
		case turnStep:
		case clearStep:
			tt.ShowText(texts[step], false, null);
			inputManager.gameObject.SetActive(true);
			break;
		default:
			inputManager.gameObject.SetActive(false);
			tt.ShowText(texts[step], false, NextStep);
			break;
		}
	}
	
	private void NextStep()
	{
		Step(currentStep + 1);
	}
	
	public void BombRotated()
	{
		NextStep();
	}
	
	/// <summary>
	/// Records the tutorial as completed ("S0L-1", so the skip button shows next time, and
	/// "TutorialCompleted" for the title), then goes to the map.
	/// </summary>
	public void LevelCompleted()
	{
		Save(Bomb.bombCount, level.steps);
		PlayerPrefs.SetInt("TutorialCompleted", 1);
		PlayerPrefs.Save();
		
		inputManager.gameObject.SetActive(false);
		tt.ShowText("THE BOARD IS CLEAN.\nGOOD WORK, AGENT.", false, GoToMap);
	}
	
	private void GoToMap()
	{
		ApplicationManager.instance.ChangeScene("MapScene");
	}
}
