/// <summary>
/// Integer values follow declaration order. Reordering changes them.
/// </summary>
public enum MusicTracks {

	MainMenu,
	Sector_1,
	Sector_2,
	Sector_3,
	Sector_4,
	Boss
}
