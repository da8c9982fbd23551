using UnityEngine;
using System;

[AddComponentMenu("SeldaLix/Image Effects/BladesTransition")]
public class BladesTransition : MonoBehaviour {

	#region Variables
	
	#region PUBLIC_MEMBERS

	public Material transitionMaterial; // Material that's applied to the Image when rendering
	public float intensity;
	public float maskIntensity;
	private float tileMovement = 0;
	public float scanOffset = -1;
	/// <summary>
	/// Static, so every instance shares it. OnEnable sets it, and Disable clears it.
	/// </summary>
	static bool isEnabled;
	private bool resourcesFound=false;
	
	#endregion	// PUBLIC_MEMBERS

	void OnEnable() {
		isEnabled = true;
	}
	
	public static void Disable() {
		isEnabled = false;
	}

	#endregion

	#region Functions
	
	void Awake () {
		
		// Loaded from Resources. The aspect ratio is set only once, from the main camera at Awake.
		transitionMaterial = Resources.Load("ImageEffectsTextures/Materials/BladeTransitionMaterial") as Material;

		transitionMaterial.SetFloat("_AspectRatio",Camera.main.aspect);
		
	}
	
	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture scr,RenderTexture dest) {
		
		// Don't do anything if resources are not found
		if(!transitionMaterial) {
			
			// Try to reload the resources
			transitionMaterial = Resources.Load("ImageEffectsTextures/Materials/BladeTransitionMaterial") as Material;
			return;
		
			// Pass on the source to the image effect to render with the shader
		} else {//Blades
			
			transitionMaterial.SetFloat("_Intensity",intensity);
			transitionMaterial.SetFloat("_MaskOffset",scanOffset);
			transitionMaterial.SetFloat("_MaskIntensity",maskIntensity);
			// New random noise offset every frame, in the range 0 to 0.6.
			transitionMaterial.SetFloat("_NoiseOffset",UnityEngine.Random.Range(0.0f,0.6f));;

			Graphics.Blit(scr,dest,transitionMaterial);
		}
	}
	#endregion
}
