using UnityEngine;

/// <summary>
/// The text window of the tutorial and the final level: types a text letter by letter, then waits
/// for a touch to go on. Disabled, it types and listens no more.
/// </summary>
public class TutorialText : MonoBehaviour {

	private const float letterTime = 0.04f;
	private const float fastLetterTime = 0.02f;
	
	private TextMesh textMesh;
	private string text;
	private bool fast;
	private int lettersShown;
	private float timer;
	private System.Action next;
	
	/// <summary>
	/// Replaces the text under way. next is called by the first touch that begins once the text is
	/// whole; the same text asked again while it shows goes on as it is.
	/// </summary>
	public void ShowText(string text, bool fast, System.Action next)
	{
		if(gameObject.activeSelf && text == this.text && next == this.next)
			return;
		
		gameObject.SetActive(true);
		textMesh = GetComponent<TextMesh>();
		textMesh.text = string.Empty;
		this.text = text;
		this.fast = fast;
		this.next = next;
		lettersShown = 0;
		timer = 0;
		
		AudioManager.instance.ReproducePersistentSound(fast ? MenuSounds.TypingFast : MenuSounds.Typing);
	}
	
	public void Hide(System.Action next)
	{
		text = null;
		gameObject.SetActive(false);
		
		if(next != null)
			next();
	}
	
	void Update()
	{
		if(text == null)
			return;
		
		if(lettersShown < text.Length)
		{
			timer += Time.deltaTime;
			float time = fast ? fastLetterTime : letterTime;
			while(timer >= time && lettersShown < text.Length)
			{
				timer -= time;
				lettersShown++;
			}
			textMesh.text = text.Substring(0, lettersShown);
			
			if(lettersShown == text.Length)
				AudioManager.instance.StopPersistentSound();
		}
		// The game's input managers are off while texts show, so the touch is read here.
		else if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
		{
			System.Action callback = next;
			next = null;
			if(callback != null)
				callback();
		}
	}
}
