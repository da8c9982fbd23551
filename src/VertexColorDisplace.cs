/*
 * Animates a material assigned in the inspector, and does nothing while none is set. A shared
 * timer feeds three phase-shifted sine waves, scaled into red, green and blue intensities, and a
 * brightness offset scrolls and wraps at 1.
 */
using UnityEngine;

public class VertexColorDisplace : MonoBehaviour {
	
	public float displaceScale;
	public float displaceSpeed;
	public float rOffset;
	public float gOffset;
	public float bOffset;
	public float brightSpeed;
	private float rDisplace;
	private float gDisplace;
	private float bDisplace;
	private float timer = 0;	
	private float brightOffset;
	public Material displaceMaterial;
	
	void Awake () {
	}
	
	void Update () {
		if(displaceMaterial)
		{
			// smoothDeltaTime damps jumps in the wave phase when a frame takes unusually long.
			timer += Time.smoothDeltaTime * displaceSpeed;
			brightOffset += Time.deltaTime*brightSpeed;
			if(brightOffset >= 1) brightOffset -= 1;
			
			// Each sine ranges from -1 to 1, so each intensity stays within plus or minus
			// displaceScale, and equal offsets move the channels together.
			rDisplace = Mathf.Sin( timer + rOffset ) ;
			gDisplace = Mathf.Sin( timer + gOffset ) ;
			bDisplace = Mathf.Sin( timer + bOffset ) ;
			
			displaceMaterial.SetFloat("_RIntensity", rDisplace * displaceScale);
			displaceMaterial.SetFloat("_GIntensity", gDisplace * displaceScale);
			displaceMaterial.SetFloat("_BIntensity", bDisplace * displaceScale);
			
			displaceMaterial.SetFloat("_BrightTexOffset",brightOffset);
		}
	}
}
