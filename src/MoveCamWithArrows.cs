/*
 * A debug helper. The arrow keys pan the object along x at 4 units per second, and Return prints
 * the level string of every SetLevelsDifficultyHelper, ordered by x position, each wrapped as *
 * and & on its own line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoveCamWithArrows : MonoBehaviour {

	Vector3 vel;
	float speed = 4f;

	void Update () {
		
		if(Input.GetKey(KeyCode.LeftArrow))
			vel = new Vector3(-1,0,0);
		else if(Input.GetKey(KeyCode.RightArrow))
			vel = new Vector3(1,0,0);
		else
			vel = new Vector3(0,0,0);
		
		if(Input.GetKeyDown(KeyCode.Return))
		{
			PrintAllLevels();
		}

		transform.position += vel * speed * Time.deltaTime;
	}

	private void PrintAllLevels()
	{
		List<SetLevelsDifficultyHelper> sortedList = new List<SetLevelsDifficultyHelper>();

		foreach(SetLevelsDifficultyHelper slh in SetLevelsDifficultyHelper.list)
		{
			if(sortedList.Count == 0)
			{
				sortedList.Add (slh);
				continue;
			}

			// This is an insertion sort by x. The loop runs one index past the end so that an item
			// not smaller than any sorted item is appended, and equal x values keep their arrival
			// order.
			for(int i = 0 ; i <= sortedList.Count ; i++)
			{
				if(i < sortedList.Count)
				{
					if(slh.gameObject.transform.position.x < sortedList[i].gameObject.transform.position.x)
					{
						sortedList.Insert(i,slh);
						break;
					}
				}
				else
				{
					sortedList.Insert(sortedList.Count,slh);
					break;
				}
			}
		}

		string allLevels = string.Empty;

		foreach(var ss in sortedList)
		{
			allLevels += "*" + ss.levelInfo + "&\n";
		}

		print (allLevels);
	}
}
