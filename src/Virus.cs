using UnityEngine;

/// <summary>
/// A virus on a cell. The level is cleared only when one step of the chain destroys every live
/// virus, so each one reports its first hit of a try and ignores the rest.
/// </summary>
public class Virus : MonoBehaviour
{
	/// <summary>
	/// Live viruses of the scene; PlayLevel compares the viruses destroyed in a step with it.
	/// </summary>
	public static int totalVirusCount;
	
	protected bool hasBeenDestroyed;
	
	protected virtual void Awake()
	{
		totalVirusCount++;
	}
	
	protected virtual void OnDestroy()
	{
		totalVirusCount--;
	}
	
	/// <summary>
	/// A second front reaching the same virus in one try does nothing, else two fronts on one of
	/// two viruses would clear the level.
	/// </summary>
	public virtual void Explode()
	{
		if(hasBeenDestroyed)
			return;
		
		hasBeenDestroyed = true;
		GameManager.level.VirusDestroyed();
		renderer.enabled = false;
	}
	
	/// <summary>
	/// Shows the virus again for the next try.
	/// </summary>
	public virtual void Restore()
	{
		hasBeenDestroyed = false;
		renderer.enabled = true;
	}
}
