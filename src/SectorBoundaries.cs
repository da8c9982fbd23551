/*
 * Tracks unlocked map sectors in a shared static list. Start registers the sector and grows its
 * bounds around each level's collider if any level in unlockedBy is past LOCKED; otherwise it
 * destroys its object. OnDestroy removes only instances that registered.
 */
using System.Collections.Generic;
using UnityEngine;

public class SectorBoundaries : MonoBehaviour {

	public static List<SectorBoundaries> activeBoundaries;
	public Bounds bounds;
	public LevelMap[] levelsInSector;
	public LevelMap[] unlockedBy;
	private bool isUnlocked;

	void Awake()
	{
		if(activeBoundaries == null)
		{
			activeBoundaries = new List<SectorBoundaries>();
		}
	}

	void Start()
	{
		isUnlocked = IsBoundariesUnlocked();

		if(isUnlocked)
		{
			activeBoundaries.Add(this);
			Init();
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		if(isUnlocked)
		{
			activeBoundaries.Remove(this);
		}
	}

	private void Init()
	{
		foreach(LevelMap level in levelsInSector)
		{
			AddToBounds(level.gameObject.collider.bounds);
		}
	}

	private bool IsBoundariesUnlocked()
	{
		foreach(LevelMap lvl in unlockedBy)
		{
			if(lvl.status != LevelMapStatus.LOCKED)
			{
				return true;
			}
		}
		// An empty unlockedBy array also returns false, so the sector is destroyed.
		return false;
	}

	public void AddToBounds(Bounds b)
	{
		bounds.Encapsulate(b);
	}

	public void DefineUnlocks(LevelMap[] unlockedBy)
	{
		this.unlockedBy = unlockedBy;
	}
}
