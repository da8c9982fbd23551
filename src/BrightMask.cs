/*
 * Each frame, scrolls two offsets on the renderer's shared material, so every object using that
 * material changes.
 */
using UnityEngine;

public class BrightMask : MonoBehaviour {

	public float textureSpeed;
	private float textureOffset;
	public float brightSpeed;
	private float brightOffset;
	public Material displaceMaterial;
	
	void Awake () {
		displaceMaterial = renderer.sharedMaterial;
	}
	
	void Update () {

		if(displaceMaterial)
		{
			brightOffset += Time.deltaTime*brightSpeed;
			// Subtracting 1 wraps the offset back into the range 0 to 1, provided one frame adds
			// less than 1.
			if(brightOffset >= 1) brightOffset -= 1;

			textureOffset += Time.deltaTime*textureSpeed;
			if(textureOffset >= 1) textureOffset -= 1;
				
			displaceMaterial.SetFloat("_MainTexOffset", textureOffset);
			displaceMaterial.SetFloat("_BrightTexOffset",brightOffset);
		}
	}
}
