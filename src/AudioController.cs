/*
 * Gathers the AudioSources on the GameData object into static music and sound-effect groups and
 * named shortcuts, so any script can play a sound through AudioController without holding a
 * reference. Start fills the groups, then applies the saved volume and mute settings from
 * PersistentData. AudioMute and MusicMute toggle one group between silence and the saved volume
 * and write the state back to PersistentData. The VolumeControl methods change a group's volume
 * only while that group is not muted. Start must run before any other script plays a sound through
 * these fields.
 */
using UnityEngine;

public class AudioController : MonoBehaviour 
{
	/// <summary>
	/// Every AudioSource on GameData, in GetComponents order; the first 6 are music and the next 20
	/// are sound effects, so the object needs at least 26.
	/// </summary>
	private static AudioSource[] origSource;

	//Music
	public static AudioSource[] music = new AudioSource[6];
	public static AudioSource song1;
	public static AudioSource song2;
	public static AudioSource song3;
	public static AudioSource song4;
	public static AudioSource song5;
	public static AudioSource song6;

	//Game Audio
	public static AudioSource[] gameAudio = new AudioSource[20];
	public static AudioSource fire;
	public static AudioSource explosion;
	public static AudioSource coin;
	public static AudioSource selection;
	public static AudioSource arrowFire;
	public static AudioSource arrowLand;
	public static AudioSource smack;
	public static AudioSource playerHurt;
	public static AudioSource playerDead;
	public static AudioSource bossHurt;
	public static AudioSource bossDead;
	public static AudioSource jump;
	public static AudioSource land;
	public static AudioSource timerTick;
	public static AudioSource bossIntro;
	public static AudioSource bossAttack;
	public static AudioSource bossAlert;
	public static AudioSource droneCharge;
	public static AudioSource droneFire;
	public static AudioSource powerUp;

	//Mute
	public static bool audioMuted;
	public static bool musicMuted;

	private void Start()
	{
		//music
		origSource = GameObject.Find ("GameData").GetComponents<AudioSource> ();
		for (int i = 0;i<music.Length;i++) 
		{
			music [i] = origSource [i];
		}

		//audio
		for (int i = 0;i<gameAudio.Length;i++) 
		{
			// Offset past the music entries: gameAudio[0] takes component 6, and gameAudio[19]
			// takes component 25.
			gameAudio [i] = origSource [i + music.Length];
		}
	
		song1 = music [0];
		song2 = music [1];
		song3 = music [2];
		song4 = music [3];
		song5 = music [4];
		song6 = music [5];

		fire = gameAudio [0];
		explosion = gameAudio [1];
		coin = gameAudio [2];
		selection = gameAudio [3];
		arrowFire = gameAudio [4];
		arrowLand = gameAudio [5];
		smack = gameAudio [6];
		playerHurt = gameAudio [7];
		playerDead = gameAudio [8];
		bossHurt = gameAudio [9];
		bossDead = gameAudio [10];
		jump = gameAudio [11];
		land = gameAudio [12];
		timerTick = gameAudio [13];
		bossIntro = gameAudio [14];
		bossAttack = gameAudio [15];
		bossAlert = gameAudio [16];
		// Index 17 is drone fire and index 18 is drone charge, the reverse of the field order
		// above.
		droneFire = gameAudio [17];
		droneCharge = gameAudio [18];
		powerUp = gameAudio [19];

		//Set the volume based on mute data
		if (PersistentData.instance.audioMuted == true) {
			VolumeControlAudio (0f);
		}

		else 
		{
			VolumeControlAudio(PersistentData.instance.audioVolume);
		}

		if (PersistentData.instance.musicMuted == true) {

			VolumeControlMusic(0f);
		} 

		else 
		{
			VolumeControlMusic (PersistentData.instance.musicVolume);
		}

		// The flags are set last, as the volume calls above do nothing while they are on.
		audioMuted = PersistentData.instance.audioMuted;
		musicMuted = PersistentData.instance.musicMuted;
	}

	public static void AudioMute()
	{
		if (audioMuted == false)
		{
			foreach (AudioSource source in gameAudio)
			{
				source.volume = 0f;
				PersistentData.instance.audioMuted = true;
				audioMuted = true;
			}
		}

		else
		{
			foreach (AudioSource source in gameAudio)
			{
				// Unmuting takes the volume stored in PersistentData, since VolumeControlAudio
				// changes no source while muted.
				source.volume = PersistentData.instance.audioVolume;
				PersistentData.instance.audioMuted = false;
				audioMuted = false;
			}
		}
	}

	public static void MusicMute()
	{
		if (musicMuted == false)
		{
			foreach (AudioSource source in music)
			{
				source.volume = 0f;
				PersistentData.instance.musicMuted = true;
				musicMuted = true;
			}
		}

		else
		{
			foreach (AudioSource source in music)
			{
				source.volume = PersistentData.instance.musicVolume;
				PersistentData.instance.musicMuted = false;
				musicMuted = false;
			}
		}
	}

	//Volume
	public static void VolumeControlAudio(float volume)
	{
		if (audioMuted == false) {
			foreach (AudioSource source in gameAudio) {
				source.volume = volume;
			}
		}
	}

	public static void VolumeControlMusic(float volume)
	{
		if (musicMuted == false) {
			foreach (AudioSource source in music) {
				source.volume = volume;
			}

			// The fourth song plays at one and a half times the group volume, e.g. 0.4 gives the
			// others 0.4 and song4 0.6.
			song4.volume = volume * 1.5f;
		}
	}
}
