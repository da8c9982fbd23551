/*
 * The final boss virus, counted as eight viruses in the shared total. Each Explode call marks it
 * destroyed, reports one destroyed virus to the level and adds a hit. At 8 hits it bursts its
 * particles, hides the brain and stops both displacement effects. Restore undoes all of this for a
 * retry. instance is the most recently awakened FinalVirus, which FinalLevelManager reads.
 */
using UnityEngine;

public class FinalVirus : Virus
{
	public static FinalVirus instance;
	public int hitCount;
	
	protected ParticleSystem[] particlesEmitterExtended;
	
	public GameObject brain;
	public GameObject tentacles;
	
	protected override void Awake()
	{
		instance = this;
		// Adds eight to the shared total; OnDestroy takes the same eight off again.
		totalVirusCount+=8;
		particlesEmitterExtended = GetComponentsInChildren<ParticleSystem>();
	}
	
	protected override void OnDestroy()
	{
		totalVirusCount-=8;
	}
	
	public override void Explode()
	{
		hasBeenDestroyed = true;
		GameManager.level.VirusDestroyed();
		hitCount++;
		// Any count of 8 or more triggers the burst, so hits past the eighth repeat it.
		if(hitCount >= 8)
		{
			foreach(ParticleSystem ps in particlesEmitterExtended)
				ps.Emit(50);
			brain.renderer.enabled = false;
			brain.GetComponent<VertexColorDisplace>().enabled = false;
			tentacles.GetComponent<VertexColorDisplace>().enabled = false;
		}
		
	}
	
	/// <summary>
	/// Resets hits on a retry so all eight directions have to land again, and shows the boss again.
	/// </summary>
	public override void Restore()
	{
		hitCount = 0;
		foreach(ParticleSystem ps in particlesEmitterExtended)
			ps.Clear();
		brain.renderer.enabled = true;
		brain.GetComponent<VertexColorDisplace>().enabled = true;
		tentacles.GetComponent<VertexColorDisplace>().enabled = true;
		hasBeenDestroyed = false;
	}
}
