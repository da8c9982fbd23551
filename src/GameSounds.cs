/// <summary>
/// Identifiers for gameplay sound effects, numbered from zero in declaration order.
/// </summary>
public enum GameSounds {

	Explosion,
	VirusExplosion,
	BombON,
	BombSpin,
	BombSpin2,
	ActivateBombStart,
	ActivateBombLoop,
	BombErase,
	ScreenReset,
	StageClear,
	StageClear2,
	StageClear3,
	StageClear4,
	Fanfare,
}
