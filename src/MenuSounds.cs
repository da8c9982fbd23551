/// <summary>
/// Identifiers for menu sound effects, passed to AudioManager.ReproduceSound.
/// </summary>
public enum MenuSounds {
	
	ButtonPressed,
	TapToBegin,
	EnterLevel,
	Typing,
	TypingFast,
	ReturnHome,
	GenericButton,
}
