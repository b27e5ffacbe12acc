/*
 * Background music: Game.SetMusic fills the table on first use, and one looping AudioSource
 * plays one tune at a time.
 */
using UnityEngine;

public static class Music
{
	/// <summary>
	/// Each table is indexed by tune. BGM.MAX sizes the tables and, in playing, stands for no tune.
	/// </summary>
	static AudioClip[]	clips = new AudioClip [(int)Game.BGM.MAX];
	static float[]		volumes = new float [(int)Game.BGM.MAX];
	static float[]		pitches = new float [(int)Game.BGM.MAX];
	static bool[]		loops = new bool [(int)Game.BGM.MAX];
	static AudioSource	source;
	static Game.BGM		playing = Game.BGM.MAX;

	static Music ()
	{
		Game.SetMusic ();
	}

	public static void Set (Game.BGM bgm, string path, float volume, float pitch, bool loop)
	{
		clips [(int)bgm] = Resources.Load<AudioClip> ("Sound/BGM/" + path);
		volumes [(int)bgm] = volume;
		pitches [(int)bgm] = pitch;
		loops [(int)bgm] = loop;
	}

	public static void Play (Game.BGM bgm)
	{
		if (source == null)
		{
			source = new GameObject ("Music").AddComponent<AudioSource> ();
		}
		// Asking again for the tune already sounding does not restart it.
		if (playing == bgm && source.isPlaying) return;
		source.Stop ();
		source.clip = clips [(int)bgm];
		source.volume = volumes [(int)bgm];
		source.pitch = pitches [(int)bgm];
		source.loop = loops [(int)bgm];
		playing = bgm;
		// With flagBGM off, the tune is recorded but the source stays silent; isPlaying then stays
		// false, so a later Play of the same tune starts it.
		if (Game.flagBGM) source.Play ();
	}

	public static void Stop (Game.BGM bgm)
	{
		// This stops the music only if that tune is the current one.
		if (playing == bgm) Stop ();
	}

	public static void Stop ()
	{
		if (source != null) source.Stop ();
		playing = Game.BGM.MAX;
	}
}
