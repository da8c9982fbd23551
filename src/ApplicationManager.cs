using UnityEngine;
// Singleton instantiated.
public class ApplicationManager : MonoBehaviour {

	//Singleton
	static public ApplicationManager instance = null;
	
	/// <summary>
	/// The first instance survives scene loads; any later copy is destroyed at once.
	/// </summary>
	void Awake() {
		if (instance == null){
			instance = this;
			DontDestroyOnLoad(gameObject);
		}else{
			DestroyImmediate(gameObject);
		}
	}
	
	public void ChangeScene(string scene) {
		Application.LoadLevel(scene);
	}
	
	/// <summary>
	/// True until IAPHandler records the no-ads purchase, which lasts from run to run.
	/// </summary>
	public bool AdsEnabled {
		get { return !PlayerPrefs.HasKey("NoAds"); }
	}
}
