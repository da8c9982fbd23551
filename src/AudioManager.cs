/*
 * Plays all game audio from one persistent object that adds three AudioSources to itself: main
 * music, a helper that fades out the previous track, and a sound channel. Awake keeps the first
 * instance in the static instance field and destroys any later copy, so Init runs once. Update
 * runs every frame to restart the music, fade it toward musicVolume, fade out the helper, and
 * chain persistent sounds through nextSoundClip. Clips are picked by casting MusicTracks,
 * MenuSounds or GameSounds values to array indexes.
 */
using UnityEngine;
// Singleton instantiated.
public class AudioManager : MonoBehaviour {

	private const float maxVolume = 0.48f;
	
	//music [0:MainMusic 1:ClearMusic]
	public AudioClip[] music;
	//sounds Menu
	public AudioClip[] menuSounds;
	//sounds Game
	public AudioClip[] gameSounds;
	
	//Audio sources for reproduce sounds and musics.
	private AudioSource musicChannel;
	private AudioSource musicChannelHelper;
	private AudioSource soundsChannel;
	/// <summary>
	/// The sound channel switches to this clip when its current clip ends. Setting it to the same
	/// clip keeps a persistent sound repeating, and null lets it stop.
	/// </summary>
	private AudioClip nextSoundClip;
	
	//Singleton
	static public AudioManager instance = null;
	
	//Volume musics and sounds.
	private float musicVolume = maxVolume;
	private float soundVolume = 1.0f;
	
	void Awake() {
		//Singleton.
		if (instance == null){
			instance = this;
			DontDestroyOnLoad(gameObject);
			Init();
		}else{
			DestroyImmediate(gameObject);
		}
	}

	void Init() {
		//Initialize audio sources
		musicChannel = gameObject.AddComponent<AudioSource>();
		musicChannel.clip = music[0];
	
		musicChannelHelper = gameObject.AddComponent<AudioSource>();
		musicChannelHelper.loop = true;	
		
		soundsChannel = gameObject.AddComponent<AudioSource>();
		soundsChannel.volume = soundVolume;
	}
	
	// Update is called once per frame
	void Update () {
		if(!musicChannel.isPlaying) musicChannel.Play();

		//Protection musicVolume 
		else if (musicChannel.volume < musicVolume){
			// Music fades in at 0.5 per second and out at 1 per second, clamped at the target. For
			// example, going from 0 to 0.48 takes about 0.96 s. The fade only runs on frames where
			// the music was already playing.
			musicChannel.volume += Time.deltaTime / 2;
			if (musicChannel.volume > musicVolume) musicChannel.volume = musicVolume;
		}else if (musicChannel.volume > musicVolume){
			musicChannel.volume -= Time.deltaTime;	
			if (musicChannel.volume < musicVolume) musicChannel.volume = musicVolume;		
		}
		
		//Protection MusicChannelHelper.
		if(musicChannelHelper.volume > 0){
			musicChannelHelper.volume -= Time.deltaTime;
		}else{
			musicChannelHelper.Stop();
		}
		
		// Only ReproducePersistentSound sets a clip here, because PlayOneShot leaves clip
		// untouched. When that clip ends, nextSoundClip replaces it, and a null one clears the
		// clip so this check stops firing.
		if(soundsChannel.clip != null && !soundsChannel.isPlaying){
			soundsChannel.clip = nextSoundClip;
			if(nextSoundClip != null) soundsChannel.Play();
		}
	}
	
	//Reproduce off menu sounds
	public void ReproduceSound(MenuSounds sound){
		soundsChannel.PlayOneShot(menuSounds[(int)sound]);
	}
	//Reproduce off game sounds.
	public void ReproduceSound(GameSounds sound){
		soundsChannel.PlayOneShot(gameSounds[(int)sound]);
	}
	//Reproduce persistent sounds of menu.
	public void ReproducePersistentSound(MenuSounds sound){
		if(soundsChannel.isPlaying) soundsChannel.Stop();
		soundsChannel.clip = menuSounds[(int)sound];
		soundsChannel.Play();
		nextSoundClip = menuSounds[(int)sound];
	}
	//Reproduce persistent sounds of game.
	public void ReproducePersistentSound(GameSounds sound){
		if(soundsChannel.isPlaying) soundsChannel.Stop();
		soundsChannel.clip = gameSounds[(int)sound];
		soundsChannel.Play();
		nextSoundClip = gameSounds[(int)sound];
	}
	
	public void StopPersistentSound(){
		soundsChannel.Stop();
		soundsChannel.clip = null;
	}
	
	public void SetNextPersistentSound(GameSounds sound){
		nextSoundClip = gameSounds[(int)sound];
	}
	
	//Change music
	//	2 music channel .
	//	change with small pause
	public void ChangeMusic(MusicTracks song){
		// Returns early if the requested track is already playing. Otherwise the helper takes over
		// the old clip at its current time and volume and fades out, while the main source starts
		// the new clip from volume 0.
		if(musicChannel.isPlaying && musicChannel.clip == music[(int)song])return;
		
		musicChannelHelper.clip = musicChannel.clip;
		musicChannelHelper.time = musicChannel.time;
		musicChannelHelper.volume = musicChannel.volume;
		musicChannelHelper.Play();
		musicChannel.volume = 0.0f; 
		musicChannel.clip = music[(int)song];	
		musicChannel.Play();
	}
	
	public bool IsSoundChannelPlaying(){
		return soundsChannel.isPlaying;
	}
	//setter silenceMusic
	public void SilenceMusic(bool value){
		if(value)
			musicVolume = 0f;
		else
			musicVolume = maxVolume;
	}
	
	public void ToggleMusic(){		
		musicChannel.mute = !musicChannel.mute;
	}
	
	public bool IsMusicMuted(){
		return musicChannel.mute;
	}

	public void ToggleSound(){
		soundsChannel.mute = !soundsChannel.mute;
	}
	
	public bool IsSoundMuted(){
		return soundsChannel.mute;
	}

	public void SetMainMusicVolume(float vol){
		// For example, 0.4 gives a target of 0.192 and 1 gives 0.48; Update then fades the music
		// toward it.
		vol *= maxVolume;
		musicVolume = vol;
	}
}
